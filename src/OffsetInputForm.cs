using System;
using System.Windows.Forms;


namespace JalsaTor
{
	public partial class OffsetInputForm : Form
	{
		/// <summary>
		/// The third argument names the global the caller reads afterwards ("Globals.trimOffset");
		/// this dialog only ever serves the trim, so it is not needed here.
		/// </summary>
		public OffsetInputForm(string description, string title, string target)
		{
			InitializeComponent();
			// A fixed single border keeps the dialog from being resized.
			FormBorderStyle = FormBorderStyle.FixedSingle;
			descriptionLabel.Text = description;
			Text = title;
		}

		/// <summary>
		/// The offset is read as hex, with or without a leading "0x" (e.g. "9093" or "0x9093").
		/// The trim up and trim down values are bytes read as decimal (0..255), as the main
		/// window shows them. Input that does not parse is refused with a message and the dialog
		/// stays open; nothing is stored until all three parse.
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
				MessageBox.Show("The offset must be a hex number, e.g. 9093 or 0x9093", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			byte upValue;
			byte downValue;
			if (!byte.TryParse(trimUpValueTextBox.Text.Trim(), out upValue) || !byte.TryParse(trimDownValueTextBox.Text.Trim(), out downValue))
			{
				MessageBox.Show("Trim up and trim down values must be numbers from 0 to 255", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			Globals.trimOffset = offset;
			Globals.trimUpValue = upValue;
			Globals.trimDownValue = downValue;
			// Setting DialogResult closes the form when it is shown modally with ShowDialog.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Cancel leaves the offset and values in force, which the caller then shows and saves.
		/// The dialog has no control box, so Cancel (or Esc) is the only other way out.
		/// </summary>
		private void CancelButton_Clicked(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}
	}
}
