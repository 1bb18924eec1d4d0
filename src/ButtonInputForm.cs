using System;
using System.Windows.Forms;


namespace JalsaTor
{
	public partial class ButtonInputForm : Form
	{
		private JoystickInterface joystickInput;
		// Counts the presses since a joystick was picked: the first is trim up, the second trim down.
		private int pressedButtonCount;
		private int upButton;
		private int downButton;
		private bool captureChanged;

		/// <summary>
		/// The joystick interface is the main window's own; capture started here keeps running on
		/// it after the dialog closes, since the main window does not start it again.
		/// </summary>
		public ButtonInputForm(string description, string title, JoystickInterface joystick)
		{
			InitializeComponent();
			// A fixed single border keeps the dialog from being resized.
			FormBorderStyle = FormBorderStyle.FixedSingle;
			descriptionLabel.Text = description;
			Text = title;
			joystickInput = joystick;
			for (int i = 0; i < JoystickInterface.JoystickDescriptorList.Count; i++)
			{
				joystickComboBox.Items.Add(JoystickInterface.JoystickDescriptorList[i].InstanceName);
			}
		}

		/// <summary>
		/// Subscribed only once the window is shown, so the handler can always marshal to the
		/// window's thread. Every subscription made here is removed in ButtonInputFormCloses.
		/// </summary>
		private void ButtonInputForm_Shown(object sender, EventArgs e)
		{
			joystickInput.JoystickButtonPressed += JoystickInput_JoystickButtonPressed;
		}

		/// <summary>
		/// Picking a joystick captures it and starts the button count again.
		/// </summary>
		private void JoystickComboBox_SelectionChanged(object sender, EventArgs e)
		{
			pressedButtonCount = 0;
			trimUpButtonLabel.Text = "Trim up: press button";
			trimDownButtonLabel.Text = "Trim down: -";
			captureChanged = true;
			joystickInput.StartCapture(JoystickInterface.JoystickDescriptorList[joystickComboBox.SelectedIndex].InstanceGuid);
		}

		/// <summary>
		/// Raised on the joystick's capture thread. The update runs on the window's thread through
		/// BeginInvoke; if the window's handle is already gone the press is dropped.
		/// </summary>
		private void JoystickInput_JoystickButtonPressed(object sender, JoystickInterface.JoystickButtonEventArgs e)
		{
			MethodInvoker invoker = new MethodInvoker(delegate
			{
				// Presses before a joystick is picked come from the capture the main window had.
				if (joystickComboBox.SelectedIndex < 0)
				{
					return;
				}
				if (pressedButtonCount == 0)
				{
					upButton = e.ButtonOffset;
					trimUpButtonLabel.Text = "Trim up: B-" + upButton.ToString();
					trimDownButtonLabel.Text = "Trim down: press button";
					pressedButtonCount = 1;
				}
				else if (pressedButtonCount == 1)
				{
					downButton = e.ButtonOffset;
					trimDownButtonLabel.Text = "Trim down: B-" + downButton.ToString();
					pressedButtonCount = 2;
				}
			});
			try
			{
				BeginInvoke(invoker);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Refused with a message, and the dialog stays open, until a joystick is picked and both
		/// buttons are pressed.
		/// </summary>
		private void OkButton_Clicked(object sender, EventArgs e)
		{
			if (joystickComboBox.SelectedIndex < 0 || pressedButtonCount < 2)
			{
				MessageBox.Show("Please pick a joystick, then press its trim up and then its trim down button", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			Globals.joystickGuid = JoystickInterface.JoystickDescriptorList[joystickComboBox.SelectedIndex].InstanceGuid;
			Globals.joystickName = JoystickInterface.JoystickDescriptorList[joystickComboBox.SelectedIndex].InstanceName;
			Globals.trimUpButton = upButton;
			Globals.trimDownButton = downButton;
			// Setting DialogResult closes the form when it is shown modally with ShowDialog.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Cancel leaves the stored joystick and buttons as they were. If another joystick was
		/// captured here, capture goes back to the stored one, or stops when none is stored.
		/// </summary>
		private void CancelButton_Clicked(object sender, EventArgs e)
		{
			if (captureChanged)
			{
				if (Globals.joystickGuid != Guid.Empty)
				{
					joystickInput.StartCapture(Globals.joystickGuid);
				}
				else
				{
					joystickInput.StopCapture();
				}
			}
			DialogResult = DialogResult.Cancel;
		}

		private void ButtonInputFormCloses(object sender, FormClosingEventArgs e)
		{
			joystickInput.JoystickButtonPressed -= JoystickInput_JoystickButtonPressed;
		}
	}
}
