/*
 * Shows CountdownInformant's countdown once Initialize hooks the control to that class's static
 * events. Each Tick writes the number into the label that fills the control and makes the control
 * visible, and Finished hides it again. Dispose unhooks both handlers.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Mars.inPhoto.Voice
{
    /// <summary>
    /// Shows the countdown number large and centred; visible only while a countdown runs.
    /// </summary>
    public class InformantCountdownControl : UserControl
    {
        public InformantCountdownControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Call once after construction, because each call adds both handlers again.
        /// </summary>
        public void Initialize()
        {
            Visible = false;
            CountdownInformant.Tick += CountdownTick;
            CountdownInformant.Finished += CountdownFinished;
        }

        private void CountdownTick(int seconds)
        {
            lblNumber.Text = seconds.ToString(CultureInfo.CurrentCulture);
            Visible = true;
        }

        private void CountdownFinished(object sender, EventArgs e)
        {
            Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Without this, the static events would keep this control reachable and keep
                // calling it after it is disposed.
                CountdownInformant.Tick -= CountdownTick;
                CountdownInformant.Finished -= CountdownFinished;
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private Label lblNumber;

        private void InitializeComponent()
        {
            lblNumber = new Label();
            SuspendLayout();
            // 
            // lblNumber
            // 
            lblNumber.Dock = DockStyle.Fill;
            lblNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 48F, System.Drawing.FontStyle.Bold);
            lblNumber.Location = new System.Drawing.Point(0, 0);
            lblNumber.Name = "lblNumber";
            lblNumber.Size = new System.Drawing.Size(120, 120);
            lblNumber.TabIndex = 0;
            lblNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // InformantCountdownControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(lblNumber);
            Name = "InformantCountdownControl";
            Size = new System.Drawing.Size(120, 120);
            ResumeLayout(false);
        }
        #endregion
    }
}
