/*
 * Lists the cameras a CameraController reports and lets the user pick one of them. OK is enabled
 * only while a list item is selected. The chosen item is read back through SelectedCameraInfo
 * after the dialog closes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Mars.Common.Interfaces;

namespace Mars.inPhoto.WDM
{
    /// <summary>
    /// Lets the user pick one of the plugged-in cameras.
    /// </summary>
    public class CameraSelectForm : Form
    {
        public CameraSelectForm()
        {
            InitializeComponent();
            lstCameras.SelectedIndexChanged += (sender, args) => btnOK.Enabled = lstCameras.SelectedIndex >= 0;
        }

        /// <summary>
        /// Null while nothing is selected.
        /// </summary>
        public ICameraInfo SelectedCameraInfo
        {
            get { return lstCameras.SelectedItem as ICameraInfo; }
        }

        /// <summary>
        /// Lists the controller's cameras and selects the one named selectedName, if listed.
        /// </summary>
        public void SetController(CameraController controller, string selectedName)
        {
            lstCameras.Items.Clear();
            foreach (ICameraInfo info in controller.CameraList)
                lstCameras.Items.Add(info);
            // FirstOrDefault gives null when no listed name matches, so nothing is selected. When
            // two cameras share a name, the first one is selected.
            lstCameras.SelectedItem = lstCameras.Items.Cast<ICameraInfo>().FirstOrDefault(info => info.DisplayName == selectedName);
            // SelectedIndexChanged does not fire when the index stays at -1, so an OK button left
            // enabled by an earlier call is reset here.
            btnOK.Enabled = lstCameras.SelectedIndex >= 0;
        }

        #region Windows Form Designer generated code
        private ListBox lstCameras;
        private Button btnOK;
        private Button btnCancel;

        private void InitializeComponent()
        {
            lstCameras = new ListBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            // 
            // lstCameras
            // 
            lstCameras.Anchor = ((AnchorStyles) ((((AnchorStyles.Top | AnchorStyles.Bottom)
                                                   | AnchorStyles.Left)
                                                  | AnchorStyles.Right)));
            lstCameras.DisplayMember = "DisplayName";
            lstCameras.IntegralHeight = false;
            lstCameras.Location = new System.Drawing.Point(12, 12);
            lstCameras.Name = "lstCameras";
            lstCameras.Size = new System.Drawing.Size(228, 147);
            lstCameras.TabIndex = 0;
            // 
            // btnOK
            // 
            btnOK.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Enabled = false;
            btnOK.Location = new System.Drawing.Point(84, 170);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.TabIndex = 1;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(165, 170);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // CameraSelectForm
            // 
            AcceptButton = btnOK;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(252, 205);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            Controls.Add(lstCameras);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CameraSelectForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Select Camera";
            ResumeLayout(false);
        }
        #endregion
    }
}
