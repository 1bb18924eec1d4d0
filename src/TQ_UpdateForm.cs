using System;
using System.Windows.Forms;


namespace JalsaTor
{
	public partial class TQ_UpdateForm : Form
	{
		/// <summary>
		/// Only asks; it writes no firmware, as nothing in this program can. Globals.pokeysUpdateDone
		/// is left false, so after OK the caller returns -1.
		/// </summary>
		public TQ_UpdateForm()
		{
			InitializeComponent();
			// A fixed single border keeps the dialog from being resized.
			FormBorderStyle = FormBorderStyle.FixedSingle;
		}

		private void OkButton_Clicked(object sender, EventArgs e)
		{
			// Setting DialogResult closes the form when it is shown modally with ShowDialog.
			DialogResult = DialogResult.OK;
		}

		private void CancelButton_Clicked(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}
	}
}
