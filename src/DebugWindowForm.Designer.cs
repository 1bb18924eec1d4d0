using System.Windows.Forms;

namespace JalsaTor
{
    partial class DebugWindowForm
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
            this.throttleLever1DebugLabel = new System.Windows.Forms.Label();
            this.throttleLever2DebugLabel = new System.Windows.Forms.Label();
            this.loopVerticalProgressBar = new global::JalsaTor.VerticalProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.motorRunVerticalProgressBar = new global::JalsaTor.VerticalProgressBar();
            this.label3 = new System.Windows.Forms.Label();
            this.motorStopVerticalProgressBar = new global::JalsaTor.VerticalProgressBar();
            this.label4 = new System.Windows.Forms.Label();
            this.uncommandedSpeedVerticalProgressBar = new global::JalsaTor.VerticalProgressBar();
            this.label5 = new System.Windows.Forms.Label();
            this.wrongDirectionVerticalProgressBar = new global::JalsaTor.VerticalProgressBar();
            this.uncommandedStopLabel = new System.Windows.Forms.Label();
            this.uncommandesSpeedLable = new System.Windows.Forms.Label();
            this.leverMovedByUserLabel = new System.Windows.Forms.Label();
            this.motorError1CounterLabel = new System.Windows.Forms.Label();
            this.motor1ErrorCounterVerticalProgressBar = new global::JalsaTor.VerticalProgressBar();
            this.motorError2CounterLabel = new System.Windows.Forms.Label();
            this.motor2ErrorCounterVerticalProgressBar = new global::JalsaTor.VerticalProgressBar();
            this.trimTestTrackBar = new System.Windows.Forms.TrackBar();
            this.stabTrimValueLabel = new System.Windows.Forms.Label();
            this.stabTrimFromSimLabel = new System.Windows.Forms.Label();
            this.stabTrimFromTqLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.trimTestTrackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // throttleLever1DebugLabel
            // 
            this.throttleLever1DebugLabel.AutoSize = true;
            this.throttleLever1DebugLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.throttleLever1DebugLabel.Location = new System.Drawing.Point(12, 48);
            this.throttleLever1DebugLabel.Name = "throttleLever1DebugLabel";
            this.throttleLever1DebugLabel.Size = new System.Drawing.Size(117, 20);
            this.throttleLever1DebugLabel.TabIndex = 0;
            this.throttleLever1DebugLabel.Text = "Throttle lever1: ";
            // 
            // throttleLever2DebugLabel
            // 
            this.throttleLever2DebugLabel.AutoSize = true;
            this.throttleLever2DebugLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.throttleLever2DebugLabel.Location = new System.Drawing.Point(12, 84);
            this.throttleLever2DebugLabel.Name = "throttleLever2DebugLabel";
            this.throttleLever2DebugLabel.Size = new System.Drawing.Size(117, 20);
            this.throttleLever2DebugLabel.TabIndex = 1;
            this.throttleLever2DebugLabel.Text = "Throttle lever2: ";
            // 
            // loopVerticalProgressBar
            // 
            this.loopVerticalProgressBar.Location = new System.Drawing.Point(124, 193);
            this.loopVerticalProgressBar.Maximum = 40;
            this.loopVerticalProgressBar.Name = "loopVerticalProgressBar";
            this.loopVerticalProgressBar.Size = new System.Drawing.Size(34, 258);
            this.loopVerticalProgressBar.Step = 1;
            this.loopVerticalProgressBar.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(121, 466);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Loops";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(189, 466);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Motor Run";
            // 
            // motorRunVerticalProgressBar
            // 
            this.motorRunVerticalProgressBar.Location = new System.Drawing.Point(192, 193);
            this.motorRunVerticalProgressBar.Maximum = 40;
            this.motorRunVerticalProgressBar.Name = "motorRunVerticalProgressBar";
            this.motorRunVerticalProgressBar.Size = new System.Drawing.Size(34, 258);
            this.motorRunVerticalProgressBar.Step = 1;
            this.motorRunVerticalProgressBar.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(253, 466);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Motor Stop";
            // 
            // motorStopVerticalProgressBar
            // 
            this.motorStopVerticalProgressBar.Location = new System.Drawing.Point(256, 193);
            this.motorStopVerticalProgressBar.Maximum = 40;
            this.motorStopVerticalProgressBar.Name = "motorStopVerticalProgressBar";
            this.motorStopVerticalProgressBar.Size = new System.Drawing.Size(34, 258);
            this.motorStopVerticalProgressBar.Step = 1;
            this.motorStopVerticalProgressBar.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(320, 466);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(113, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Uncommanded Speed";
            // 
            // uncommandedSpeedVerticalProgressBar
            // 
            this.uncommandedSpeedVerticalProgressBar.Location = new System.Drawing.Point(323, 193);
            this.uncommandedSpeedVerticalProgressBar.Maximum = 40;
            this.uncommandedSpeedVerticalProgressBar.Name = "uncommandedSpeedVerticalProgressBar";
            this.uncommandedSpeedVerticalProgressBar.Size = new System.Drawing.Size(34, 258);
            this.uncommandedSpeedVerticalProgressBar.Step = 1;
            this.uncommandedSpeedVerticalProgressBar.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(441, 466);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(84, 13);
            this.label5.TabIndex = 11;
            this.label5.Text = "Wrong Direction";
            // 
            // wrongDirectionVerticalProgressBar
            // 
            this.wrongDirectionVerticalProgressBar.Location = new System.Drawing.Point(444, 193);
            this.wrongDirectionVerticalProgressBar.Maximum = 40;
            this.wrongDirectionVerticalProgressBar.Name = "wrongDirectionVerticalProgressBar";
            this.wrongDirectionVerticalProgressBar.Size = new System.Drawing.Size(34, 258);
            this.wrongDirectionVerticalProgressBar.Step = 1;
            this.wrongDirectionVerticalProgressBar.TabIndex = 10;
            // 
            // uncommandedStopLabel
            // 
            this.uncommandedStopLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uncommandedStopLabel.Image = global::JalsaTor.Properties.Resources.led_red_off;
            this.uncommandedStopLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.uncommandedStopLabel.Location = new System.Drawing.Point(793, 193);
            this.uncommandedStopLabel.Name = "uncommandedStopLabel";
            this.uncommandedStopLabel.Size = new System.Drawing.Size(180, 21);
            this.uncommandedStopLabel.TabIndex = 62;
            this.uncommandedStopLabel.Text = "Uncommanded Stop";
            this.uncommandedStopLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // uncommandesSpeedLable
            // 
            this.uncommandesSpeedLable.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uncommandesSpeedLable.Image = global::JalsaTor.Properties.Resources.led_red_off;
            this.uncommandesSpeedLable.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.uncommandesSpeedLable.Location = new System.Drawing.Point(793, 232);
            this.uncommandesSpeedLable.Name = "uncommandesSpeedLable";
            this.uncommandesSpeedLable.Size = new System.Drawing.Size(180, 21);
            this.uncommandesSpeedLable.TabIndex = 63;
            this.uncommandesSpeedLable.Text = "Uncommanded Speed";
            this.uncommandesSpeedLable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // leverMovedByUserLabel
            // 
            this.leverMovedByUserLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.leverMovedByUserLabel.Image = global::JalsaTor.Properties.Resources.led_red_off;
            this.leverMovedByUserLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.leverMovedByUserLabel.Location = new System.Drawing.Point(793, 344);
            this.leverMovedByUserLabel.Name = "leverMovedByUserLabel";
            this.leverMovedByUserLabel.Size = new System.Drawing.Size(180, 21);
            this.leverMovedByUserLabel.TabIndex = 64;
            this.leverMovedByUserLabel.Text = "Lever moved by user";
            this.leverMovedByUserLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // motorError1CounterLabel
            // 
            this.motorError1CounterLabel.AutoSize = true;
            this.motorError1CounterLabel.Location = new System.Drawing.Point(558, 466);
            this.motorError1CounterLabel.Name = "motorError1CounterLabel";
            this.motorError1CounterLabel.Size = new System.Drawing.Size(67, 13);
            this.motorError1CounterLabel.TabIndex = 66;
            this.motorError1CounterLabel.Text = "Motor 1 error";
            // 
            // motor1ErrorCounterVerticalProgressBar
            // 
            this.motor1ErrorCounterVerticalProgressBar.Location = new System.Drawing.Point(561, 193);
            this.motor1ErrorCounterVerticalProgressBar.Maximum = 26;
            this.motor1ErrorCounterVerticalProgressBar.Name = "motor1ErrorCounterVerticalProgressBar";
            this.motor1ErrorCounterVerticalProgressBar.Size = new System.Drawing.Size(34, 258);
            this.motor1ErrorCounterVerticalProgressBar.Step = 1;
            this.motor1ErrorCounterVerticalProgressBar.TabIndex = 65;
            // 
            // motorError2CounterLabel
            // 
            this.motorError2CounterLabel.AutoSize = true;
            this.motorError2CounterLabel.Location = new System.Drawing.Point(641, 466);
            this.motorError2CounterLabel.Name = "motorError2CounterLabel";
            this.motorError2CounterLabel.Size = new System.Drawing.Size(67, 13);
            this.motorError2CounterLabel.TabIndex = 68;
            this.motorError2CounterLabel.Text = "Motor 2 error";
            // 
            // motor2ErrorCounterVerticalProgressBar
            // 
            this.motor2ErrorCounterVerticalProgressBar.Location = new System.Drawing.Point(644, 193);
            this.motor2ErrorCounterVerticalProgressBar.Maximum = 26;
            this.motor2ErrorCounterVerticalProgressBar.Name = "motor2ErrorCounterVerticalProgressBar";
            this.motor2ErrorCounterVerticalProgressBar.Size = new System.Drawing.Size(34, 258);
            this.motor2ErrorCounterVerticalProgressBar.Step = 1;
            this.motor2ErrorCounterVerticalProgressBar.TabIndex = 67;
            // 
            // trimTestTrackBar
            // 
            this.trimTestTrackBar.Location = new System.Drawing.Point(1082, 143);
            this.trimTestTrackBar.Maximum = 1500;
            this.trimTestTrackBar.Name = "trimTestTrackBar";
            this.trimTestTrackBar.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trimTestTrackBar.Size = new System.Drawing.Size(45, 394);
            this.trimTestTrackBar.TabIndex = 69;
            // 
            // stabTrimValueLabel
            // 
            this.stabTrimValueLabel.AutoSize = true;
            this.stabTrimValueLabel.Location = new System.Drawing.Point(1048, 127);
            this.stabTrimValueLabel.Name = "stabTrimValueLabel";
            this.stabTrimValueLabel.Size = new System.Drawing.Size(83, 13);
            this.stabTrimValueLabel.TabIndex = 70;
            this.stabTrimValueLabel.Text = "Stabtrim value =";
            // 
            // stabTrimFromSimLabel
            // 
            this.stabTrimFromSimLabel.AutoSize = true;
            this.stabTrimFromSimLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stabTrimFromSimLabel.Location = new System.Drawing.Point(746, 389);
            this.stabTrimFromSimLabel.Name = "stabTrimFromSimLabel";
            this.stabTrimFromSimLabel.Size = new System.Drawing.Size(143, 20);
            this.stabTrimFromSimLabel.TabIndex = 71;
            this.stabTrimFromSimLabel.Text = "Stabtrim from FS =";
            // 
            // stabTrimFromTqLabel
            // 
            this.stabTrimFromTqLabel.AutoSize = true;
            this.stabTrimFromTqLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stabTrimFromTqLabel.Location = new System.Drawing.Point(746, 409);
            this.stabTrimFromTqLabel.Name = "stabTrimFromTqLabel";
            this.stabTrimFromTqLabel.Size = new System.Drawing.Size(143, 20);
            this.stabTrimFromTqLabel.TabIndex = 72;
            this.stabTrimFromTqLabel.Text = "Stabtrim from TQ =";
            // 
            // DebugWindowForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1268, 549);
            this.Controls.Add(this.stabTrimFromTqLabel);
            this.Controls.Add(this.stabTrimFromSimLabel);
            this.Controls.Add(this.stabTrimValueLabel);
            this.Controls.Add(this.trimTestTrackBar);
            this.Controls.Add(this.motorError2CounterLabel);
            this.Controls.Add(this.motor2ErrorCounterVerticalProgressBar);
            this.Controls.Add(this.motorError1CounterLabel);
            this.Controls.Add(this.motor1ErrorCounterVerticalProgressBar);
            this.Controls.Add(this.leverMovedByUserLabel);
            this.Controls.Add(this.uncommandesSpeedLable);
            this.Controls.Add(this.uncommandedStopLabel);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.wrongDirectionVerticalProgressBar);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.uncommandedSpeedVerticalProgressBar);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.motorStopVerticalProgressBar);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.motorRunVerticalProgressBar);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.loopVerticalProgressBar);
            this.Controls.Add(this.throttleLever2DebugLabel);
            this.Controls.Add(this.throttleLever1DebugLabel);
            this.Name = "DebugWindowForm";
            this.Text = "Debug Window";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DebugWindowFormCloses);
            ((System.ComponentModel.ISupportInitialize)(this.trimTestTrackBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label throttleLever1DebugLabel;
        private Label throttleLever2DebugLabel;
        private VerticalProgressBar loopVerticalProgressBar;
        private Label label1;
        private Label label2;
        private VerticalProgressBar motorRunVerticalProgressBar;
        private Label label3;
        private VerticalProgressBar motorStopVerticalProgressBar;
        private Label label4;
        private VerticalProgressBar uncommandedSpeedVerticalProgressBar;
        private Label label5;
        private VerticalProgressBar wrongDirectionVerticalProgressBar;
        private Label uncommandedStopLabel;
        private Label uncommandesSpeedLable;
        private Label leverMovedByUserLabel;
        private Label motorError1CounterLabel;
        private VerticalProgressBar motor1ErrorCounterVerticalProgressBar;
        private Label motorError2CounterLabel;
        private VerticalProgressBar motor2ErrorCounterVerticalProgressBar;
        private TrackBar trimTestTrackBar;
        private Label stabTrimValueLabel;
        private Label stabTrimFromSimLabel;
        private Label stabTrimFromTqLabel;
    }
}
