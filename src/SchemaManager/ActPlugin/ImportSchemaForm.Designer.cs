namespace SchemaManager.ActPlugin
{
    partial class ImportSchemaForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportSchemaForm));
            this.formAssistant1 = new DevExpress.XtraBars.FormAssistant();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.wizardControl = new DevExpress.XtraWizard.WizardControl();
            this.welcomeWizardPage_start = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.wizardPage_selectTables = new DevExpress.XtraWizard.WizardPage();
            this.simpleButton_clear = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton_import = new DevExpress.XtraEditors.SimpleButton();
            this.label_tableSchemas = new DevExpress.XtraEditors.LabelControl();
            this.checkedListBoxControl_objects = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.completionWizardPage_finish = new DevExpress.XtraWizard.CompletionWizardPage();
            this.wizardPage_fileToImport = new DevExpress.XtraWizard.WizardPage();
            this.button_chooseFile = new DevExpress.XtraEditors.SimpleButton();
            this.textEdit_fileToImport = new DevExpress.XtraEditors.TextEdit();
            this.label_fileToImport = new DevExpress.XtraEditors.LabelControl();
            this.wizardPage_ready = new DevExpress.XtraWizard.WizardPage();
            this.label_output = new DevExpress.XtraEditors.LabelControl();
            this.wizardPage_finish = new DevExpress.XtraWizard.WizardPage();
            this.label_importProcessing = new DevExpress.XtraEditors.LabelControl();
            this.memoEdit_log = new DevExpress.XtraEditors.MemoEdit();
            this.label_workingFinished = new DevExpress.XtraEditors.LabelControl();
            this.progressBarControl_import = new DevExpress.XtraEditors.ProgressBarControl();
            this.wizardPage_options = new DevExpress.XtraWizard.WizardPage();
            this.checkEdit_OverwriteLayout = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit_OverwriteUser = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).BeginInit();
            this.wizardControl.SuspendLayout();
            this.wizardPage_selectTables.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkedListBoxControl_objects)).BeginInit();
            this.wizardPage_fileToImport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_fileToImport.Properties)).BeginInit();
            this.wizardPage_ready.SuspendLayout();
            this.wizardPage_finish.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit_log.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl_import.Properties)).BeginInit();
            this.wizardPage_options.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_OverwriteLayout.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_OverwriteUser.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "ribbonPage1";
            // 
            // ribbonControl
            // 
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem});
            this.ribbonControl.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl.MaxItemId = 1;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.MacOffice;
            this.ribbonControl.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.ShowCategoryInCaption = false;
            this.ribbonControl.ShowDisplayOptionsMenuButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            this.ribbonControl.ShowQatLocationSelector = false;
            this.ribbonControl.ShowToolbarCustomizeItem = false;
            this.ribbonControl.Size = new System.Drawing.Size(639, 27);
            this.ribbonControl.Toolbar.ShowCustomizeItem = false;
            // 
            // wizardControl
            // 
            this.wizardControl.Controls.Add(this.welcomeWizardPage_start);
            this.wizardControl.Controls.Add(this.wizardPage_selectTables);
            this.wizardControl.Controls.Add(this.completionWizardPage_finish);
            this.wizardControl.Controls.Add(this.wizardPage_fileToImport);
            this.wizardControl.Controls.Add(this.wizardPage_ready);
            this.wizardControl.Controls.Add(this.wizardPage_finish);
            this.wizardControl.Controls.Add(this.wizardPage_options);
            this.wizardControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardControl.Location = new System.Drawing.Point(0, 27);
            this.wizardControl.Name = "wizardControl";
            this.wizardControl.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.welcomeWizardPage_start,
            this.wizardPage_fileToImport,
            this.wizardPage_selectTables,
            this.wizardPage_options,
            this.wizardPage_ready,
            this.wizardPage_finish,
            this.completionWizardPage_finish});
            this.wizardControl.Size = new System.Drawing.Size(639, 482);
            this.wizardControl.SelectedPageChanged += new DevExpress.XtraWizard.WizardPageChangedEventHandler(this.wizardControl_SelectedPageChanged);
            this.wizardControl.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.wizardControl_SelectedPageChanging);
            // 
            // welcomeWizardPage_start
            // 
            this.welcomeWizardPage_start.Name = "welcomeWizardPage_start";
            this.welcomeWizardPage_start.Size = new System.Drawing.Size(422, 349);
            this.welcomeWizardPage_start.Visible = false;
            // 
            // wizardPage_selectTables
            // 
            this.wizardPage_selectTables.Controls.Add(this.simpleButton_clear);
            this.wizardPage_selectTables.Controls.Add(this.simpleButton_import);
            this.wizardPage_selectTables.Controls.Add(this.label_tableSchemas);
            this.wizardPage_selectTables.Controls.Add(this.checkedListBoxControl_objects);
            this.wizardPage_selectTables.DescriptionText = "";
            this.wizardPage_selectTables.Name = "wizardPage_selectTables";
            this.wizardPage_selectTables.Size = new System.Drawing.Size(607, 337);
            this.wizardPage_selectTables.Text = "Select Tables";
            // 
            // simpleButton_clear
            // 
            this.simpleButton_clear.Location = new System.Drawing.Point(497, 286);
            this.simpleButton_clear.Name = "simpleButton_clear";
            this.simpleButton_clear.Size = new System.Drawing.Size(107, 23);
            this.simpleButton_clear.TabIndex = 3;
            this.simpleButton_clear.Text = "Cl&ear";
            this.simpleButton_clear.Click += new System.EventHandler(this.simpleButtonClear_Click);
            // 
            // simpleButton_import
            // 
            this.simpleButton_import.Location = new System.Drawing.Point(384, 286);
            this.simpleButton_import.Name = "simpleButton_import";
            this.simpleButton_import.Size = new System.Drawing.Size(107, 23);
            this.simpleButton_import.TabIndex = 2;
            this.simpleButton_import.Text = "&Import";
            this.simpleButton_import.Click += new System.EventHandler(this.simpleButton_importTables_Click);
            // 
            // label_tableSchemas
            // 
            this.label_tableSchemas.Location = new System.Drawing.Point(3, 14);
            this.label_tableSchemas.Name = "label_tableSchemas";
            this.label_tableSchemas.Size = new System.Drawing.Size(81, 13);
            this.label_tableSchemas.TabIndex = 1;
            this.label_tableSchemas.Text = "Select the table schemas that you would like to import:";
            // 
            // checkedListBoxControl_objects
            // 
            this.checkedListBoxControl_objects.CheckOnClick = true;
            this.checkedListBoxControl_objects.Cursor = System.Windows.Forms.Cursors.Default;
            this.checkedListBoxControl_objects.Location = new System.Drawing.Point(3, 33);
            this.checkedListBoxControl_objects.Name = "checkedListBoxControl_objects";
            this.checkedListBoxControl_objects.Size = new System.Drawing.Size(604, 247);
            this.checkedListBoxControl_objects.TabIndex = 0;
            // 
            // completionWizardPage_finish
            // 
            this.completionWizardPage_finish.AllowBack = false;
            this.completionWizardPage_finish.AllowCancel = false;
            this.completionWizardPage_finish.FinishText = "Schema import was successfully completed.";
            this.completionWizardPage_finish.Name = "completionWizardPage_finish";
            this.completionWizardPage_finish.Size = new System.Drawing.Size(422, 349);
            this.completionWizardPage_finish.Text = "Import Complete";
            // 
            // wizardPage_fileToImport
            // 
            this.wizardPage_fileToImport.AllowBack = false;
            this.wizardPage_fileToImport.Controls.Add(this.button_chooseFile);
            this.wizardPage_fileToImport.Controls.Add(this.textEdit_fileToImport);
            this.wizardPage_fileToImport.Controls.Add(this.label_fileToImport);
            this.wizardPage_fileToImport.DescriptionText = "";
            this.wizardPage_fileToImport.Name = "wizardPage_fileToImport";
            this.wizardPage_fileToImport.Size = new System.Drawing.Size(607, 337);
            this.wizardPage_fileToImport.Text = "Select File";
            // 
            // button_chooseFile
            // 
            this.button_chooseFile.Location = new System.Drawing.Point(565, 34);
            this.button_chooseFile.Name = "button_chooseFile";
            this.button_chooseFile.Size = new System.Drawing.Size(39, 23);
            this.button_chooseFile.TabIndex = 2;
            this.button_chooseFile.Text = "...";
            this.button_chooseFile.Click += new System.EventHandler(this.button_chooseFile_Click);
            // 
            // textEdit_fileToImport
            // 
            this.textEdit_fileToImport.Location = new System.Drawing.Point(3, 36);
            this.textEdit_fileToImport.MenuManager = this.ribbonControl;
            this.textEdit_fileToImport.Name = "textEdit_fileToImport";
            this.textEdit_fileToImport.Properties.ReadOnly = true;
            this.textEdit_fileToImport.Size = new System.Drawing.Size(556, 20);
            this.textEdit_fileToImport.TabIndex = 1;
            // 
            // label_fileToImport
            // 
            this.label_fileToImport.Location = new System.Drawing.Point(3, 17);
            this.label_fileToImport.Name = "label_fileToImport";
            this.label_fileToImport.Size = new System.Drawing.Size(326, 13);
            this.label_fileToImport.TabIndex = 0;
            this.label_fileToImport.Text = "Select the file you would like to import, which was exported from another databa" +
    "se using the Export Schema tool:";
            // 
            // wizardPage_ready
            // 
            this.wizardPage_ready.Controls.Add(this.label_output);
            this.wizardPage_ready.DescriptionText = "";
            this.wizardPage_ready.Name = "wizardPage_ready";
            this.wizardPage_ready.Size = new System.Drawing.Size(607, 337);
            this.wizardPage_ready.Text = "Ready to Import";
            // 
            // label_output
            // 
            this.label_output.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.label_output.Location = new System.Drawing.Point(3, 12);
            this.label_output.Name = "label_output";
            this.label_output.Size = new System.Drawing.Size(601, 13);
            this.label_output.TabIndex = 0;
            this.label_output.Text = "Import Progress:";
            // 
            // wizardPage_finish
            // 
            this.wizardPage_finish.AllowBack = false;
            this.wizardPage_finish.AllowCancel = false;
            this.wizardPage_finish.AllowDrop = true;
            this.wizardPage_finish.AllowFinish = false;
            this.wizardPage_finish.AllowNext = false;
            this.wizardPage_finish.Controls.Add(this.label_importProcessing);
            this.wizardPage_finish.Controls.Add(this.memoEdit_log);
            this.wizardPage_finish.Controls.Add(this.label_workingFinished);
            this.wizardPage_finish.Controls.Add(this.progressBarControl_import);
            this.wizardPage_finish.DescriptionText = "";
            this.wizardPage_finish.Name = "wizardPage_finish";
            this.wizardPage_finish.Size = new System.Drawing.Size(607, 337);
            this.wizardPage_finish.Text = "Importing Schema";
            // 
            // label_importProcessing
            // 
            this.label_importProcessing.Location = new System.Drawing.Point(3, 67);
            this.label_importProcessing.Name = "label_importProcessing";
            this.label_importProcessing.Size = new System.Drawing.Size(52, 13);
            this.label_importProcessing.TabIndex = 3;
            this.label_importProcessing.Text = "Progress:";
            // 
            // memoEdit_log
            // 
            this.memoEdit_log.Location = new System.Drawing.Point(3, 86);
            this.memoEdit_log.MenuManager = this.ribbonControl;
            this.memoEdit_log.Name = "memoEdit_log";
            this.memoEdit_log.Properties.ReadOnly = true;
            this.memoEdit_log.Size = new System.Drawing.Size(599, 248);
            this.memoEdit_log.TabIndex = 2;
            // 
            // label_workingFinished
            // 
            this.label_workingFinished.Location = new System.Drawing.Point(3, 14);
            this.label_workingFinished.Name = "label_workingFinished";
            this.label_workingFinished.Size = new System.Drawing.Size(242, 13);
            this.label_workingFinished.TabIndex = 1;
            this.label_workingFinished.Text = "Click the Import button to import the tables below.";
            // 
            // progressBarControl_import
            // 
            this.progressBarControl_import.Location = new System.Drawing.Point(3, 33);
            this.progressBarControl_import.MenuManager = this.ribbonControl;
            this.progressBarControl_import.Name = "progressBarControl_import";
            this.progressBarControl_import.Size = new System.Drawing.Size(599, 18);
            this.progressBarControl_import.TabIndex = 0;
            // 
            // wizardPage_options
            // 
            this.wizardPage_options.Controls.Add(this.checkEdit_OverwriteLayout);
            this.wizardPage_options.Controls.Add(this.checkEdit_OverwriteUser);
            this.wizardPage_options.DescriptionText = "";
            this.wizardPage_options.Name = "wizardPage_options";
            this.wizardPage_options.Size = new System.Drawing.Size(607, 337);
            this.wizardPage_options.Text = "Import Options";
            // 
            // checkEdit_OverwriteLayout
            // 
            this.checkEdit_OverwriteLayout.EditValue = true;
            this.checkEdit_OverwriteLayout.Location = new System.Drawing.Point(10, 38);
            this.checkEdit_OverwriteLayout.MenuManager = this.ribbonControl;
            this.checkEdit_OverwriteLayout.Name = "checkEdit_OverwriteLayout";
            this.checkEdit_OverwriteLayout.Properties.Caption = "Import & overwrite Act! record layouts";
            this.checkEdit_OverwriteLayout.Size = new System.Drawing.Size(200, 19);
            this.checkEdit_OverwriteLayout.TabIndex = 3;
            // 
            // checkEdit_OverwriteUser
            // 
            this.checkEdit_OverwriteUser.AutoSizeInLayoutControl = true;
            this.checkEdit_OverwriteUser.EditValue = true;
            this.checkEdit_OverwriteUser.Location = new System.Drawing.Point(10, 13);
            this.checkEdit_OverwriteUser.MenuManager = this.ribbonControl;
            this.checkEdit_OverwriteUser.Name = "checkEdit_OverwriteUser";
            this.checkEdit_OverwriteUser.Properties.Caption = "Import & overwrite users";
            this.checkEdit_OverwriteUser.Size = new System.Drawing.Size(200, 19);
            this.checkEdit_OverwriteUser.TabIndex = 0;
            // 
            // ImportSchemaForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(639, 509);
            this.Controls.Add(this.wizardControl);
            this.Controls.Add(this.ribbonControl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ImportSchemaForm";
            this.Ribbon = this.ribbonControl;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Act! Schema Import";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.importSchemaForm_FormClosing);
            this.Load += new System.EventHandler(this.importSchemaForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).EndInit();
            this.wizardControl.ResumeLayout(false);
            this.wizardPage_selectTables.ResumeLayout(false);
            this.wizardPage_selectTables.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkedListBoxControl_objects)).EndInit();
            this.wizardPage_fileToImport.ResumeLayout(false);
            this.wizardPage_fileToImport.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_fileToImport.Properties)).EndInit();
            this.wizardPage_ready.ResumeLayout(false);
            this.wizardPage_finish.ResumeLayout(false);
            this.wizardPage_finish.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit_log.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl_import.Properties)).EndInit();
            this.wizardPage_options.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_OverwriteLayout.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_OverwriteUser.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraBars.FormAssistant formAssistant1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;
        private DevExpress.XtraWizard.WizardControl wizardControl;
        private DevExpress.XtraWizard.WelcomeWizardPage welcomeWizardPage_start;
        private DevExpress.XtraWizard.WizardPage wizardPage_selectTables;
        private DevExpress.XtraEditors.CheckedListBoxControl checkedListBoxControl_objects;
        private DevExpress.XtraEditors.LabelControl label_tableSchemas;
        private DevExpress.XtraWizard.WizardPage wizardPage_fileToImport;
        private DevExpress.XtraEditors.SimpleButton button_chooseFile;
        private DevExpress.XtraEditors.TextEdit textEdit_fileToImport;
        private DevExpress.XtraEditors.LabelControl label_fileToImport;
        private DevExpress.XtraWizard.WizardPage wizardPage_ready;
        private DevExpress.XtraEditors.LabelControl label_output;

        private DevExpress.XtraWizard.WizardPage wizardPage_finish;
        private DevExpress.XtraWizard.WizardPage wizardPage_options;
        private DevExpress.XtraEditors.CheckEdit checkEdit_OverwriteUser;
        private DevExpress.XtraEditors.CheckEdit checkEdit_OverwriteLayout;
        private DevExpress.XtraEditors.MemoEdit memoEdit_log;
        private DevExpress.XtraEditors.LabelControl label_importProcessing;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl_import;
        private DevExpress.XtraEditors.LabelControl label_workingFinished;
        private DevExpress.XtraEditors.SimpleButton simpleButton_clear;
        private DevExpress.XtraEditors.SimpleButton simpleButton_import;
        private DevExpress.XtraWizard.CompletionWizardPage completionWizardPage_finish;
    }
}
