/*
 * Refreshes the form's throttle-quadrant status panel on each call to UpdateTQStatusInfo. The
 * result of TQInterface.IsOpen is compared with the stored oldState, so connection labels, device
 * details, the picture and the tray tooltip are rewritten only when the connection flips. The
 * autopilot, autothrust, trim and idle lamps are redrawn on every call while connected. A separate
 * stored flag, oldFSState, follows Globals._simConnected and hides the six control buttons
 * whenever that value changes. Changes are only noticed between calls, so the method has to be
 * called repeatedly for the panel to follow the device.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Drawing;
using System;
using System.Xml.Serialization;

namespace JalsaTor
{
	[SuppressMessage("Warnings", "CS0172:Der Typ des bedingten Ausdrucks kann nicht abgeleitet werden, da keine implizite Konvertierung zwischen \"System.IntPtr\" und \"<null>\" definiert ist", Justification = "<Ausstehend>")]
	[SuppressMessage("Warnings", "CS8602:Dereferenzierung eines möglichen Nullverweises.", Justification = "<Ausstehend>")]
	public partial class JalsaTor : Form
	{
		/// <summary>
		/// Connection state seen on the previous call. Because it starts at false, a first call
		/// with the device closed changes nothing, while a first call with it open fills in the
		/// connected labels once.
		/// </summary>
		static bool oldState = false;
		/// <summary>
		/// Previous value of Globals._simConnected. It starts at false, so the first call with the
		/// simulator connected counts as a change.
		/// </summary>
		static bool oldFSState = false;

		static bool firstTimeTrimUpInput = false;
		static bool firstTimeThrottle1Input = false;
		static bool firstTimeThrottle2Input = false;

		// #MinimizeToTray add
		static System.Timers.Timer MinimizeTimer = new System.Timers.Timer();

		public void UpdateTQStatusInfo()
		{
			// Poll features
			bool newFSState = Globals._simConnected;

			// Fires on both connect and disconnect of the simulator, and the buttons are hidden in
			// either case; here only the transition to a closed device shows any of them again.
			if (oldFSState != newFSState)
			{
				oldFSState = newFSState;
				blockPB_Button.Visible = false;
				releasePB_Button.Visible = false;
				fullSB_Button.Visible = false;
				retractSB_Button.Visible = false;
				trimDownButton.Visible = false;
				trimUpButton.Visible = false;
			}

			// Example: calls seeing open, open, closed run the connected block once, the lamp
			// updates twice, then the reset block once.
			bool newState = TQInterface.IsOpen();
			if (newState)
			{
				if (oldState != newState)
				{
					// Stored first so that this block runs a single time per transition.
					oldState = newState;

					// =================================================================================
					if (Globals.tcpIpConnectionSettings == Globals.TCP_IP_ConnectionSettings.TCP)
						connectedToTQLabel.Text = "Connection Status: TCP Connected";
					else
						connectedToTQLabel.Text = "Connection Status: UDP Connected";
					seldeNoPictureLabel.Image = Properties.Resources.PRIRATOR_B737_throttle_quadrant_sehr_klein;

					if (Globals.serialWithWiperMotor)
						v4Label.Visible = true;
					else
						v4Label.Visible = false;

					// These values are read from Globals only at the moment of connecting; later
					// changes to them do not appear until the next reconnect.
					ipAddressLabel.Text = "IP address: " + Globals.pokeysEthernetAddress;
					serialNumberLabel.Text = "Serial number: " + Globals.pokeysSerialNumber;
					versionNumberLabel.Text = "Version number: " + Globals.pokeysVersionNumber;
					firmwareNumberLabel.Text = "Firmware number: " + Globals.pokeysFirmwareNumber;

					PRIRATOR_NotifyIcon.Text = "Connected";
				}

				// Autopliot and autothrust engagement
				if (Globals.autopilotEngagementStatus)
					autopilotCMDStatusLabel.Image = Properties.Resources.led_green_on_klein;
				else
					autopilotCMDStatusLabel.Image = Properties.Resources.led_green_off_klein;

				// These lamps sit outside the transition check, so they follow their flags on
				// every call while connected.
				if (Globals.autoThrottleActive)
					autoThrustCMDStatusLabel.Image = Properties.Resources.led_green_on_klein;
				else
					autoThrustCMDStatusLabel.Image = Properties.Resources.led_green_off_klein;

				// #B737 trim wheel up/down indicator lamps
				if (Globals.noseUpTrimLED)
					trimUpLabel.Image = Properties.Resources.led_green_on_klein;
				else
					trimUpLabel.Image = Properties.Resources.led_green_off_klein;

				if (Globals.noseDownTrimLED)
					trimDownLabel.Image = Properties.Resources.led_green_on_klein;
				else
					trimDownLabel.Image = Properties.Resources.led_green_off_klein;

				// 737 special - PRIRATOR idle indicator lights
				if (SELDENO_ReadValues.throttle1LeverIdle)
					idleThrottleLever1Label.Image = Properties.Resources.led_green_on_klein;
				else
					idleThrottleLever1Label.Image = Properties.Resources.led_green_off_klein;

				// The idle lamps read SELDENO_ReadValues, not Globals, unlike the lamps above.
				if (SELDENO_ReadValues.throttle2LeverIdle)
					idleThrottleLever2Label.Image = Properties.Resources.led_green_on_klein;
				else
					idleThrottleLever2Label.Image = Properties.Resources.led_green_off_klein;
				// =================================================================================
			}
			else
			{
				if (oldState != newState)
				{
					// Mirror of the connected branch, run once when the device goes from open to
					// closed.
					oldState = newState;

					// =================================================================================
					v4Label.Visible = false;

					// With no device, the parking-brake and speed-brake buttons become visible
					// while the two trim buttons stay hidden.
					blockPB_Button.Visible = true;
					releasePB_Button.Visible = true;
					fullSB_Button.Visible = true;
					retractSB_Button.Visible = true;
					trimDownButton.Visible = false;
					trimUpButton.Visible = false;
					connectedToTQLabel.Text = "Connection Status: Not connected";
					seldeNoPictureLabel.Image = Properties.Resources.noTqFound;
					ipAddressLabel.Text = "IP address: ---";
					serialNumberLabel.Text = "Serial number: ---";
					versionNumberLabel.Text = "Version number: ---";
					firmwareNumberLabel.Text = "Firmware number: ---";
					// Bars and raw-value labels are zeroed so the last readings from the device do
					// not stay on screen.
					throttleLever1VProgressBar.Value = 0;
					throttleLever2VProgressBar.Value = 0;
					reverser1VerticalProgressBar.Value = 0;
					reverser2VerticalProgressBar.Value = 0;
					spoilerLeverVerticalProgressBar.Value = 0;
					stabTrimVerticalProgressBar.Value = 0;
					flapsLeverVerticalProgressBar.Value = 0;
					throttleLever1RawValueLabel.Text = "0";
					throttleLever2RawValueLabel.Text = "0";
					reverserLever1RawValueLabel.Text = "0";
					reverserLever2RawValueLabel.Text = "0";
					spoilerLeverRawValuelabel.Text = "0";
					flapsLeverRawValueLabel.Text = "0";
					flapsValueLabel.Text = "Flaps value: 0";

					// Indicator lams
					parkingBrakeLabel.Image = Properties.Resources.led_red_off;
					togaSwitch1Label.Image = Properties.Resources.led_red_off;
					togaSwitch2Label.Image = Properties.Resources.led_red_off;
					atDisconnect1Label.Image = Properties.Resources.led_red_off;
					atDisconnect2Label.Image = Properties.Resources.led_red_off;
					fuelCutOff1Label.Image = Properties.Resources.led_red_off;
					fuelCutOff2Label.Image = Properties.Resources.led_red_off;
					stabTrimElecNormLabel.Image = Properties.Resources.led_red_off;
					stabTrimAPNormLabel.Image = Properties.Resources.led_red_off;
					hornCutoutLabel.Image = Properties.Resources.led_red_off;

					// Switched off here because the connected branch that updates these lamps no
					// longer runs.
					autopilotCMDStatusLabel.Image = Properties.Resources.led_green_off_klein;
					autoThrustCMDStatusLabel.Image = Properties.Resources.led_green_off_klein;

					trimUpLabel.Image = Properties.Resources.led_green_off_klein;
					trimDownLabel.Image = Properties.Resources.led_green_off_klein;
					idleThrottleLever1Label.Image = Properties.Resources.led_green_off_klein;
					idleThrottleLever2Label.Image = Properties.Resources.led_green_off_klein;

					// Clearing the image leaves the calibration indicator blank instead of showing
					// a leftover state.
					calibrationStatusLabel.Image = null;

					// Tray tooltip counterpart of the "Connected" text set in the connected
					// branch.
					PRIRATOR_NotifyIcon.Text = "Not connected";
				}
			}
		}
	}

}
