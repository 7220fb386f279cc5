/*
 * Shows the library settings in a property grid, either all of them or only one category, and
 * decides when the window closes whether the edits are kept. The grid edits Settings.Default
 * directly, so changes take effect in memory while the window is open, and OnFormClosed then
 * either saves or reloads them.
 */
using System.Windows.Forms;

namespace Mars.inPhoto.Core.Options
{
    /// <summary>
    /// A property grid over the library settings. OK saves them; Cancel (or closing the window)
    /// reloads the stored values.
    /// </summary>
    public class OptionsForm : Form
    {
        public OptionsForm(OptionPage page)
        {
            InitializeComponent();
            // The grid works on the shared Default instance, not on a copy of it.
            propertyGrid.SelectedObject = GetSettingsView(page);
        }

        /// <summary>
        /// The object the grid shows for a page: the settings themselves, or only their
        /// Processing category.
        /// </summary>
        internal static object GetSettingsView(OptionPage page)
        {
            if (page == OptionPage.Processing)
                return new SettingsCategoryView(Properties.Settings.Default, "Processing");

            return Properties.Settings.Default;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
                Properties.Settings.Default.Save();
            else
                Properties.Settings.Default.Reload();

            // The base call comes last, so FormClosed handlers see the values after they have been
            // saved or reloaded.
            base.OnFormClosed(e);
        }

        #region Windows Form Designer generated code
        private PropertyGrid propertyGrid;
        private Button btnOK;
        private Button btnCancel;

        private void InitializeComponent()
        {
            propertyGrid = new PropertyGrid();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            // 
            // propertyGrid
            // 
            propertyGrid.Anchor = ((AnchorStyles) ((((AnchorStyles.Top | AnchorStyles.Bottom)
                                                     | AnchorStyles.Left)
                                                    | AnchorStyles.Right)));
            propertyGrid.Location = new System.Drawing.Point(12, 12);
            propertyGrid.Name = "propertyGrid";
            propertyGrid.Size = new System.Drawing.Size(360, 368);
            propertyGrid.TabIndex = 0;
            propertyGrid.ToolbarVisible = false;
            // 
            // btnOK
            // 
            btnOK.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new System.Drawing.Point(216, 390);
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
            btnCancel.Location = new System.Drawing.Point(297, 390);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // OptionsForm
            // 
            AcceptButton = btnOK;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(384, 425);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            Controls.Add(propertyGrid);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "OptionsForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Options";
            ResumeLayout(false);
        }
        #endregion
    }
}
