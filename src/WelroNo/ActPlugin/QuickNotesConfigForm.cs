/*
 * Shows a dialog that, when loaded, fills an embedded configuration control from a store, and on
 * OK writes the control's configuration back to that store before closing. Cancel closes without
 * saving.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MideTro.QuickNotes;
using MideTro.Storage;

namespace WelroNo.ActPlugin
{
    public class QuickNotesConfigForm : Form
    {
        private System.ComponentModel.IContainer components;
        private ucQuickNotesConfig ucQuickNotesConfig;
        private Button cmdOk;
        private Button cmdCancel;
        private ConfigurationStore _configStore;

        // The dialog reads and saves through the store that MainClass loads its notes from.
        internal QuickNotesConfigForm(ConfigurationStore configStore)
        {
            _configStore = configStore;
            InitializeComponent();
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Close runs only after Save returns, so a failed save keeps the dialog open with
                // the user's edits intact and shows the error instead.
                _configStore.Save(ucQuickNotesConfig.GetConfiguration());
                Close();
            }
            catch (Exception exception)
            {
                MessageBox.Show(ResourceStrings.Strings.GetSaveError() + exception.Message, Name, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void QuickNotesConfigForm_Load(object sender, System.EventArgs e)
        {
            // A store that returns null yields a fresh ConfigurationItem, so the control is never
            // handed null.
            ucQuickNotesConfig.SetConfiguration(_configStore.Load() ?? new ConfigurationItem());
        }

        #region Windows Form Designer generated code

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

        /// <summary>
        /// Control names and captions come from resource strings, and the user control's tab index
        /// of 0 puts it before OK and Cancel in tab order.
        /// </summary>
        private void InitializeComponent()
        {
            cmdOk = new Button();
            cmdCancel = new Button();
            ucQuickNotesConfig = new ucQuickNotesConfig();
            SuspendLayout();
            cmdOk.Location = new Point(342, 342);
            cmdOk.Name = ResourceStrings.Strings.GetCmdOk();
            cmdOk.Size = new Size(75, 23);
            cmdOk.TabIndex = 1;
            cmdOk.Text = ResourceStrings.Strings.GetCmdOk();
            cmdOk.UseVisualStyleBackColor = true;
            cmdOk.Click += new EventHandler(cmdOk_Click);
            cmdCancel.Location = new Point(423, 342);
            cmdCancel.Name = ResourceStrings.Strings.GetCmdCancel();
            cmdCancel.Size = new Size(75, 23);
            cmdCancel.TabIndex = 2;
            cmdCancel.Text = ResourceStrings.Strings.GetCmdCancel();
            cmdCancel.UseVisualStyleBackColor = true;
            cmdCancel.Click += new EventHandler(cmdCancel_Click);
            ucQuickNotesConfig.Location = new Point(12, 12);
            ucQuickNotesConfig.Name = ResourceStrings.Strings.GetUcQuickNotesConfig();
            ucQuickNotesConfig.Size = new Size(486, 324);
            ucQuickNotesConfig.TabIndex = 0;
            AutoScaleDimensions = new SizeF(6, 13);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(510, 382);
            Controls.Add(cmdCancel);
            Controls.Add(cmdOk);
            Controls.Add(ucQuickNotesConfig);
            Name = ResourceStrings.Strings.GetConfigForm();
            StartPosition = FormStartPosition.CenterParent;
            Text = ResourceStrings.Strings.GetConfigForm();
            Load += new EventHandler(QuickNotesConfigForm_Load);
            ResumeLayout(false);
        }

        #endregion
    }
}
