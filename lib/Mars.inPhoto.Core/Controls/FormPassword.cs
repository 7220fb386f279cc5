/*
 * Shows a password dialog. SetPasswordMode switches it between one box and two, and Password gives
 * the caller the first box. OK runs the checks in OkClick, which set DialogResult only on success,
 * so a refusal leaves the dialog open. Cancel and Escape close it without any check.
 */
using System;
using System.Windows.Forms;

namespace Mars.inPhoto.Core.Controls
{
    /// <summary>
    /// Asks for a password: once to enter it, or twice (password and confirmation) to set a new
    /// one. OK closes the dialog only when the input is acceptable.
    /// </summary>
    public class FormPassword : Form
    {
        /// <summary>
        /// Set only by SetPasswordMode. It decides whether OK compares the two boxes.
        /// </summary>
        private bool isNew;

        public FormPassword()
        {
            InitializeComponent();
            // Empty passwords pass by default; callers must set this to false to have OK refuse
            // them.
            AllowEmptyPassword = true;
        }

        public bool AllowEmptyPassword { get; set; }

        public string Password
        {
            // Read after the dialog closes. In new mode it equals the confirmation, because OK
            // refuses any mismatch.
            get { return txtPassword.Text; }
        }

        /// <summary>
        /// New mode asks twice and starts with both boxes holding <paramref name="current"/>;
        /// enter mode asks once and shows nothing.
        /// </summary>
        public void SetPasswordMode(bool isNew, string current)
        {
            this.isNew = isNew;
            Text = isNew ? "New Password" : "Enter Password";
            txtPassword.Text = isNew ? current : String.Empty;
            txtConfirm.Text = isNew ? current : String.Empty;
            lblConfirm.Visible = isNew;
            txtConfirm.Visible = isNew;
            // 26 pixels shorter in enter mode, which removes the confirm row. The OK and Cancel
            // buttons are anchored to the bottom, so they move up from 70 to 44.
            ClientSize = new System.Drawing.Size(ClientSize.Width, isNew ? 105 : 79);
        }

        private void OkClick(object sender, EventArgs e)
        {
            // The mismatch is checked before emptiness, so two different entries report a mismatch
            // even when one box is empty.
            if (isNew && txtPassword.Text != txtConfirm.Text)
            {
                ShowRefusal("The passwords do not match.");
                return;
            }

            if (!AllowEmptyPassword && txtPassword.Text.Length == 0)
            {
                ShowRefusal("The password must not be empty.");
                return;
            }

            DialogResult = DialogResult.OK;
        }

        private void ShowRefusal(string text)
        {
            // Owned by this dialog and titled with its current caption.
            MessageBox.Show(this, text, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        #region Windows Form Designer generated code
        private Label lblPassword;
        private TextBox txtPassword;
        private Label lblConfirm;
        private TextBox txtConfirm;
        private Button btnOK;
        private Button btnCancel;

        private void InitializeComponent()
        {
            lblPassword = new Label();
            txtPassword = new TextBox();
            lblConfirm = new Label();
            txtConfirm = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            // 
            // lblPassword
            // 
            lblPassword.AutoSize = true;
            lblPassword.Location = new System.Drawing.Point(12, 15);
            lblPassword.Name = "lblPassword";
            lblPassword.Size = new System.Drawing.Size(56, 13);
            lblPassword.TabIndex = 0;
            lblPassword.Text = "Password:";
            // 
            // txtPassword
            // 
            txtPassword.Location = new System.Drawing.Point(100, 12);
            txtPassword.Name = "txtPassword";
            txtPassword.PasswordChar = '*';
            txtPassword.Size = new System.Drawing.Size(180, 20);
            txtPassword.TabIndex = 1;
            // 
            // lblConfirm
            // 
            lblConfirm.AutoSize = true;
            lblConfirm.Location = new System.Drawing.Point(12, 41);
            lblConfirm.Name = "lblConfirm";
            lblConfirm.Size = new System.Drawing.Size(45, 13);
            lblConfirm.TabIndex = 2;
            lblConfirm.Text = "Confirm:";
            // 
            // txtConfirm
            // 
            txtConfirm.Location = new System.Drawing.Point(100, 38);
            txtConfirm.Name = "txtConfirm";
            txtConfirm.PasswordChar = '*';
            txtConfirm.Size = new System.Drawing.Size(180, 20);
            txtConfirm.TabIndex = 3;
            // 
            // btnOK
            // 
            btnOK.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
            btnOK.Location = new System.Drawing.Point(124, 70);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.TabIndex = 4;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += OkClick;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(205, 70);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 5;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormPassword
            // 
            AcceptButton = btnOK;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(292, 105);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            Controls.Add(txtConfirm);
            Controls.Add(lblConfirm);
            Controls.Add(txtPassword);
            Controls.Add(lblPassword);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormPassword";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Password";
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
