namespace JalsaTor
{
	partial class ManualCalibrationCautionForm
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
			this.cautionLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// cautionLabel
			// 
			this.cautionLabel.Location = new System.Drawing.Point(12, 12);
			this.cautionLabel.Name = "cautionLabel";
			this.cautionLabel.Size = new System.Drawing.Size(360, 60);
			this.cautionLabel.TabIndex = 0;
			this.cautionLabel.Text = "Caution: the motor calibration starts now and the motorised levers will move.\r\nKeep your hands clear of the levers until the calibration is done.";
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(297, 80);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.OkButton_Clicked);
			// 
			// ManualCalibrationCautionForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(384, 115);
			this.ControlBox = false;
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cautionLabel);
			this.Name = "ManualCalibrationCautionForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Caution motor calibration";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label cautionLabel;
		private System.Windows.Forms.Button okButton;
	}
}
