/*
 * Runs a wizard that imports a schema file, holding users, picklists, table field definitions and
 * layouts, into the current Act database. The user picks a JSON schema file, or for an external
 * request one is taken from the temp folder. They then tick the tables and options, and arriving
 * on the progress page starts a BackgroundWorker. The worker adds missing users, then missing
 * picklists, then custom fields for the ticked tables, and then can write layout files, posting
 * each step to the log memo and progress bar. Act framework calls that change the database run on
 * the UI thread through Invoke, and a finally block unlocks the database and restores schema
 * notification on success or failure.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Tables4Act.Export;
using Act.Framework;
using Act.Framework.Database;
using Tables4Act.Utilities;
using Tables4Act.Shared;
using Act.UI;

namespace SchemaManager.ActPlugin
{
    public partial class ImportSchemaForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Deserialized content of the chosen schema file. It is replaced each time the wizard
        /// moves forward onto the table selection page, and the worker later reads its users,
        /// picklists, table schemas and layouts.
        /// </summary>
        private DatabaseSchemaObject databaseSchema = null;
        /// <summary>
        /// Worker for the current import, created anew by importTables. FormClosing checks it so
        /// the form cannot close while an import is running.
        /// </summary>
        private BackgroundWorker bwRunner = null;
        /// <summary>
        /// Shared logger instance, used both for prompted errors on the UI thread and for plain log
        /// lines written from the worker thread.
        /// </summary>
        private Logger logger = null;

        /// <summary>
        /// Must be set before the form loads. When true, Load looks for the exported file in the
        /// temp folder itself and skips the file selection page.
        /// </summary>
        public bool IsExternalRequest { get; internal set; }

        /// <summary>
        /// Takes the logger before InitializeComponent, so the designer-wired handlers can rely on
        /// it from the first event.
        /// </summary>
        public ImportSchemaForm()
        {
            logger = Logger.GetInstance;
            InitializeComponent();
        }

        /// <summary>
        /// Hooks FinishClick, and for an external request builds the source path from the temp
        /// folder, the current database and a fixed file-name suffix. If that file is missing, the
        /// user is told and the form closes before any page is used. Otherwise the path is filled
        /// in and the wizard jumps to page index 2, which is the table selection page in the
        /// designer's page order (start 0, file 1, tables 2).
        /// </summary>
        private void importSchemaForm_Load(object sender, EventArgs e)
        {
            wizardControl.FinishClick += new CancelEventHandler(wizardControl_FinishClick);

            if (this.IsExternalRequest)
            {
                string sourceFile = Path.Combine(Path.GetTempPath(), ActHelper.GetActFwk().CurrentDatabase + Constants.TABLE_SCHEMA_EXPORT_FILENAME);

                if (!File.Exists(sourceFile))
                {
                    logger.LogAndPromptError("Couldn't find exported settings file to import");
                    this.Close();
                    return;
                }

                this.textEdit_fileToImport.Text = sourceFile;
                wizardControl.SelectedPageIndex = 2;
            }
        }

        /// <summary>
        /// The Finish button on the completion page closes the form; no other result is returned to
        /// the caller.
        /// </summary>
        private void wizardControl_FinishClick(object sender, CancelEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Refuses to close while the worker is busy, so the import cannot be cut off part way with
        /// the database still locked and schema notification still suspended. Once the worker has
        /// finished, or was never started, closing goes ahead.
        /// </summary>
        private void importSchemaForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.bwRunner != null && this.bwRunner.IsBusy)
            {
                e.Cancel = true;
            }
        }

        #region Import

        /// <summary>
        /// Guards the step forward from the table selection page: at least one table must be
        /// ticked, otherwise the move is cancelled and the user is warned. Moving backward is never
        /// blocked.
        /// </summary>
        private void wizardControl_SelectedPageChanging(object sender, DevExpress.XtraWizard.WizardPageChangingEventArgs e)
        {
            if (e.PrevPage == wizardPage_selectTables && e.Direction == DevExpress.XtraWizard.Direction.Forward)
            {
                int checkedboxCount = this.checkedListBoxControl_objects.CheckedIndices.Count;
                if (checkedboxCount < 1)
                {
                    MessageBox.Show("Please Check At least One Item.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    e.Cancel = true;
                    return;
                }
            }
        }

        private void wizardControl_SelectedPageChanged(object sender, DevExpress.XtraWizard.WizardPageChangedEventArgs e)
        {
            // Moving forward onto the table page reads the chosen file and lists its tables;
            // the progress page starts the import.
            if (e.Page == wizardPage_selectTables && e.Direction == DevExpress.XtraWizard.Direction.Forward)
            {
                // The list is cleared first so that revisiting the page after choosing another
                // file does not leave tables from the earlier file.
                this.checkedListBoxControl_objects.Items.Clear();
                try
                {
                    // Reads the whole file as text and parses it as JSON. A missing path, an
                    // unreadable file or malformed JSON lands in the catch below.
                    this.databaseSchema = Newtonsoft.Json.JsonConvert.DeserializeObject<DatabaseSchemaObject>(File.ReadAllText(this.textEdit_fileToImport.Text));
                }
                catch (Exception ex)
                {
                    // On failure the list stays empty. The check in SelectedPageChanging then
                    // stops the user from moving on, since nothing can be ticked.
                    logger.LogAndPromptError("Couldn't read the schema file to import: " + ex.Message);
                    return;
                }

                // Each table name is added in file order. These strings come back later from
                // CheckedItems in the worker and are matched back to their schemas by name.
                foreach (TableSchemaForExport tableSchema in this.databaseSchema.TableSchemas)
                {
                    this.checkedListBoxControl_objects.Items.Add(tableSchema.TableName);
                }
            }
            else if (e.Page == wizardPage_finish)
            {
                // Arriving on the progress page by any route, Next or the Import button, starts
                // the background import.
                importTables();
            }
        }

        /// <summary>
        /// Jumps straight to the progress page, which starts the import through
        /// SelectedPageChanged. This passes over the options and ready pages, so the two option
        /// check boxes keep their current values, checked by default in the designer.
        /// </summary>
        private void simpleButton_importTables_Click(object sender, EventArgs e)
        {
            wizardControl.SelectedPageIndex = wizardControl.Pages.IndexOf(wizardPage_finish);
        }

        /// <summary>
        /// Unticks every item by index. The items themselves stay in the list.
        /// </summary>
        private void simpleButtonClear_Click(object sender, EventArgs e)
        {
            for (int index = 0; index < this.checkedListBoxControl_objects.Items.Count; index++)
            {
                this.checkedListBoxControl_objects.SetItemChecked(index, false);
            }
        }

        /// <summary>
        /// Back and Cancel are switched off while the worker runs; the worker's error handler turns
        /// them back on. The bar maximum equals the number of ticked tables, because the worker
        /// raises progress by one per table. For example, with 3 tables ticked the maximum is 3 and
        /// the bar is full once the third table starts.
        /// </summary>
        private void importTables()
        {
            this.wizardPage_finish.AllowCancel = false;
            this.wizardPage_finish.AllowBack = false;
            this.progressBarControl_import.Properties.Maximum = this.checkedListBoxControl_objects.CheckedItems.Count;

            this.bwRunner = new BackgroundWorker();

            // Handlers are attached before RunWorkerAsync, and WorkerReportsProgress must be true,
            // or ReportProgress in DoWork throws InvalidOperationException. No RunWorkerCompleted
            // handler is attached: DoWork moves the wizard on or re-enables the buttons itself.
            this.bwRunner.ProgressChanged += new ProgressChangedEventHandler(bwRunner_ProgressChanged);
            this.bwRunner.DoWork += new DoWorkEventHandler(bwRunner_DoWork);
            this.bwRunner.WorkerReportsProgress = true;
            this.bwRunner.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the UI thread, so the controls can be updated directly. The percentage argument
        /// is really the count of tables started and is used as the bar value against the maximum
        /// set in importTables. Reports with no state, as in ReportProgress(progress), only move
        /// the bar and add no log line.
        /// </summary>
        private void bwRunner_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.progressBarControl_import.EditValue = e.ProgressPercentage;

            if (e.UserState != null)
            {
                appendLogMessage((string)e.UserState);
            }
        }
        
        /// <summary>
        /// Each entry is a tab, the local time, a tab, the message and a newline. The caret is then
        /// moved to the end and scrolled into view so the newest line stays visible. The whole text
        /// is rebuilt on every call.
        /// </summary>
        private void appendLogMessage(string msg)
        {
            this.memoEdit_log.Text = this.memoEdit_log.Text + "\t" + DateTime.Now.ToString() + "\t" + msg + Environment.NewLine;
            this.memoEdit_log.SelectionStart = this.memoEdit_log.Text.Length;
            this.memoEdit_log.ScrollToCaret();
        }

        /// <summary>
        /// Runs on a worker thread. Order matters: lock the database and suspend schema
        /// notification, add users if chosen, add picklists, add fields per ticked table, resume
        /// notification and refresh the schema, write layouts if chosen, then move to the
        /// completion page. Any exception not swallowed below skips the remaining steps and goes to
        /// the catch.
        /// </summary>
        private void bwRunner_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                int progress = 0;
                // progress stays 0 through the user and picklist steps, so the bar only starts
                // moving once the first table is reached.
                this.bwRunner.ReportProgress(progress, "Locking the database for user maintenance...");
                // The lock and the suspension are made on the UI thread through Invoke. Invoke
                // blocks the worker until the call returns, so the later steps run only once the
                // database is locked.
                this.Invoke(new MethodInvoker(delegate() { ActHelper.GetActFwk().Database.LockDatabase(DatabaseLockReason.UserMaintenance); }));
                
                this.bwRunner.ReportProgress(progress, "Suspending layout notification...");
                this.Invoke(new MethodInvoker(delegate() { ActHelper.GetActFwk().Fields.SuspendSchemaChangeNotification(); }));

                // Only new users are added. A logon that already exists, compared
                // case-insensitively by lower-casing both sides, is left as it is.
                if (this.checkEdit_OverwriteUser.Checked)
                {
                    // An empty message adds a blank-text log line as a separator before the user
                    // entries.
                    this.bwRunner.ReportProgress(progress, "");
                    foreach (DatabaseUser du in this.databaseSchema.Users)
                    {
                        this.bwRunner.ReportProgress(progress, "Starting to ADD NEW User: " + du.UserLogOn);
                        // If the user already exist, skip
                        var currentUser = ActHelper.GetActFwk().Users.Users.Where(x => x.UserLogOn.ToLower() == du.UserLogOn.ToLower()).FirstOrDefault();
                        if (currentUser != null)
                        {

                            this.bwRunner.ReportProgress(progress, "Starting to ADD NEW User: Not overwriting existing user logon");
                            continue;
                        }
                        else
                        {
                            this.bwRunner.ReportProgress(progress, "Starting to ADD NEW User: User logon not found in database");
                            
                            // The role is looked up by the stored role id, and a new contact
                            // carrying the display name is saved before the user is created,
                            // because CreateUser takes that contact as the user's record.
                            Act.Framework.Roles.Role role = ActHelper.GetActFwk().Roles.GetRole(du.RoleID);

                            Act.Framework.Contacts.Contact userContact = ActHelper.GetActFwk().Contacts.CreateContact();
                            userContact.FullName = du.DisplayName;
                            userContact.Update();

                            // The stored status string is parsed by enum member name; a value that
                            // is not a member name throws and aborts the whole import through the
                            // catch below. The remaining flags are copied after creation.
                            Act.Framework.Users.User user =  ActHelper.GetActFwk().Users.CreateUser(du.UserLogOn, "", role, userContact, (Act.Framework.Users.Status)Enum.Parse(typeof(Act.Framework.Users.Status), du.Status), du.AllowHandheldDeviceSync, du.UseAccountingLink);
                            user.AllowDelete = du.AllowDelete;
                            user.CanChangePassword = du.CanChangePassword;
                            user.DisplayName = du.DisplayName;
                            user.ManageSyncSubscriptionList = du.ManageSyncSubscriptionList;
                            user.MustChangePassword = du.MustChangePassword;
                            user.PasswordExpires = du.PasswordExpires; 

                            // Set permissions
                            try
                            {
                                // Export permission is granted or removed to match the file. Any
                                // error here is ignored, so the user is kept even if the
                                // permission could not be set.
                                if (du.AllowExport)
                                {
                                    user.AddPermission(Act.Framework.Features.FeatureManager.DataExchange_ExportData);
                                }
                                else
                                {
                                    user.RemovePermission(Act.Framework.Features.FeatureManager.DataExchange_ExportData);
                                }
                            }
                            catch
                            { }

                            try
                            {
                                // Same pattern for managing remote databases: granted or removed
                                // to match the file, with any error ignored.
                                if (du.AllowRemoteAdmin)
                                {
                                    user.AddPermission(Act.Framework.Features.FeatureManager.Database_ManageRemoteDatabases);
                                }
                                else
                                {
                                    user.RemovePermission(Act.Framework.Features.FeatureManager.Database_ManageRemoteDatabases);
                                }
                            }
                            catch
                            { }

                            this.bwRunner.ReportProgress(progress, "Completed ADD NEW User");
                        }
                    }
                }
                // Picklists are imported before fields, so that a field linked to a picklist by
                // name below can find the picklist created here.
                logger.Log("PICKLIST IMPORT STARTING");
                this.bwRunner.ReportProgress(progress, "PICKLIST IMPORT STARTING");

                foreach (ActPickList pl in this.databaseSchema.Picklists)
                {
                    logger.Log("PROCESSING PickList: " + pl.PicklistName);
                    this.bwRunner.ReportProgress(progress, "PROCESSING PickList: " + pl.PicklistName);

                    // Only picklists whose name is not yet in the database are created; an
                    // existing one is left unchanged, items included.
                    Act.Framework.PickLists.PickList currentPickList = ActHelper.GetActFwk().PickLists.GetPickListByName(pl.PicklistName);
                    if (currentPickList != null)
                    {
                        logger.Log("SKIPPING PICKLIST: PickList name exists");
                        this.bwRunner.ReportProgress(progress, "SKIPPING PICKLIST: PickList name exists");
                    }
                    else
                    {
                        // Creating new only
                        currentPickList = ActHelper.GetActFwk().PickLists.CreatePickList(Act.Framework.PickLists.PickListType.AllowNewItems, pl.PicklistName);
                        // The new picklist always allows new items. The auto-insert and editable
                        // flags are copied from the file.
                        currentPickList.IsAutoInsert = pl.AutomaticallyAddItems;
                        currentPickList.IsEditable = pl.AllowEdit;

                        // Tracks values already added so that only the first item with a given
                        // value is kept. For example, values A, B, A give two items, A and B, with
                        // the first A's description.
                        List<string> existingPLItemValueList = new List<string>();

                        Act.Framework.PickLists.PickListItem pLitem;
                        foreach (PickListItemValue plv in pl.Items)
                        {
                            string plvalue = plv.Value.ToString();
                            
                            // only add item if the Item Value doesn't yet exist (unique item values required for picklist items)
                            if (existingPLItemValueList.Contains(plvalue))
                            {
                                continue;
                            }

                            existingPLItemValueList.Add(plvalue);
                            pLitem = new Act.Framework.PickLists.PickListItem(plv.Value, plv.Description.ToString());
                            currentPickList.Items.Add(pLitem);
                        }

                        // The picklist and its items are stored in one call after all items have
                        // been added.
                        ActHelper.GetActFwk().PickLists.UpdatePickList(currentPickList);
                        logger.Log("PICKLIST UPDATE: SAVED");
                        this.bwRunner.ReportProgress(progress, "PICKLIST UPDATE: SAVED");
                    }
                }
                logger.Log("PICKLIST IMPORT COMPLETED");
                this.bwRunner.ReportProgress(progress, "PICKLIST IMPORT COMPLETED");

                // Only the ticked tables are processed, in list order. progress counts them,
                // including tables that are skipped right after.
                foreach (string tableName in this.checkedListBoxControl_objects.CheckedItems)
                {
                    progress++;
                    this.bwRunner.ReportProgress(progress);
                    
                    this.bwRunner.ReportProgress(progress, "Starting to IMPORT table " + tableName);
                   
                    Tables4Act.Core.CRecordType type = Tables4Act.Core.CRecordType.Contact;

                    // Get table field collection
                    TableSchemaForExport tableSchema = this.databaseSchema.TableSchemas.Where(x => x.TableName.ToLower() == tableName.ToLower()).FirstOrDefault();

                    // Looks up the exported schema by case-insensitive name. Only the four
                    // built-in tables Contacts, Groups, Companies and Opportunities are handled;
                    // any other ticked table just advances the bar.
                    if (tableSchema.TableName != "Contacts" && tableSchema.TableName != "Groups" && tableSchema.TableName != "Companies" && tableSchema.TableName != "Opportunities")
                    {   
                        continue;
                    }

                    this.bwRunner.ReportProgress(progress, "Begin sorting fields by field display name");
                    // Sorts the fields by display name in descending order, since f2 is compared
                    // with f1. Fields are therefore created, and logged, from Z to A.
                    tableSchema.Fields.Sort(delegate(Tables4Act.Export.TableField f1, Tables4Act.Export.TableField f2) { return f2.FieldDisplayName.CompareTo(f1.FieldDisplayName); });

                    int totalFields = tableSchema.Fields.Count;
                    int currentField = 0;

                    foreach (Tables4Act.Export.TableField f in tableSchema.Fields)
                    {
                        currentField++;
                        this.bwRunner.ReportProgress(progress, "(" + currentField.ToString() + " of " + totalFields.ToString() + ") Attempting to ADD FIELD \"" + f.FieldDisplayName);
                        FieldDescriptor field = null;

                        // Fields whose stored type is Unknown are skipped, as no Act field type
                        // can be parsed from them.
                        if (tableName == "Contacts" || tableName == "Companies" || tableName == "Groups" || tableName == "Opportunities")
                        {
                            if (f.FieldType.ToString() == "Unknown")
                            {
                                continue;
                            }
                        }

                        // The four branches below share one pattern. The stored type is parsed
                        // into an Act field type, and Text fields are looked up under the name
                        // from GetRealPhoneFieldName, other types under their display name. An
                        // existing field is never recreated. A missing Text field is created as a
                        // phone template instead of a field, and a missing field of another type
                        // gets a FieldDescriptor to be saved further down.
                        if (tableName == "Contacts")
                        {
                            type = Tables4Act.Core.CRecordType.Contact;
                            Act.Framework.Database.FieldDataType ft = (Act.Framework.Database.FieldDataType)Enum.Parse(typeof(Act.Framework.Database.FieldDataType), f.FieldType.ToString());
                            string displayName = f.FieldDisplayName;
                            Act.Framework.MutableEntities.MutableEntityFieldDescriptor existingField = null;
                            if (ft == Act.Framework.Database.FieldDataType.Text)
                            {
                                displayName = Tables4Act.Shared.ActHelper.GetRealPhoneFieldName(f.FieldDisplayName);
                                existingField = Tables4Act.Shared.ActHelper.GetContactFieldByDisplayName(displayName);
                            }
                            else
                            {
                                existingField = Tables4Act.Shared.ActHelper.GetContactFieldByDisplayName(f.FieldDisplayName);
                            }

                            if (existingField == null)
                            {
                                if (ft == Act.Framework.Database.FieldDataType.Text)
                                {
                                    // Its phone number field, but not exist yet, lets create it first
                                    this.Invoke(new MethodInvoker(delegate() { CreatePhoneTemplate(type, f.FieldDisplayName); }));
                                    // Phone template creation replaces the field save, so the rest
                                    // of the loop is skipped for this field.
                                    continue;
                                }
                                else
                                {
                                    // Unlike the other three tables, the Contacts descriptor is
                                    // built without the stored field name.
                                    field = new FieldDescriptor(f.FieldDisplayName, Act.Framework.RecordType.Contact, ft);
                                    this.bwRunner.ReportProgress(progress, "Field doesn't exist as a mutable, we will create it as a new custom field");
                                }
                            }
                            else
                            {
                                this.bwRunner.ReportProgress(progress, "Mutable Field already exists. Not going to recreate it");
                                continue;
                            }
                        }
                        else if (tableName == "Companies")
                        {
                            // Company fields map to RecordType.Account, and the descriptor carries
                            // both the display name and the stored field name.
                            type = Tables4Act.Core.CRecordType.Company;
                            Act.Framework.Database.FieldDataType ft = (Act.Framework.Database.FieldDataType)Enum.Parse(typeof(Act.Framework.Database.FieldDataType), f.FieldType.ToString());
                            string displayName = string.Empty;
                            Act.Framework.MutableEntities.MutableEntityFieldDescriptor existingField = null;
                            if (ft == Act.Framework.Database.FieldDataType.Text)
                            {
                                displayName = Tables4Act.Shared.ActHelper.GetRealPhoneFieldName(f.FieldDisplayName);
                                existingField = Tables4Act.Shared.ActHelper.GetCompanyFieldByDisplayName(displayName);
                            }
                            else
                            {
                                existingField = Tables4Act.Shared.ActHelper.GetCompanyFieldByDisplayName(f.FieldDisplayName);
                            }

                            if (existingField == null)
                            {
                                if (ft == Act.Framework.Database.FieldDataType.Text)
                                {
                                    // Its phone number field, but not exist yet, lets create it first
                                    this.Invoke(new MethodInvoker(delegate() { CreatePhoneTemplate(type, f.FieldDisplayName); }));
                                    continue;
                                }
                                else
                                {
                                    field = new FieldDescriptor(f.FieldDisplayName, f.FieldName, Act.Framework.RecordType.Account, (Act.Framework.Database.FieldDataType)Enum.Parse(typeof(Act.Framework.Database.FieldDataType), f.FieldType.ToString()));
                                    this.bwRunner.ReportProgress(progress, "Field doesn't exist as a mutable, we will create it as a new custom field");
                                }
                            }
                            else
                            {
                                this.bwRunner.ReportProgress(progress, "Mutable Field already exists. Not going to recreate it");
                                continue;
                            }
                        }
                        else if (tableName == "Groups")
                        {
                            // Group fields map to RecordType.Group.
                            type = Tables4Act.Core.CRecordType.Group;
                            Act.Framework.Database.FieldDataType ft = (Act.Framework.Database.FieldDataType)Enum.Parse(typeof(Act.Framework.Database.FieldDataType), f.FieldType.ToString());
                            string displayName = string.Empty;
                            Act.Framework.MutableEntities.MutableEntityFieldDescriptor existingField = null;
                            if (ft == Act.Framework.Database.FieldDataType.Text)
                            {
                                displayName = Tables4Act.Shared.ActHelper.GetRealPhoneFieldName(f.FieldDisplayName);
                                existingField = Tables4Act.Shared.ActHelper.GetGroupFieldByDisplayName(displayName);
                            }
                            else
                            {
                                existingField = Tables4Act.Shared.ActHelper.GetGroupFieldByDisplayName(f.FieldDisplayName);
                            }

                            if (existingField == null)
                            {
                                if (ft == Act.Framework.Database.FieldDataType.Text)
                                {
                                    // Its phone number field, but not exist yet, lets create it first
                                    this.Invoke(new MethodInvoker(delegate() { CreatePhoneTemplate(type, f.FieldDisplayName); }));
                                    continue;
                                }
                                else
                                {
                                    field = new FieldDescriptor(f.FieldDisplayName, f.FieldName, Act.Framework.RecordType.Group, (Act.Framework.Database.FieldDataType)Enum.Parse(typeof(Act.Framework.Database.FieldDataType), f.FieldType.ToString()));
                                    this.bwRunner.ReportProgress(progress, "Field doesn't exist as a mutable, we will create it as a new custom field");
                                }
                            }
                            else
                            {
                                this.bwRunner.ReportProgress(progress, "Mutable Field already exists. Not going to recreate it");
                                continue;
                            }
                        }
                        else if (tableName == "Opportunities")
                        {
                            // Opportunity fields map to RecordType.Opportunity.
                            type = Tables4Act.Core.CRecordType.Opportunity;

                            Act.Framework.Database.FieldDataType ft = (Act.Framework.Database.FieldDataType)Enum.Parse(typeof(Act.Framework.Database.FieldDataType), f.FieldType.ToString());
                            string displayName = string.Empty;
                            Act.Framework.MutableEntities.MutableEntityFieldDescriptor existingField = null;
                            if (ft == Act.Framework.Database.FieldDataType.Text)
                            {
                                displayName = Tables4Act.Shared.ActHelper.GetRealPhoneFieldName(f.FieldDisplayName);
                                existingField = Tables4Act.Shared.ActHelper.GetOpportunityFieldByDisplayName(displayName);
                            }
                            else
                            {
                                existingField = Tables4Act.Shared.ActHelper.GetOpportunityFieldByDisplayName(f.FieldDisplayName);
                            }

                            if (existingField == null)
                            {
                                if (ft == Act.Framework.Database.FieldDataType.Text)
                                {
                                    // Its phone number field, but not exist yet, lets create it first
                                    this.Invoke(new MethodInvoker(delegate() { CreatePhoneTemplate(type, f.FieldDisplayName); }));
                                    continue;
                                }
                                else
                                {
                                    field = new FieldDescriptor(f.FieldDisplayName, f.FieldName, Act.Framework.RecordType.Opportunity, (Act.Framework.Database.FieldDataType)Enum.Parse(typeof(Act.Framework.Database.FieldDataType), f.FieldType.ToString()));
                                    this.bwRunner.ReportProgress(progress, "Field doesn't exist as a mutable, we will create it as a new custom field");
                                }
                            }
                            else
                            {
                                this.bwRunner.ReportProgress(progress, "Mutable Field already exists. Not going to recreate it");

                                continue;
                            }
                        }
                        else
                        {
                            // Can't handle other field, revisit if needed
                            type = Tables4Act.Core.CRecordType.CustomTable;
                            // Only reached for a table name outside the four above, which the
                            // filter before this loop already skips, so no field is built here.
                            continue;
                        }

                        // Calculated fields are not saved.
                        if (!f.IsCalculated)
                        {
                            // Blank and tracking flags are copied for every non-calculated field.
                            field.AllowEmpty = f.IsAllowBlank;
                            field.IsTracked = f.IsTracked;

                            // The first switch sets the default value unconditionally for Memo,
                            // Integer, Currency, Date, Time, Boolean and Identity fields.
                            switch (field.FieldDataType)
                            {
                                case Act.Framework.Database.FieldDataType.Memo:
                                case Act.Framework.Database.FieldDataType.Integer:
                                case Act.Framework.Database.FieldDataType.Currency:
                                case Act.Framework.Database.FieldDataType.Date:
                                case Act.Framework.Database.FieldDataType.Time:
                                case Act.Framework.Database.FieldDataType.Boolean:
                                case Act.Framework.Database.FieldDataType.Identity:
                                    field.Attributes[Act.Framework.Database.FieldProperty.DefaultValue] = new Act.Framework.Database.DefaultValueAttribute(f.DefaultValue);
                                    break;
                                default:
                                    break;
                            }

                            // The second switch handles the remaining types, for example Text. For
                            // these the default value is only replaced when the descriptor already
                            // carries a DefaultValue attribute, so none is added where Act gave
                            // the type none.
                            switch (field.FieldDataType)
                            {
                                case Act.Framework.Database.FieldDataType.Number:
                                case Act.Framework.Database.FieldDataType.Bubble:
                                case Act.Framework.Database.FieldDataType.Integer:
                                case Act.Framework.Database.FieldDataType.Currency:
                                case Act.Framework.Database.FieldDataType.Date:
                                case Act.Framework.Database.FieldDataType.Time:
                                case Act.Framework.Database.FieldDataType.Boolean:
                                case Act.Framework.Database.FieldDataType.Identity:
                                    break;
                                default:
                                    if (field.Attributes.Contains(Act.Framework.Database.FieldProperty.DefaultValue))
                                    {
                                        field.Attributes[Act.Framework.Database.FieldProperty.DefaultValue] = new Act.Framework.Database.DefaultValueAttribute(f.DefaultValue);
                                    }
                                    break;
                            }

                            // Number and Bubble fields receive the stored digits before and after
                            // the decimal point. Types outside this switch's lists receive the
                            // stored length, but only when it is positive and the descriptor
                            // already has a Length attribute.
                            switch (field.FieldDataType)
                            {
                                case Act.Framework.Database.FieldDataType.Number:
                                case Act.Framework.Database.FieldDataType.Bubble:
                                    field.Attributes[Act.Framework.Database.FieldProperty.DecimalPrecision] = new Act.Framework.Database.DecimalPrecisionAttribute(f.LeftPrecision, f.RightPrecision);
                                    break;
                                case Act.Framework.Database.FieldDataType.Memo:
                                case Act.Framework.Database.FieldDataType.Integer:
                                case Act.Framework.Database.FieldDataType.Currency:
                                case Act.Framework.Database.FieldDataType.Date:
                                case Act.Framework.Database.FieldDataType.Time:
                                case Act.Framework.Database.FieldDataType.Boolean:
                                case Act.Framework.Database.FieldDataType.Identity:
                                    break;
                                default:
                                    if (f.Length > 0 && field.Attributes.Contains(Act.Framework.Database.FieldProperty.Length))
                                    {
                                        field.Attributes[Act.Framework.Database.FieldProperty.Length] = new Act.Framework.Database.LengthAttribute(f.Length);
                                    }
                                    break;
                            }

                            // The linked picklist is looked up by name; the picklist import above
                            // may have just created it. The field's list options are copied from
                            // the file.
                            if (f.IsLinkedDropdown)
                            {
                                Act.Framework.PickLists.PickList pl = ActHelper.GetActFwk().PickLists.GetPickListByName(f.LinkedDropdown);

                                field.Attributes[Act.Framework.Database.FieldProperty.PickList] = new Act.Framework.Database.PickListAttribute(pl, f.IsLimitedToList, f.IsAllowMultiSelect, f.IsTypeAhead, f.IsDescriptionVisible);
                            }

                            // The save runs on the UI thread. Fields whose stored type is Phone
                            // are not saved here. A save error whose message contains "access
                            // denied" or "already exists" is ignored and the loop carries on; any
                            // other error ends the import.
                            try
                            {
                                this.Invoke(new MethodInvoker(delegate()
                                {
                                    if (f.FieldType != Tables4Act.Core.CustomFieldType.Phone)
                                    {
                                        ActHelper.GetActFwk().Fields.Save(field);
                                    }
                                }));
                            }
                            catch (Exception ex)
                            {
                                if (!ex.Message.ToLower().Contains("access denied") && !ex.Message.ToLower().Contains("already exists"))
                                {
                                    throw ex;
                                }
                            }

                            // Cleared so no descriptor carries over into the next field.
                            field = null;
                        }
                    }

                }

                // Notification is resumed and the schema refreshed before layouts are written. The
                // finally block repeats both steps and also unlocks the database.
                this.Invoke(new MethodInvoker(delegate() { ActHelper.GetActFwk().Fields.ResumeSchemaChangeNotification(); }));
                this.Invoke(new MethodInvoker(delegate() { ActHelper.GetActFwk().Fields.RefreshSchema(true); }));

                if (this.checkEdit_OverwriteLayout.Checked)
                {
                    // Each layout is written as a file named after the layout inside the Act
                    // layouts folder.
                    string layoutPath = ActHelper.GetLayoutsFolder();
                    foreach (Tables4Act.Export.ActLayout layout in this.databaseSchema.ActLayouts)
                    {
                        this.bwRunner.ReportProgress(progress, "Saving layout " + layout.LayoutName);
                        string layoutFile = Path.Combine(layoutPath, layout.LayoutName);
                        // A layout name that resolves outside the layouts folder, such as one with
                        // .. segments or an absolute path that Path.Combine keeps as it is, is
                        // skipped rather than written.
                        if (!IsPathInsideFolder(layoutPath, layoutFile))
                        {
                            this.bwRunner.ReportProgress(progress, "Skipping layout: name does not point into the layouts folder");
                            continue;
                        }
                        this.bwRunner.ReportProgress(progress, "Encoding layout...");
                        // The stored layout data is encoded for its layout type, then written as
                        // UTF-8, replacing any file of the same name.
                        string newContents = LayoutExportManager.EncodeLayoutForImport(layout.LayoutType, layout.LayoutData);
                        this.bwRunner.ReportProgress(progress, "Writing layout...");
                        System.IO.File.WriteAllText(layoutFile, newContents, System.Text.Encoding.UTF8);
                        this.bwRunner.ReportProgress(progress, "Layout saved");
                    }
                }

                // Moves from the progress page to the completion page. It only runs if every step
                // above succeeded.
                this.Invoke(new MethodInvoker(goToNextPage));
            }
            catch (Exception ex)
            {
                // On error the message is shown on the UI thread, and Back and Cancel are turned
                // back on so the user can leave the progress page. The wizard does not advance.
                this.Invoke(new MethodInvoker(delegate()
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.wizardPage_finish.AllowBack = true;
                    this.wizardPage_finish.AllowCancel = true;
                }
                ));

            }
            finally
            {
                // Runs after success or failure: the database is unlocked and notification
                // resumed, and the schema reloaded, each on the UI thread.
                this.Invoke(new MethodInvoker(delegate() { ActHelper.GetActFwk().Database.UnlockDatabase(); }));
                this.Invoke(new MethodInvoker(delegate() { ActHelper.GetActFwk().Fields.ResumeSchemaChangeNotification(); }));
                this.Invoke(new MethodInvoker(delegate() { ActHelper.GetActFwk().Fields.RefreshSchema(true); }));
            }
        }

        /// <summary>
        /// Creates a phone template for the given record type, converting the library's record type
        /// to Act's by enum member name, so both enums need matching names. The field name comes
        /// from GetRealPhoneFieldName. For Contact the existing phone templates are fetched first,
        /// with the result unused. An error whose message contains "(4866)" is ignored; any other
        /// error is rethrown to the caller, which runs it through Invoke inside the worker.
        /// </summary>
        private void CreatePhoneTemplate(Tables4Act.Core.CRecordType type, string displayName)
        {
            string phoneFieldName = Tables4Act.Shared.ActHelper.GetRealPhoneFieldName(displayName);

            try
            {

                Act.Framework.Database.PhoneTemplate phoneTemplate = new Act.Framework.Database.PhoneTemplate(phoneFieldName, (Act.Framework.RecordType)Enum.Parse(typeof(Act.Framework.RecordType), type.ToString()));
                Act.Framework.Database.TemplateManager templateManager = new Act.Framework.Database.TemplateManager(Tables4Act.Shared.ActHelper.GetActFwk());
                if (type == Tables4Act.Core.CRecordType.Contact)
                {
                    templateManager.GetPhoneTemplates(Act.Framework.RecordType.Contact);
                }
                templateManager.Save(phoneTemplate);
            }
            catch (Exception ex)
            {
                if (!ex.Message.Contains("(4866)"))
                {
                    throw ex;
                }
            }

        }

        /// <summary>
        /// Advances one page from the current one. Called after the import from the progress page
        /// (index 5), it lands on the completion page (index 6).
        /// </summary>
        private void goToNextPage()
        {
            wizardControl.SelectedPageIndex = wizardControl.SelectedPageIndex + 1;
        }

        /// <summary>
        /// Both paths are made absolute, and the folder gets a trailing separator so that a sibling
        /// folder sharing a prefix does not match. With folder C:\L, a file C:\L2\a gives false,
        /// C:\L\a gives true and C:\L\..\a gives false. The comparison ignores case. An empty or
        /// null folder means the current directory.
        /// </summary>
        private static bool IsPathInsideFolder(string folder, string path)
        {
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFull += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(path).StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region File Selection

        /// <summary>
        /// Opens a file dialog starting on the desktop. The path is only changed if the user
        /// confirms, and the text box is read-only, so this is the only way to set it on this page.
        /// </summary>
        private void button_chooseFile_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dialog;
            dialog = new System.Windows.Forms.OpenFileDialog();
            dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            // The pattern *.schema* also matches extensions that merely begin with .schema.
            dialog.Filter = "Schema File (*.schema)|*.schema*";
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.textEdit_fileToImport.Text = dialog.FileName;
            }
        }

        #endregion


    }
}
