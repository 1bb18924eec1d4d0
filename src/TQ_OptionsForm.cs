/*
 * Lets the user edit options that are kept in Globals. When the dialog is shown, each control is
 * loaded from its Globals value. Each change handler then writes the control's state back, logs it
 * and saves the XML config file, so every toggle is stored at once. The dialog has no control box,
 * so the Done button, which sets DialogResult to OK, is how it closes.
 */
using System;
using System.Windows.Forms;


namespace JalsaTor
{
	public partial class TQ_OptionsForm : Form
	{
		public TQ_OptionsForm()
		{
			InitializeComponent();
			// A fixed single border keeps the dialog from being resized.
			FormBorderStyle = FormBorderStyle.FixedSingle;
		}

		private void TQ_OptionsForm_Load(object sender, EventArgs e)
		{

		}
		private void TQ_OptionsForm_Show(object sender, EventArgs e)
		{
			// Setting Checked raises CheckedChanged when the value differs from the designer
			// default, so loading the form can itself rewrite, log and save an option.
			pBrakeLightOptionCheckBox.Checked = Globals.aircraftEngergizingStateInfluencesPB_Light;
			trimOptionCheckBox.Checked = Globals.aircraftEngergizingStateInfluencesTrim;
			manualTrimOptionCheckBox.Checked = Globals.manualTrimDisconnectsAutopilotOption;
			manualThrottleOptionCheckBox.Checked = Globals.manualThrottleDisconnectsAutothrottleOption;
			tqAsJoystickOptioncheckBox.Checked = Globals.showAdditionalFeaturesOption;
			playTrimSoundCheckBox.Checked = Globals.trimSoundShouldPlay;
			// TCP/IP connection
			if (Globals.tcpIpConnectionSettings == Globals.TCP_IP_ConnectionSettings.TCP)
			{
				tcpRadioButton.Checked = true;
			}
			else
			{
				// Any setting other than TCP shows as UDP.
				udpRadioButton.Checked = true;
			}
		}
		private void TQ_OptionsForm_EnergizedStateInfluencesPB_LightChanged(object sender, EventArgs e)
		{
			if (pBrakeLightOptionCheckBox.Checked)
			{
				Globals.aircraftEngergizingStateInfluencesPB_Light = true;
			}
			else
			{
				Globals.aircraftEngergizingStateInfluencesPB_Light = false;
			}
			// This logs, for example, "Option AircraftEnergizingStateInfluencesPB_Light => True",
			// since bool.ToString gives True or False.
			File_io.WriteToLogFile("Option AircraftEnergizingStateInfluencesPB_Light => " + (Globals.aircraftEngergizingStateInfluencesPB_Light.ToString()));
			Globals.XmlConfigFile.WriteToXML();
		}
		/// <summary>
		/// Only the TCP button has a handler. Checking UDP unchecks TCP within the group box, which
		/// raises this handler with Checked false and selects UDP. The group box text says a change
		/// needs a restart.
		/// </summary>
		private void TQ_OptionsForm_TCP_RadioButtonChanged(object sender, EventArgs e)
		{
			if (tcpRadioButton.Checked)
			{
				Globals.tcpIpConnectionSettings = Globals.TCP_IP_ConnectionSettings.TCP;
			}
			else
			{
				Globals.tcpIpConnectionSettings = Globals.TCP_IP_ConnectionSettings.UDP;
			}
			// This logs the enum name, for example "Option TQ_ipConnection => UDP".
			File_io.WriteToLogFile("Option TQ_ipConnection => " + (Globals.tcpIpConnectionSettings.ToString()));
			Globals.XmlConfigFile.WriteToXML();
		}
		private void DoneButton_Clicked(object sender, EventArgs e)
		{
			// Setting DialogResult on a dialog shown modally closes it and returns OK to the
			// caller.
			DialogResult = DialogResult.OK;
		}
		private void TQ_OptionsForm_ManualTrimDiscoChanged(object sender, EventArgs e)
		{
			if (manualTrimOptionCheckBox.Checked)
			{
				Globals.manualTrimDisconnectsAutopilotOption = true;
			}
			else
			{
				Globals.manualTrimDisconnectsAutopilotOption = false;
			}
			File_io.WriteToLogFile("Option ManualTrimDisconnectsAp => " + (Globals.manualTrimDisconnectsAutopilotOption.ToString()));
			Globals.XmlConfigFile.WriteToXML();
		}
		private void TQ_OptionsForm_ManualThrottleDiscoChanged(object sender, EventArgs e)
		{
			if (manualThrottleOptionCheckBox.Checked)
			{
				Globals.manualThrottleDisconnectsAutothrottleOption = true;
			}
			else
			{
				Globals.manualThrottleDisconnectsAutothrottleOption = false;
			}
			File_io.WriteToLogFile("Option ManualThrottlePossible => " + (Globals.manualThrottleDisconnectsAutothrottleOption.ToString()));
			Globals.XmlConfigFile.WriteToXML();
		}

		/// <summary>
		/// Both branches leave the volume track bar hidden; only the flag and the saved config
		/// differ.
		/// </summary>
		private void playTrimSoundCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (playTrimSoundCheckBox.Checked)
			{
				Globals.trimSoundShouldPlay = true;
				trimSoundVolumeTrackBar.Visible = false;
			}
			else
			{
				Globals.trimSoundShouldPlay = false;
				trimSoundVolumeTrackBar.Visible = false;
			}
			File_io.WriteToLogFile("Option PlayTrimSound => " + (Globals.trimSoundShouldPlay.ToString()));
			Globals.XmlConfigFile.WriteToXML();
		}
		private void TQ_OptionsForm_playSpeedbrakeSoundChanged(object sender, EventArgs e)
		{
		}
		private void scrollTrimSoundVolumeTrackBar(object sender, EventArgs e)
		{
		}
		private void scrollSpeedbrakeSoundVolumeTrackBar(object sender, EventArgs e)
		{
		}

		private void TQ_OptionsForm_EnergizedStateInfluencesTrimChanged(object sender, EventArgs e)
		{
			if (trimOptionCheckBox.Checked)
			{
				Globals.aircraftEngergizingStateInfluencesTrim = true;
			}
			else
			{
				Globals.aircraftEngergizingStateInfluencesTrim = false;
			}
			File_io.WriteToLogFile("Option AircraftEnergizingStateInfluencesTrim => " + (Globals.aircraftEngergizingStateInfluencesTrim.ToString()));
			Globals.XmlConfigFile.WriteToXML();
		}
		private void TQ_OptionsForm_treatLikeAJoystickChanged(object sender, EventArgs e)
		{
			if (tqAsJoystickOptioncheckBox.Checked)
			{
				Globals.showAdditionalFeaturesOption = true;
			}
			else
			{
				Globals.showAdditionalFeaturesOption = false;
			}
			// The checkbox tooltip says this option needs a restart; here the flag is only stored,
			// logged and saved.
			File_io.WriteToLogFile("Option TreatTqLikeJoystickOption => " + (Globals.showAdditionalFeaturesOption.ToString()));
			Globals.XmlConfigFile.WriteToXML();
		}
		
	}
}
