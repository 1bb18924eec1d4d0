namespace JalsaTor
{
	partial class ButtonInputForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.descriptionLabel = new System.Windows.Forms.Label();
			this.joystickComboBox = new System.Windows.Forms.ComboBox();
			this.trimUpButtonLabel = new System.Windows.Forms.Label();
			this.trimDownButtonLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// descriptionLabel
			// 
			this.descriptionLabel.Location = new System.Drawing.Point(12, 12);
			this.descriptionLabel.Name = "descriptionLabel";
			this.descriptionLabel.Size = new System.Drawing.Size(300, 30);
			this.descriptionLabel.TabIndex = 0;
			this.descriptionLabel.Text = "Joystick";
			// 
			// joystickComboBox
			// 
			this.joystickComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.joystickComboBox.FormattingEnabled = true;
			this.joystickComboBox.Location = new System.Drawing.Point(12, 48);
			this.joystickComboBox.Name = "joystickComboBox";
			this.joystickComboBox.Size = new System.Drawing.Size(300, 21);
			this.joystickComboBox.TabIndex = 1;
			this.joystickComboBox.SelectedIndexChanged += new System.EventHandler(this.JoystickComboBox_SelectionChanged);
			// 
			// trimUpButtonLabel
			// 
			this.trimUpButtonLabel.AutoSize = true;
			this.trimUpButtonLabel.Location = new System.Drawing.Point(12, 80);
			this.trimUpButtonLabel.Name = "trimUpButtonLabel";
			this.trimUpButtonLabel.Size = new System.Drawing.Size(60, 13);
			this.trimUpButtonLabel.TabIndex = 2;
			this.trimUpButtonLabel.Text = "Trim up: -";
			// 
			// trimDownButtonLabel
			// 
			this.trimDownButtonLabel.AutoSize = true;
			this.trimDownButtonLabel.Location = new System.Drawing.Point(12, 101);
			this.trimDownButtonLabel.Name = "trimDownButtonLabel";
			this.trimDownButtonLabel.Size = new System.Drawing.Size(74, 13);
			this.trimDownButtonLabel.TabIndex = 3;
			this.trimDownButtonLabel.Text = "Trim down: -";
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(156, 128);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 4;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.OkButton_Clicked);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(237, 128);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.CancelButton_Clicked);
			// 
			// ButtonInputForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(324, 163);
			this.ControlBox = false;
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.trimDownButtonLabel);
			this.Controls.Add(this.trimUpButtonLabel);
			this.Controls.Add(this.joystickComboBox);
			this.Controls.Add(this.descriptionLabel);
			this.Name = "ButtonInputForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Button Input";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ButtonInputFormCloses);
			this.Shown += new System.EventHandler(this.ButtonInputForm_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label descriptionLabel;
		private System.Windows.Forms.ComboBox joystickComboBox;
		private System.Windows.Forms.Label trimUpButtonLabel;
		private System.Windows.Forms.Label trimDownButtonLabel;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
	}
}
