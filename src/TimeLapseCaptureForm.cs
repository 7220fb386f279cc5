/*
 * Shows a fixed dialog for time-lapse capture with a delay field and read-only counters for shots
 * done and time to the next shot. The form starts no capture itself. Its buttons raise
 * StartButtonPressed or CancelButtonPressed with the button as sender. The owner reacts, then
 * pushes progress back through the setters and relabels the buttons as the run changes state.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Mars.Common.Tools;

namespace Mars.inPhoto.WDM.Gui
{
    public class TimeLapseCaptureForm : Form
    {
        public event EventHandler StartButtonPressed;
        public event EventHandler CancelButtonPressed;

        public TimeLapseCaptureForm()
        {
            InitializeComponent();

            // The sender passed on is the button, not the form, so handlers that need the dialog
            // must keep their own reference.
            btnStart.Click += (sender, args) => StartButtonPressed.RaiseSafe(btnStart, EventArgs.Empty);
            btnCancel.Click += (sender, args) => CancelButtonPressed.RaiseSafe(btnCancel, EventArgs.Empty);

        }

        /// <summary>
        /// The field holds whole seconds from 1 to 1000; setting a value outside that range makes
        /// NumericUpDown throw ArgumentOutOfRangeException.
        /// </summary>
        public int Interval
        {
            get { return (int) udDelay.Value; }
            set { udDelay.Value = value; }
        }

        public void SetShotsDone(int value)
        {
            lblShotsDone.Text = value.ToString(CultureInfo.InvariantCulture);

        }

        /// <summary>
        /// Null shows "--", the same text the label starts with, to mean that no shot is scheduled.
        /// </summary>
        public void SetTimeToNextShot(int? value)
        {
            lblTimeToNextShot.Text = value == null ? "--" : value.Value.ToString(CultureInfo.InvariantCulture);
        }


        public void SetStartButtonText(string text)
        {
            btnStart.Text = text;
        }

        public void SetCancelButtonText(string text)
        {
            btnCancel.Text = text;
        }

        #region Dispose

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        private IContainer components;
        private NumericUpDown udDelay;
        private Label label1;
        private Button btnStart;
        private Button btnCancel;
        private GroupBox groupBox1;
        private Label label2;
        private Label lblTimeToNextShot;
        private Label lblShotsDone;
        private Label label3;

        /// <summary>
        /// AcceptButton is btnStart, so pressing Enter raises StartButtonPressed; no CancelButton
        /// is set, so Esc raises no event.
        /// </summary>
        private void InitializeComponent()
        {
            udDelay = new NumericUpDown();
            label1 = new Label();
            btnStart = new Button();
            btnCancel = new Button();
            groupBox1 = new GroupBox();
            label2 = new Label();
            lblTimeToNextShot = new Label();
            lblShotsDone = new Label();
            label3 = new Label();
            ((ISupportInitialize) (udDelay)).BeginInit();
            SuspendLayout();
            // 
            // udDelay
            // 
            udDelay.Location = new System.Drawing.Point(147, 11);
            udDelay.Maximum = new decimal(new[]
                                              {
                                                  1000,
                                                  0,
                                                  0,
                                                  0
                                              });
            udDelay.Minimum = new decimal(new[]
                                              {
                                                  1,
                                                  0,
                                                  0,
                                                  0
                                              });
            udDelay.Name = "udDelay";
            udDelay.Size = new System.Drawing.Size(50, 20);
            udDelay.TabIndex = 0;
            udDelay.Value = new decimal(new[]
                                            {
                                                1,
                                                0,
                                                0,
                                                0
                                            });
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(50, 13);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(91, 13);
            label1.TabIndex = 1;
            label1.Text = "Delay in seconds:";
            // 
            // btnStart
            // 
            btnStart.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Left)));
            btnStart.Location = new System.Drawing.Point(12, 170);
            btnStart.Name = "btnStart";
            btnStart.Size = new System.Drawing.Size(75, 23);
            btnStart.TabIndex = 2;
            btnStart.Text = "Start";
            btnStart.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
            btnCancel.Location = new System.Drawing.Point(165, 170);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            groupBox1.Anchor =
                ((AnchorStyles)
                 ((((AnchorStyles.Bottom | AnchorStyles.Left)
                    | AnchorStyles.Right))));
            groupBox1.Location = new System.Drawing.Point(13, 159);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(227, 2);
            groupBox1.TabIndex = 4;
            groupBox1.TabStop = false;
            // 
            // label2
            // 
            label2.Location = new System.Drawing.Point(74, 42);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(64, 20);
            label2.TabIndex = 5;
            label2.Text = "Shots done:";
            // 
            // lblTimeToNextShot
            // 
            lblTimeToNextShot.Location = new System.Drawing.Point(144, 62);
            lblTimeToNextShot.Name = "lblTimeToNextShot";
            lblTimeToNextShot.Size = new System.Drawing.Size(35, 20);
            lblTimeToNextShot.TabIndex = 8;
            lblTimeToNextShot.Text = "--";
            // 
            // lblShotsDone
            // 
            lblShotsDone.Location = new System.Drawing.Point(144, 42);
            lblShotsDone.Name = "lblShotsDone";
            lblShotsDone.Size = new System.Drawing.Size(35, 20);
            lblShotsDone.TabIndex = 7;
            lblShotsDone.Text = "--";
            // 
            // label3
            // 
            label3.Location = new System.Drawing.Point(47, 62);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(94, 20);
            label3.TabIndex = 9;
            label3.Text = "Time to next shot:";
            // 
            // TimeLapseCaptureForm
            // 
            AcceptButton = btnStart;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(252, 205);
            Controls.Add(label3);
            Controls.Add(lblTimeToNextShot);
            Controls.Add(lblShotsDone);
            Controls.Add(label2);
            Controls.Add(groupBox1);
            Controls.Add(btnCancel);
            Controls.Add(btnStart);
            Controls.Add(label1);
            Controls.Add(udDelay);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            Name = "TimeLapseCaptureForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Time Lapse Capture";
            ((ISupportInitialize) (udDelay)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
#endregion

    }
}
