using System;
using System.Windows.Forms;


namespace JalsaTor
{
	public partial class WordOffsetInputForm : Form
	{
		// Names the global the result goes to: "throttleLever1" or "throttleLever2".
		private string targetOffset;

		public WordOffsetInputForm(string description, string title, string target)
		{
			InitializeComponent();
			// A fixed single border keeps the dialog from being resized.
			FormBorderStyle = FormBorderStyle.FixedSingle;
			descriptionLabel.Text = description;
			Text = title;
			targetOffset = target;
		}

		private void SetTargetOffset(int offset)
		{
			switch (targetOffset)
			{
				case "throttleLever1":
					Globals.throttleLever1Offset = offset;
					break;
				case "throttleLever2":
					Globals.throttleLever2Offset = offset;
					break;
			}
		}

		/// <summary>
		/// The offset is read as hex, with or without a leading "0x" (e.g. "088C" or "0x088C").
		/// Text that does not parse is refused with a message and the dialog stays open.
		/// </summary>
		private void OkButton_Clicked(object sender, EventArgs e)
		{
			int offset;
			try
			{
				// Base 16 takes the digits with or without "0x", as File_io reads the offsets.
				offset = Convert.ToInt32(offsetTextBox.Text.Trim(), 16);
			}
			catch (Exception)
			{
				MessageBox.Show("The offset must be a hex number, e.g. 088C or 0x088C", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			SetTargetOffset(offset);
			// Setting DialogResult closes the form when it is shown modally with ShowDialog.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// An offset of 0 makes the caller fall back to Auto. The dialog has no control box, so
		/// Cancel (or Esc) is the only other way out.
		/// </summary>
		private void CancelButton_Clicked(object sender, EventArgs e)
		{
			SetTargetOffset(0);
			DialogResult = DialogResult.Cancel;
		}
	}
}
