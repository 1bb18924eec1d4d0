namespace JalsaTor
{
	partial class OffsetInputForm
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
			this.offsetLabel = new System.Windows.Forms.Label();
			this.offsetTextBox = new System.Windows.Forms.TextBox();
			this.trimUpValueLabel = new System.Windows.Forms.Label();
			this.trimUpValueTextBox = new System.Windows.Forms.TextBox();
			this.trimDownValueLabel = new System.Windows.Forms.Label();
			this.trimDownValueTextBox = new System.Windows.Forms.TextBox();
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
			this.descriptionLabel.Text = "Offset";
			// 
			// offsetLabel
			// 
			this.offsetLabel.AutoSize = true;
			this.offsetLabel.Location = new System.Drawing.Point(12, 51);
			this.offsetLabel.Name = "offsetLabel";
			this.offsetLabel.Size = new System.Drawing.Size(80, 13);
			this.offsetLabel.TabIndex = 1;
			this.offsetLabel.Text = "Offset (hex):";
			// 
			// offsetTextBox
			// 
			this.offsetTextBox.Location = new System.Drawing.Point(160, 48);
			this.offsetTextBox.Name = "offsetTextBox";
			this.offsetTextBox.Size = new System.Drawing.Size(100, 20);
			this.offsetTextBox.TabIndex = 2;
			// 
			// trimUpValueLabel
			// 
			this.trimUpValueLabel.AutoSize = true;
			this.trimUpValueLabel.Location = new System.Drawing.Point(12, 77);
			this.trimUpValueLabel.Name = "trimUpValueLabel";
			this.trimUpValueLabel.Size = new System.Drawing.Size(140, 13);
			this.trimUpValueLabel.TabIndex = 3;
			this.trimUpValueLabel.Text = "Trim up value (0..255):";
			// 
			// trimUpValueTextBox
			// 
			this.trimUpValueTextBox.Location = new System.Drawing.Point(160, 74);
			this.trimUpValueTextBox.Name = "trimUpValueTextBox";
			this.trimUpValueTextBox.Size = new System.Drawing.Size(100, 20);
			this.trimUpValueTextBox.TabIndex = 4;
			// 
			// trimDownValueLabel
			// 
			this.trimDownValueLabel.AutoSize = true;
			this.trimDownValueLabel.Location = new System.Drawing.Point(12, 103);
			this.trimDownValueLabel.Name = "trimDownValueLabel";
			this.trimDownValueLabel.Size = new System.Drawing.Size(140, 13);
			this.trimDownValueLabel.TabIndex = 5;
			this.trimDownValueLabel.Text = "Trim down value (0..255):";
			// 
			// trimDownValueTextBox
			// 
			this.trimDownValueTextBox.Location = new System.Drawing.Point(160, 100);
			this.trimDownValueTextBox.Name = "trimDownValueTextBox";
			this.trimDownValueTextBox.Size = new System.Drawing.Size(100, 20);
			this.trimDownValueTextBox.TabIndex = 6;
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(156, 135);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 7;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.OkButton_Clicked);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(237, 135);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 8;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.CancelButton_Clicked);
			// 
			// OffsetInputForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(324, 170);
			this.ControlBox = false;
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.trimDownValueTextBox);
			this.Controls.Add(this.trimDownValueLabel);
			this.Controls.Add(this.trimUpValueTextBox);
			this.Controls.Add(this.trimUpValueLabel);
			this.Controls.Add(this.offsetTextBox);
			this.Controls.Add(this.offsetLabel);
			this.Controls.Add(this.descriptionLabel);
			this.Name = "OffsetInputForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Offset Input";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label descriptionLabel;
		private System.Windows.Forms.Label offsetLabel;
		private System.Windows.Forms.TextBox offsetTextBox;
		private System.Windows.Forms.Label trimUpValueLabel;
		private System.Windows.Forms.TextBox trimUpValueTextBox;
		private System.Windows.Forms.Label trimDownValueLabel;
		private System.Windows.Forms.TextBox trimDownValueTextBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
	}
}
