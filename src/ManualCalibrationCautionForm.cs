using System;
using System.Windows.Forms;


namespace JalsaTor
{
	public partial class ManualCalibrationCautionForm : Form
	{
		/// <summary>
		/// Shown when the manual calibration dialog closes, before the motor calibration starts.
		/// </summary>
		public ManualCalibrationCautionForm()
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
	}
}
