namespace JalsaTor
{
	partial class TQ_OptionsForm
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
			this.components = new System.ComponentModel.Container();
			this.pBrakeLightOptionCheckBox = new System.Windows.Forms.CheckBox();
			this.button1 = new System.Windows.Forms.Button();
			this.ipConnectionSettingsGroupBox = new System.Windows.Forms.GroupBox();
			this.udpRadioButton = new System.Windows.Forms.RadioButton();
			this.tcpRadioButton = new System.Windows.Forms.RadioButton();
			this.connectionOptionToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.parkingBrakeOptionToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.manualTrimOptionCheckBox = new System.Windows.Forms.CheckBox();
			this.manualThrottleOptionCheckBox = new System.Windows.Forms.CheckBox();
			this.playSpeedbrakeSoundCheckBox = new System.Windows.Forms.CheckBox();
			this.playTrimSoundCheckBox = new System.Windows.Forms.CheckBox();
			this.trimOptionCheckBox = new System.Windows.Forms.CheckBox();
			this.tqAsJoystickOptioncheckBox = new System.Windows.Forms.CheckBox();
			this.soundOptionsGroupBox = new System.Windows.Forms.GroupBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.speedbrakeSoundTrackBar = new System.Windows.Forms.TrackBar();
			this.trimSoundVolumeTrackBar = new System.Windows.Forms.TrackBar();
			this.ipConnectionSettingsGroupBox.SuspendLayout();
			this.soundOptionsGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.speedbrakeSoundTrackBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trimSoundVolumeTrackBar)).BeginInit();
			this.SuspendLayout();
			// 
			// pBrakeLightOptionCheckBox
			// 
			this.pBrakeLightOptionCheckBox.AutoSize = true;
			this.pBrakeLightOptionCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.pBrakeLightOptionCheckBox.Location = new System.Drawing.Point(13, 356);
			this.pBrakeLightOptionCheckBox.Margin = new System.Windows.Forms.Padding(4);
			this.pBrakeLightOptionCheckBox.Name = "pBrakeLightOptionCheckBox";
			this.pBrakeLightOptionCheckBox.Size = new System.Drawing.Size(425, 24);
			this.pBrakeLightOptionCheckBox.TabIndex = 0;
			this.pBrakeLightOptionCheckBox.Text = "Energize state of plane influences parking brake light";
			this.parkingBrakeOptionToolTip.SetToolTip(this.pBrakeLightOptionCheckBox, "If you want that the battery status of the aircraft also controls\r\nthe parking brake light you can check the box here");
			this.pBrakeLightOptionCheckBox.UseVisualStyleBackColor = true;
			this.pBrakeLightOptionCheckBox.CheckedChanged += new System.EventHandler(this.TQ_OptionsForm_EnergizedStateInfluencesPB_LightChanged);
			// 
			// button1
			// 
			this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.button1.Location = new System.Drawing.Point(186, 529);
			this.button1.Margin = new System.Windows.Forms.Padding(4);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(100, 28);
			this.button1.TabIndex = 1;
			this.button1.Text = "Done";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.DoneButton_Clicked);
			// 
			// ipConnectionSettingsGroupBox
			// 
			this.ipConnectionSettingsGroupBox.Controls.Add(this.udpRadioButton);
			this.ipConnectionSettingsGroupBox.Controls.Add(this.tcpRadioButton);
			this.ipConnectionSettingsGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ipConnectionSettingsGroupBox.Location = new System.Drawing.Point(16, 15);
			this.ipConnectionSettingsGroupBox.Margin = new System.Windows.Forms.Padding(4);
			this.ipConnectionSettingsGroupBox.Name = "ipConnectionSettingsGroupBox";
			this.ipConnectionSettingsGroupBox.Padding = new System.Windows.Forms.Padding(4);
			this.ipConnectionSettingsGroupBox.Size = new System.Drawing.Size(443, 85);
			this.ipConnectionSettingsGroupBox.TabIndex = 2;
			this.ipConnectionSettingsGroupBox.TabStop = false;
			this.ipConnectionSettingsGroupBox.Text = "TCP/IP connection settings (needs restart)";
			this.connectionOptionToolTip.SetToolTip(this.ipConnectionSettingsGroupBox, "If you detect TCP/IP connection issues you can change\r\nthe way the TQ connects to console");
			// 
			// udpRadioButton
			// 
			this.udpRadioButton.AutoSize = true;
			this.udpRadioButton.Location = new System.Drawing.Point(9, 54);
			this.udpRadioButton.Margin = new System.Windows.Forms.Padding(4);
			this.udpRadioButton.Name = "udpRadioButton";
			this.udpRadioButton.Size = new System.Drawing.Size(155, 24);
			this.udpRadioButton.TabIndex = 1;
			this.udpRadioButton.TabStop = true;
			this.udpRadioButton.Text = "UDP Connection";
			this.udpRadioButton.UseVisualStyleBackColor = true;
			// 
			// tcpRadioButton
			// 
			this.tcpRadioButton.AutoSize = true;
			this.tcpRadioButton.Location = new System.Drawing.Point(9, 25);
			this.tcpRadioButton.Margin = new System.Windows.Forms.Padding(4);
			this.tcpRadioButton.Name = "tcpRadioButton";
			this.tcpRadioButton.Size = new System.Drawing.Size(152, 24);
			this.tcpRadioButton.TabIndex = 0;
			this.tcpRadioButton.TabStop = true;
			this.tcpRadioButton.Text = "TCP Connection";
			this.tcpRadioButton.UseVisualStyleBackColor = true;
			this.tcpRadioButton.CheckedChanged += new System.EventHandler(this.TQ_OptionsForm_TCP_RadioButtonChanged);
			// 
			// connectionOptionToolTip
			// 
			this.connectionOptionToolTip.IsBalloon = true;
			this.connectionOptionToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			this.connectionOptionToolTip.ToolTipTitle = "TCP/IP connection option";
			// 
			// parkingBrakeOptionToolTip
			// 
			this.parkingBrakeOptionToolTip.IsBalloon = true;
			this.parkingBrakeOptionToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			this.parkingBrakeOptionToolTip.ToolTipTitle = "Option";
			// 
			// manualTrimOptionCheckBox
			// 
			this.manualTrimOptionCheckBox.AutoSize = true;
			this.manualTrimOptionCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.manualTrimOptionCheckBox.Location = new System.Drawing.Point(13, 420);
			this.manualTrimOptionCheckBox.Margin = new System.Windows.Forms.Padding(4);
			this.manualTrimOptionCheckBox.Name = "manualTrimOptionCheckBox";
			this.manualTrimOptionCheckBox.Size = new System.Drawing.Size(282, 24);
			this.manualTrimOptionCheckBox.TabIndex = 3;
			this.manualTrimOptionCheckBox.Text = "Manual trim disconnects autopilot";
			this.parkingBrakeOptionToolTip.SetToolTip(this.manualTrimOptionCheckBox, "If you want that a manual trimwheel input disconnects the autopilot\r\nyou can check the box here");
			this.manualTrimOptionCheckBox.UseVisualStyleBackColor = true;
			this.manualTrimOptionCheckBox.CheckedChanged += new System.EventHandler(this.TQ_OptionsForm_ManualTrimDiscoChanged);
			// 
			// manualThrottleOptionCheckBox
			// 
			this.manualThrottleOptionCheckBox.AutoSize = true;
			this.manualThrottleOptionCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.manualThrottleOptionCheckBox.Location = new System.Drawing.Point(13, 452);
			this.manualThrottleOptionCheckBox.Margin = new System.Windows.Forms.Padding(4);
			this.manualThrottleOptionCheckBox.Name = "manualThrottleOptionCheckBox";
			this.manualThrottleOptionCheckBox.Size = new System.Drawing.Size(263, 24);
			this.manualThrottleOptionCheckBox.TabIndex = 4;
			this.manualThrottleOptionCheckBox.Text = "Manual throttle will be detected";
			this.parkingBrakeOptionToolTip.SetToolTip(this.manualThrottleOptionCheckBox, "If you want that manual throttle during autopilot on will be detected\r\nyou can check the box here");
			this.manualThrottleOptionCheckBox.UseVisualStyleBackColor = true;
			this.manualThrottleOptionCheckBox.CheckedChanged += new System.EventHandler(this.TQ_OptionsForm_ManualThrottleDiscoChanged);
			// 
			// playSpeedbrakeSoundCheckBox
			// 
			this.playSpeedbrakeSoundCheckBox.AutoSize = true;
			this.playSpeedbrakeSoundCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.playSpeedbrakeSoundCheckBox.Location = new System.Drawing.Point(9, 138);
			this.playSpeedbrakeSoundCheckBox.Margin = new System.Windows.Forms.Padding(4);
			this.playSpeedbrakeSoundCheckBox.Name = "playSpeedbrakeSoundCheckBox";
			this.playSpeedbrakeSoundCheckBox.Size = new System.Drawing.Size(356, 24);
			this.playSpeedbrakeSoundCheckBox.TabIndex = 8;
			this.playSpeedbrakeSoundCheckBox.Text = "Play speedbrake sound when auto deployed";
			this.parkingBrakeOptionToolTip.SetToolTip(this.playSpeedbrakeSoundCheckBox, "If you want that manual throttle during autopilot on will be detected\r\nyou can check the box here");
			this.playSpeedbrakeSoundCheckBox.UseVisualStyleBackColor = true;
			this.playSpeedbrakeSoundCheckBox.Visible = false;
			// 
			// playTrimSoundCheckBox
			// 
			this.playTrimSoundCheckBox.AutoSize = true;
			this.playTrimSoundCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.playTrimSoundCheckBox.Location = new System.Drawing.Point(9, 27);
			this.playTrimSoundCheckBox.Margin = new System.Windows.Forms.Padding(4);
			this.playTrimSoundCheckBox.Name = "playTrimSoundCheckBox";
			this.playTrimSoundCheckBox.Size = new System.Drawing.Size(261, 24);
			this.playTrimSoundCheckBox.TabIndex = 7;
			this.playTrimSoundCheckBox.Text = "Play trim sound when trimming";
			this.parkingBrakeOptionToolTip.SetToolTip(this.playTrimSoundCheckBox, "If you want to play a sound when trim is active check the box here");
			this.playTrimSoundCheckBox.UseVisualStyleBackColor = true;
			this.playTrimSoundCheckBox.CheckedChanged += new System.EventHandler(this.playTrimSoundCheckBox_CheckedChanged);
			// 
			// trimOptionCheckBox
			// 
			this.trimOptionCheckBox.AutoSize = true;
			this.trimOptionCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.trimOptionCheckBox.Location = new System.Drawing.Point(13, 388);
			this.trimOptionCheckBox.Margin = new System.Windows.Forms.Padding(4);
			this.trimOptionCheckBox.Name = "trimOptionCheckBox";
			this.trimOptionCheckBox.Size = new System.Drawing.Size(318, 24);
			this.trimOptionCheckBox.TabIndex = 8;
			this.trimOptionCheckBox.Text = "Energize state of plane influences trim";
			this.parkingBrakeOptionToolTip.SetToolTip(this.trimOptionCheckBox, "If you want that the battery status of the aircraft also controls\r\nthe trim you can check the box here");
			this.trimOptionCheckBox.UseVisualStyleBackColor = true;
			this.trimOptionCheckBox.CheckedChanged += new System.EventHandler(this.TQ_OptionsForm_EnergizedStateInfluencesTrimChanged);
			// 
			// tqAsJoystickOptioncheckBox
			// 
			this.tqAsJoystickOptioncheckBox.AutoSize = true;
			this.tqAsJoystickOptioncheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tqAsJoystickOptioncheckBox.Location = new System.Drawing.Point(13, 484);
			this.tqAsJoystickOptioncheckBox.Margin = new System.Windows.Forms.Padding(4);
			this.tqAsJoystickOptioncheckBox.Name = "tqAsJoystickOptioncheckBox";
			this.tqAsJoystickOptioncheckBox.Size = new System.Drawing.Size(436, 24);
			this.tqAsJoystickOptioncheckBox.TabIndex = 9;
			this.tqAsJoystickOptioncheckBox.Text = "PRIRATOR TQ console in expert mode for additional features";
			this.parkingBrakeOptionToolTip.SetToolTip(this.tqAsJoystickOptioncheckBox, "If you want that you see additional features of the PRIRATOR TQ console check the box here...\r\nNeeds RESTART of PRIRATOR TQ console\r\n");
			this.tqAsJoystickOptioncheckBox.UseVisualStyleBackColor = true;
			this.tqAsJoystickOptioncheckBox.CheckedChanged += new System.EventHandler(this.TQ_OptionsForm_treatLikeAJoystickChanged);
			// 
			// soundOptionsGroupBox
			// 
			this.soundOptionsGroupBox.Controls.Add(this.label6);
			this.soundOptionsGroupBox.Controls.Add(this.label5);
			this.soundOptionsGroupBox.Controls.Add(this.label3);
			this.soundOptionsGroupBox.Controls.Add(this.label4);
			this.soundOptionsGroupBox.Controls.Add(this.label2);
			this.soundOptionsGroupBox.Controls.Add(this.label1);
			this.soundOptionsGroupBox.Controls.Add(this.speedbrakeSoundTrackBar);
			this.soundOptionsGroupBox.Controls.Add(this.trimSoundVolumeTrackBar);
			this.soundOptionsGroupBox.Controls.Add(this.playSpeedbrakeSoundCheckBox);
			this.soundOptionsGroupBox.Controls.Add(this.playTrimSoundCheckBox);
			this.soundOptionsGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.soundOptionsGroupBox.Location = new System.Drawing.Point(16, 107);
			this.soundOptionsGroupBox.Margin = new System.Windows.Forms.Padding(4);
			this.soundOptionsGroupBox.Name = "soundOptionsGroupBox";
			this.soundOptionsGroupBox.Padding = new System.Windows.Forms.Padding(4);
			this.soundOptionsGroupBox.Size = new System.Drawing.Size(443, 241);
			this.soundOptionsGroupBox.TabIndex = 7;
			this.soundOptionsGroupBox.TabStop = false;
			this.soundOptionsGroupBox.Text = "Sound Options";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(185, 206);
			this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(65, 20);
			this.label6.TabIndex = 16;
			this.label6.Text = "Volume";
			this.label6.Visible = false;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(185, 98);
			this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(65, 20);
			this.label5.TabIndex = 15;
			this.label5.Text = "Volume";
			this.label5.Visible = false;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(391, 188);
			this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(40, 20);
			this.label3.TabIndex = 14;
			this.label3.Text = "Max";
			this.label3.Visible = false;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(8, 188);
			this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(36, 20);
			this.label4.TabIndex = 13;
			this.label4.Text = "Min";
			this.label4.Visible = false;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(391, 78);
			this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 20);
			this.label2.TabIndex = 12;
			this.label2.Text = "Max";
			this.label2.Visible = false;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 78);
			this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(36, 20);
			this.label1.TabIndex = 11;
			this.label1.Text = "Min";
			this.label1.Visible = false;
			// 
			// speedbrakeSoundTrackBar
			// 
			this.speedbrakeSoundTrackBar.Enabled = false;
			this.speedbrakeSoundTrackBar.Location = new System.Drawing.Point(48, 170);
			this.speedbrakeSoundTrackBar.Margin = new System.Windows.Forms.Padding(4);
			this.speedbrakeSoundTrackBar.Maximum = 100;
			this.speedbrakeSoundTrackBar.Name = "speedbrakeSoundTrackBar";
			this.speedbrakeSoundTrackBar.Size = new System.Drawing.Size(347, 56);
			this.speedbrakeSoundTrackBar.TabIndex = 10;
			this.speedbrakeSoundTrackBar.Value = 50;
			this.speedbrakeSoundTrackBar.Visible = false;
			this.speedbrakeSoundTrackBar.Scroll += new System.EventHandler(this.scrollSpeedbrakeSoundVolumeTrackBar);
			// 
			// trimSoundVolumeTrackBar
			// 
			this.trimSoundVolumeTrackBar.Enabled = false;
			this.trimSoundVolumeTrackBar.Location = new System.Drawing.Point(48, 59);
			this.trimSoundVolumeTrackBar.Margin = new System.Windows.Forms.Padding(4);
			this.trimSoundVolumeTrackBar.Maximum = 100;
			this.trimSoundVolumeTrackBar.Name = "trimSoundVolumeTrackBar";
			this.trimSoundVolumeTrackBar.Size = new System.Drawing.Size(347, 56);
			this.trimSoundVolumeTrackBar.TabIndex = 9;
			this.trimSoundVolumeTrackBar.Value = 50;
			this.trimSoundVolumeTrackBar.Visible = false;
			this.trimSoundVolumeTrackBar.Scroll += new System.EventHandler(this.scrollTrimSoundVolumeTrackBar);
			// 
			// TQ_OptionsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(476, 573);
			this.ControlBox = false;
			this.Controls.Add(this.tqAsJoystickOptioncheckBox);
			this.Controls.Add(this.trimOptionCheckBox);
			this.Controls.Add(this.soundOptionsGroupBox);
			this.Controls.Add(this.manualThrottleOptionCheckBox);
			this.Controls.Add(this.manualTrimOptionCheckBox);
			this.Controls.Add(this.ipConnectionSettingsGroupBox);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.pBrakeLightOptionCheckBox);
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "TQ_OptionsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "TQ options";
			this.Load += new System.EventHandler(this.TQ_OptionsForm_Load);
			this.Shown += new System.EventHandler(this.TQ_OptionsForm_Show);
			this.ipConnectionSettingsGroupBox.ResumeLayout(false);
			this.ipConnectionSettingsGroupBox.PerformLayout();
			this.soundOptionsGroupBox.ResumeLayout(false);
			this.soundOptionsGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.speedbrakeSoundTrackBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trimSoundVolumeTrackBar)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.CheckBox pBrakeLightOptionCheckBox;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.GroupBox ipConnectionSettingsGroupBox;
		private System.Windows.Forms.RadioButton udpRadioButton;
		private System.Windows.Forms.RadioButton tcpRadioButton;
		private System.Windows.Forms.ToolTip connectionOptionToolTip;
		private System.Windows.Forms.ToolTip parkingBrakeOptionToolTip;
		private System.Windows.Forms.CheckBox manualTrimOptionCheckBox;
		private System.Windows.Forms.CheckBox manualThrottleOptionCheckBox;
		private System.Windows.Forms.GroupBox soundOptionsGroupBox;
		private System.Windows.Forms.CheckBox playSpeedbrakeSoundCheckBox;
		private System.Windows.Forms.CheckBox playTrimSoundCheckBox;
		public System.Windows.Forms.TrackBar trimSoundVolumeTrackBar;
		public System.Windows.Forms.TrackBar speedbrakeSoundTrackBar;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.CheckBox trimOptionCheckBox;
		private System.Windows.Forms.CheckBox tqAsJoystickOptioncheckBox;
	}
}
