/*
 * Shows a fixed dialog with the product name, its version and its activation state. OK, Enter and
 * Escape all close it.
 */
using System.Windows.Forms;
using Mars.Common;
using Mars.inPhoto.Core.Protection;

namespace Mars.inPhoto.Core.Controls
{
    /// <summary>
    /// The product name, its version and whether it runs in demo mode.
    /// </summary>
    public class AboutForm : Form
    {
        public AboutForm()
        {
            InitializeComponent();
            // Set after InitializeComponent, so it replaces the designer's plain "About".
            Text = "About " + AppInfo.ProductName;
            lblProduct.Text = AppInfo.ProductName;
            lblVersion.Text = "Version " + AppInfo.Version;
            // TxtRes.DemoMode while ProtectionStatus reports demo mode, otherwise the fixed word
            // "Activated".
            lblStatus.Text = ProtectionStatus.DemoMode ? TxtRes.DemoMode : "Activated";
        }

        #region Windows Form Designer generated code
        private Label lblProduct;
        private Label lblVersion;
        private Label lblStatus;
        private Button btnOK;

        private void InitializeComponent()
        {
            lblProduct = new Label();
            lblVersion = new Label();
            lblStatus = new Label();
            btnOK = new Button();
            SuspendLayout();
            // 
            // lblProduct
            // 
            lblProduct.AutoSize = true;
            lblProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            lblProduct.Location = new System.Drawing.Point(12, 12);
            lblProduct.Name = "lblProduct";
            lblProduct.Size = new System.Drawing.Size(70, 20);
            lblProduct.TabIndex = 0;
            // 
            // lblVersion
            // 
            lblVersion.AutoSize = true;
            lblVersion.Location = new System.Drawing.Point(13, 42);
            lblVersion.Name = "lblVersion";
            lblVersion.Size = new System.Drawing.Size(42, 13);
            lblVersion.TabIndex = 1;
            // 
            // lblStatus
            // 
            lblStatus.AutoSize = true;
            lblStatus.Location = new System.Drawing.Point(13, 62);
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new System.Drawing.Size(37, 13);
            lblStatus.TabIndex = 2;
            // 
            // btnOK
            // 
            btnOK.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new System.Drawing.Point(185, 90);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.TabIndex = 3;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            // 
            // AboutForm
            // 
            AcceptButton = btnOK;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnOK;
            ClientSize = new System.Drawing.Size(272, 125);
            Controls.Add(btnOK);
            Controls.Add(lblStatus);
            Controls.Add(lblVersion);
            Controls.Add(lblProduct);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AboutForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "About";
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
