using System;
using System.Drawing;
using System.Windows.Forms;
using WelroNo.ActPlugin.Resources;
using MideTro.QuickNotes;
using MideTro.Storage;

namespace WelroNo.ActPlugin
{
    public class QuickNotesConfigFOrm : Form
    {
        private System.ComponentModel.IContainer components;
        private ucQuickNotesConfig ucQuickNotesConfig;
        private Button cmdOk;
        private Button cmdCancel;

        public QuickNotesConfigFOrm()
        {
            InitializeComponent();
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            try
            {
                new ConfigurationStore(CsvPath()).Save(ucQuickNotesConfig.GetConfiguration());
                Close();
            }
            catch (Exception exception)
            {
                MessageBox.Show(Localization.SaveError + exception.Message, Name, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        private string CsvPath()
        {
            var path = Act.UI.ActApplication.Instance
                .ActFramework.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.Forms, true);
            if (!path.Substring(path.Length - 1, 1).Equals("Forms"))
            {
                path = path + "QuickNotes";
            }
            return path;
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void QuickNotesConfigFOrm_Load(object sender, System.EventArgs e)
        {
            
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

        private void InitializeComponent()
        {
            cmdOk = new Button();
            cmdCancel = new Button();
            ucQuickNotesConfig = new ucQuickNotesConfig();
            SuspendLayout();
            cmdOk.Location = new Point(342, 342);
            cmdOk.Name = Localization.CmdOk;
            cmdOk.Size = new Size(75, 23);
            cmdOk.TabIndex = 1;
            cmdOk.Text = Localization.CmdOk;
            cmdOk.UseVisualStyleBackColor = true;
            cmdOk.Click += new EventHandler(cmdOk_Click);
            cmdCancel.Location = new Point(423, 342);
            cmdCancel.Name = Localization.CmdCancel;
            cmdCancel.Size = new Size(75, 23);
            cmdCancel.TabIndex = 2;
            cmdCancel.Text = Localization.CmdCancel;
            cmdCancel.UseVisualStyleBackColor = true;
            cmdCancel.Click += new EventHandler(cmdCancel_Click);
            ucQuickNotesConfig.Location = new Point(12, 12);
            ucQuickNotesConfig.Name = Localization.UcQuickNotesConfig;
            ucQuickNotesConfig.Size = new Size(486, 324);
            ucQuickNotesConfig.TabIndex = 0;
            AutoScaleDimensions = new SizeF(6, 13);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(510, 382);
            var controls = Controls;
            controls.Add(cmdCancel);
            controls.Add(cmdOk);
            controls.Add(ucQuickNotesConfig);
            Name = Localization.ConfigForm;
            StartPosition = FormStartPosition.CenterParent;
            Text = Localization.ConfigForm;
            Load += new EventHandler(QuickNotesConfigFOrm_Load);
            ResumeLayout(false);
        }

        #endregion
    }
}
