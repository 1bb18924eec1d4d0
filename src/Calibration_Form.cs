using System;
using System.Windows.Forms;


namespace JalsaTor
{
	public partial class Calibration_Form : Form
	{
		/// <summary>
		/// The caller passes empty strings for the description and the default value, so only the
		/// title is used. The caution text is fixed in the designer part.
		/// </summary>
		public Calibration_Form(string description, string title, string defaultValue)
		{
			InitializeComponent();
			// A fixed single border keeps the dialog from being resized.
			FormBorderStyle = FormBorderStyle.FixedSingle;
			Text = title;
		}

		/// <summary>
		/// The choice is saved at once, so it holds even if the program is closed while the
		/// calibration runs.
		/// </summary>
		private void DontShowAgainCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			Globals._dontshowCalibrationWarningAgain = dontShowAgainCheckBox.Checked;
			File_io.WriteToLogFile("Option DontShowCalibrationWarningAgain => " + Globals._dontshowCalibrationWarningAgain.ToString());
			Globals.XmlConfigFile.WriteToXML();
		}

		private void OkButton_Clicked(object sender, EventArgs e)
		{
			// Setting DialogResult closes the form when it is shown modally with ShowDialog.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Runs on every close. The UI timer of the main form shows the calibration done image
		/// once this text reads "Closed".
		/// </summary>
		private void Calibration_FormCloses(object sender, FormClosingEventArgs e)
		{
			Globals.calibrationDoneText = "Closed";
		}
	}
}
