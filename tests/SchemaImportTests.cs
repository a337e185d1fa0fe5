/*
 * Tests a schema import wizard, started by RunImporter, inside a new host for each test. The
 * constructor builds a schema of three tables, and each test adds users, pick lists, fields or
 * layouts to it before SchemaFile writes it as JSON to a new temporary file for the wizard to
 * read. Import fills the wizard's form directly, jumps to page 2, ticks tables and starts the
 * import, then Leave waits for the background worker and copies the wizard's log into the shared
 * log field before finishing. The tests then check the host's users, pick lists, saved fields,
 * layout files and database lock.
 */
using System;
using BackgroundWorker = System.ComponentModel.BackgroundWorker;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Database;
using Act.Framework.PickLists;
using Act.Framework.Users;
using Act.UI;
using DevExpress.XtraEditors;
using DevExpress.XtraWizard;
using Newtonsoft.Json;
using SchemaManager.ActPlugin;
using Tables4Act.Core;
using Tables4Act.Export;
using Xunit;

namespace Tests
{
    public class SchemaImportTests
    {
        /// <summary>
        /// The host made by Ui.Host already has a contact field with the display name "Whiteboard",
        /// which decides whether schema fields of that name count as present.
        /// </summary>
        private readonly ActApplication app = Ui.Host();
        private readonly DatabaseSchemaObject schema = new DatabaseSchemaObject();
        /// <summary>
        /// Holds the import log copied by Leave, so tests can check it after the wizard has closed.
        /// </summary>
        private string log = "";

        public SchemaImportTests()
        {
            // Sets the layout strings the shared layout encoding needs, the same ones
            // LayoutExportTests uses.
            LayoutExportTests.SetLayoutStrings();
            // The contact fields cover a date, a number, a character field, a linked drop-down, a
            // memo and a calculated field; only the first four are expected among the saved
            // fields.
            TableSchemaForExport contacts = new TableSchemaForExport { TableName = "Contacts" };
            contacts.Fields.Add(new TableField { FieldDisplayName = "Customer Since", FieldType = CustomFieldType.Date, IsAllowBlank = true, IsTracked = true, DefaultValue = "2020-01-01" });
            contacts.Fields.Add(new TableField { FieldDisplayName = "Score", FieldType = CustomFieldType.Number, LeftPrecision = 5, RightPrecision = 2 });
            contacts.Fields.Add(new TableField { FieldDisplayName = "Nickname", FieldType = CustomFieldType.Character, Length = 30, DefaultValue = "n/a" });
            contacts.Fields.Add(new TableField { FieldDisplayName = "Region", FieldType = CustomFieldType.Character, IsLinkedDropdown = true, LinkedDropdown = "Regions", IsLimitedToList = true, IsTypeAhead = true });
            // This display name matches the Whiteboard field that every host has, so the import
            // logs it as existing and does not save it again.
            contacts.Fields.Add(new TableField { FieldDisplayName = "WHITEBOARD", FieldType = CustomFieldType.Memo });
            contacts.Fields.Add(new TableField { FieldDisplayName = "Total", FieldType = CustomFieldType.Calculated, IsCalculated = true });
            schema.TableSchemas.Add(contacts);
            TableSchemaForExport groups = new TableSchemaForExport { TableName = "Groups" };
            // The group field is new to the host, so it is saved with the group record type.
            groups.Fields.Add(new TableField { FieldDisplayName = "Purpose", FieldName = "PURPOSE", FieldType = CustomFieldType.Memo });
            schema.TableSchemas.Add(groups);
            TableSchemaForExport products = new TableSchemaForExport { TableName = "Products" };
            // Products is the default table for Import; its single field is expected neither among
            // saved fields nor in the log.
            products.Fields.Add(new TableField { FieldDisplayName = "Sku", FieldType = CustomFieldType.Character });
            schema.TableSchemas.Add(products);
        }

        private WizardControl Wizard(Form form)
        {
            return Ui.Find<WizardControl>(form, "wizardControl");
        }

        private static void Next(Form form)
        {
            Ui.Find<Button>(form, "buttonNext").PerformClick();
        }

        private string SchemaFile()
        {
            // A new name for each call, so schema files from different tests never collide.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".schema");
            File.WriteAllText(path, JsonConvert.SerializeObject(schema));
            return path;
        }

        private static void Check(Form form, params string[] tables)
        {
            CheckedListBoxControl list = Ui.Find<CheckedListBoxControl>(form, "checkedListBoxControl_objects");
            foreach (string table in tables)
            {
                list.SetItemChecked(list.Items.IndexOf(table), true);
            }
        }

        // Waits for the import to end, keeps its log, then leaves through the button given.
        private Func<Form, bool> Leave(string button)
        {
            return delegate(Form form)
            {
                // Returning false while the worker runs or the button is disabled makes Modal try
                // again on a later tick; the log is copied before the click because the click may
                // close the form.
                BackgroundWorker worker = (BackgroundWorker)Ui.Get(form, "bwRunner");
                if (worker.IsBusy || !Ui.Find<Button>(form, button).Enabled) return false;
                log = Ui.Find<MemoEdit>(form, "memoEdit_log").Text;
                Ui.Find<Button>(form, button).PerformClick();
                return true;
            };
        }

        // Picks the file and tables on the form as the wizard would, and runs the import to its end.
        private void Import(bool users = true, params string[] tables)
        {
            // With no tables given, only Products is ticked, so users, pick lists and layouts are
            // imported with no fields saved.
            tables = tables.Length == 0 ? new[] { "Products" } : tables;
            string file = SchemaFile();
            Ui.Modal(new SchemaManagerActPlugin().RunImporter, Ui.Do(delegate(Form form)
            {
                Ui.Find<TextEdit>(form, "textEdit_fileToImport").Text = file;
                // The file is set first and the wizard jumps straight to page 2, skipping the
                // steps that read and list the file.
                Wizard(form).SelectedPageIndex = 2;
                Check(form, tables);
                Ui.Find<CheckEdit>(form, "checkEdit_OverwriteUser").Checked = users;
                Ui.Find<Button>(form, "simpleButton_import").PerformClick();
            }), Leave("buttonFinish"));
            // The database must be unlocked after the import, and its last lock reason shows the
            // import locked it for user maintenance.
            Assert.False(app.ActFramework.Database.IsLocked);
            Assert.Equal(DatabaseLockReason.UserMaintenance, app.ActFramework.Database.LastLockReason);
        }

        [Fact]
        public void Wizard_walks_from_the_file_to_the_import_and_finishes()
        {
            string file = SchemaFile();
            ProgressBarControl bar = null;
            Ui.Modal(new SchemaManagerActPlugin().RunImporter,
                Ui.Do(delegate(Form form)
                {
                    // The wizard opens on page 0, and Next moves to the file page.
                    Assert.Equal(0, Wizard(form).SelectedPageIndex);
                    Next(form);
                    Assert.Equal("Select File", Wizard(form).SelectedPage.Text);
                    Ui.Find<TextEdit>(form, "textEdit_fileToImport").Text = file;
                    Next(form);
                    Assert.Equal(new[] { "Contacts", "Groups", "Products" }, Ui.Find<CheckedListBoxControl>(form, "checkedListBoxControl_objects").Items.Cast<string>());
                    // Next with nothing ticked opens a message box, so the click is queued to let
                    // this step return before the box appears.
                    Ui.Click(Ui.Find<Button>(form, "buttonNext"));
                }),
                Ui.MessageBox("Please Check At least One Item."),
                Ui.Do(delegate(Form form)
                {
                    Assert.Equal("Select Tables", Wizard(form).SelectedPage.Text);
                    CheckedListBoxControl list = Ui.Find<CheckedListBoxControl>(form, "checkedListBoxControl_objects");
                    Check(form, "Contacts", "Groups", "Products");
                    // The clear button must untick every table, whatever was ticked before.
                    Ui.Find<Button>(form, "simpleButton_clear").PerformClick();
                    Assert.Empty(list.CheckedItems);
                    Check(form, "Contacts", "Products");
                    Next(form);
                    Assert.Equal("Import Options", Wizard(form).SelectedPage.Text);
                    Assert.True(Ui.Find<CheckEdit>(form, "checkEdit_OverwriteUser").Checked);
                    Assert.True(Ui.Find<CheckEdit>(form, "checkEdit_OverwriteLayout").Checked);
                    Next(form);
                    // One Next leaves the import options and the second reaches the importing
                    // page, which starts the import of the two ticked tables.
                    Next(form);
                    Assert.Equal("Importing Schema", Wizard(form).SelectedPage.Text);
                    bar = Ui.Find<ProgressBarControl>(form, "progressBarControl_import");
                }),
                Leave("buttonFinish"));
            Assert.Contains("Starting to IMPORT table Contacts", log);
            Assert.Contains("Starting to IMPORT table Products", log);
            // Two ticked tables give a maximum of 2; the bar reaches 2 after both and is disposed
            // once the wizard closes.
            Assert.Equal(2, bar.Properties.Maximum);
            Assert.Equal(2, bar.Value);
            Assert.True(bar.IsDisposed);
        }

        [Fact]
        public void A_schema_file_that_cannot_be_read_is_reported()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".schema");
            // A file with text that is not a schema must be reported when Next tries to read it.
            File.WriteAllText(file, "not a schema");
            Ui.Modal(new SchemaManagerActPlugin().RunImporter,
                Ui.Do(delegate(Form form)
                {
                    Ui.Find<TextEdit>(form, "textEdit_fileToImport").Text = file;
                    // Page 1 is the file page, so the queued Next reads the file and opens the
                    // error box.
                    Wizard(form).SelectedPageIndex = 1;
                    Ui.Click(Ui.Find<Button>(form, "buttonNext"));
                }),
                Ui.MessageBox("Couldn't read the schema file to import"),
                Ui.Do(form => Ui.Find<Button>(form, "buttonCancel").PerformClick()));
        }

        [Fact]
        public void Users_new_by_logon_are_created_and_existing_ones_skipped()
        {
            Guid admin = app.ActFramework.Roles.Role_Administrator.RoleID;
            // The existing logon differs from the schema's "jsmith" only in case, so the import
            // treats them as the same user and skips it.
            User existing = app.ActFramework.Users.CreateUser("JSMITH", "", null, null, Status.Active, false, false);
            schema.Users.Add(new DatabaseUser { UserLogOn = "jdoe", DisplayName = "Jane Doe", RoleID = admin, Status = "Inactive", AllowDelete = true, MustChangePassword = true, AllowExport = true, AllowHandheldDeviceSync = true });
            schema.Users.Add(new DatabaseUser { UserLogOn = "jsmith", DisplayName = "Other", RoleID = admin, Status = "Active" });
            Import(true);

            // Two users: the existing one and the new "jdoe"; its Inactive status, role, contact
            // and flags come from the schema entry.
            Assert.Equal(2, app.ActFramework.Users.Users.Count);
            User user = app.ActFramework.Users.Users[1];
            Assert.Equal("jdoe", user.UserLogOn);
            Assert.Same(app.ActFramework.Roles.Role_Administrator, user.Role);
            Assert.Equal(Status.Inactive, user.Status);
            Assert.Equal("Jane Doe", user.Contact.FullName);
            Assert.Contains(user.Contact, app.ActFramework.Contacts.Contacts);
            Assert.True(user.AllowDelete && user.MustChangePassword && user.AllowHandheldDeviceSync);
            Assert.False(user.CanChangePassword || user.PasswordExpires || user.UseAccountingLink);
            // AllowExport becomes the export permission and is the only permission granted.
            Assert.Equal(new[] { Act.Framework.Features.FeatureManager.DataExchange_ExportData }, user.Permissions);
            Assert.Null(existing.DisplayName);
        }

        [Fact]
        public void Users_are_skipped_when_not_ticked()
        {
            schema.Users.Add(new DatabaseUser { UserLogOn = "jdoe", Status = "Active" });
            // With user overwrite unticked, no users are created at all.
            Import(false);
            Assert.Empty(app.ActFramework.Users.Users);
        }

        [Fact]
        public void Pick_lists_new_by_name_are_created_keeping_the_first_item_of_a_value()
        {
            // A "Sizes" list already exists, so the imported list of the same name is skipped and
            // its item never reaches the existing list.
            PickList sizes = new PickList(PickListType.AllowNewItems, "Sizes");
            app.ActFramework.PickLists.PickLists.Add(sizes);
            ActPickList regions = new ActPickList { PicklistName = "Regions", AllowEdit = true };
            regions.Items.Add(new PickListItemValue { Value = "N", Description = "North" });
            // Two items share the value "N"; only the first, "North", is kept.
            regions.Items.Add(new PickListItemValue { Value = "N", Description = "Nord" });
            regions.Items.Add(new PickListItemValue { Value = "S", Description = "South" });
            ActPickList sizesAgain = new ActPickList { PicklistName = "Sizes" };
            sizesAgain.Items.Add(new PickListItemValue { Value = "L", Description = "Large" });
            schema.Picklists.Add(regions);
            schema.Picklists.Add(sizesAgain);
            Import();

            PickList created = app.ActFramework.PickLists.GetPickListByName("Regions");
            // AllowEdit maps to an editable list; new items are not auto-inserted.
            Assert.True(created.IsEditable);
            Assert.False(created.IsAutoInsert);
            Assert.Equal(new[] { "N:North", "S:South" }, created.Items.Select(x => x.Value + ":" + x.Description));
            Assert.Empty(sizes.Items);
        }

        [Fact]
        public void Fields_not_present_are_saved_with_their_settings()
        {
            // A "Regions" pick list in the schema is there for the Region field's link to point
            // to.
            schema.Picklists.Add(new ActPickList { PicklistName = "Regions" });
            // A company or group field is looked up among its own table's fields, not the contact fields.
            app.ActFramework.Companies.FieldDescriptors.Add(new Act.Framework.MutableEntities.MutableEntityFieldDescriptor("Industry", "TBL_COMPANY", "INDUSTRY"));
            TableSchemaForExport companies = new TableSchemaForExport { TableName = "Companies" };
            // Whiteboard is absent from the company fields, so it is saved as an Account field;
            // Industry matches an existing company field and is skipped.
            companies.Fields.Add(new TableField { FieldDisplayName = "Whiteboard", FieldName = "WHITEBOARD", FieldType = CustomFieldType.Memo });
            companies.Fields.Add(new TableField { FieldDisplayName = "Industry", FieldName = "INDUSTRY", FieldType = CustomFieldType.Character });
            schema.TableSchemas.Add(companies);
            // Adds a Whiteboard to Groups (index 1); group fields are checked against group
            // fields, so this one is saved too.
            schema.TableSchemas[1].Fields.Add(new TableField { FieldDisplayName = "Whiteboard", FieldName = "WHITEBOARD", FieldType = CustomFieldType.Memo });
            Import(true, "Contacts", "Groups", "Products", "Companies");

            FieldDescriptor[] saved = app.ActFramework.Fields.SavedFields.ToArray();
            // The expected order of saved fields, with the contact fields in a different order
            // from the one in which they were added.
            Assert.Equal(new[] { "Score", "Region", "Nickname", "Customer Since", "Whiteboard", "Purpose", "Whiteboard" }, saved.Select(x => x.DisplayName));
            Assert.Equal(new[] { RecordType.Contact, RecordType.Contact, RecordType.Contact, RecordType.Contact, RecordType.Group, RecordType.Group, RecordType.Account }, saved.Select(x => x.RecordType).ToArray());

            FieldDescriptor since = saved[3];
            Assert.True(since.AllowEmpty && since.IsTracked);
            Assert.Equal("2020-01-01", ((DefaultValueAttribute)since.Attributes[FieldProperty.DefaultValue]).Value);
            DecimalPrecisionAttribute precision = (DecimalPrecisionAttribute)saved[0].Attributes[FieldProperty.DecimalPrecision];
            Assert.Equal(new[] { 5, 2 }, new[] { precision.Left, precision.Right });
            Assert.Equal(30, ((LengthAttribute)saved[2].Attributes[FieldProperty.Length]).Length);
            Assert.Equal("n/a", ((DefaultValueAttribute)saved[2].Attributes[FieldProperty.DefaultValue]).Value);
            PickListAttribute pickList = (PickListAttribute)saved[1].Attributes[FieldProperty.PickList];
            Assert.Same(app.ActFramework.PickLists.GetPickListByName("Regions"), pickList.PickList);
            Assert.True(pickList.LimitToList && pickList.TypeAhead);
            Assert.False(pickList.AllowMultiSelect || pickList.DescriptionVisible);
            // The Region field had no length set, yet it is saved with length 50.
            Assert.Equal(50, ((LengthAttribute)saved[1].Attributes[FieldProperty.Length]).Length);
            Assert.Contains("Mutable Field already exists", log);
            // Products was ticked but its field is never logged, so a table without new fields
            // leaves no trace in the log.
            Assert.DoesNotContain("Sku", log);
        }

        [Fact]
        public void Layouts_are_encoded_into_the_layouts_folder_and_a_name_outside_it_is_skipped()
        {
            // The field name in the layout data is expected to come back as the encoded reference
            // from LayoutExportTests, followed by a trailing line break.
            schema.ActLayouts.Add(new ActLayout { LayoutName = "Contact.cly", LayoutType = CRecordType.Contact, LayoutData = "Top\r\n[FIELD]\r\nWhiteboard" });
            // This name resolves outside the layouts folder, so it must be skipped with a log line
            // and no file written.
            schema.ActLayouts.Add(new ActLayout { LayoutName = "../Escape.cly", LayoutType = CRecordType.Contact, LayoutData = "Top" });
            Import();

            string folder = app.ActFramework.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.Layouts, false);
            // Line breaks are normalised before comparing, so the check holds whatever
            // Environment.NewLine is.
            Assert.Equal("Top\r\n[FIELD]\r\n" + LayoutExportTests.Reference("TBL_CONTACT.WHITEBOARD") + "\r\n", File.ReadAllText(Path.Combine(folder, "Contact.cly")).Replace(Environment.NewLine, "\r\n"));
            Assert.False(File.Exists(Path.Combine(folder, "../Escape.cly")));
            Assert.Contains("Skipping layout: name does not point into the layouts folder", log);
        }

        [Fact]
        public void A_failed_import_shows_its_message_allows_leaving_and_unlocks()
        {
            // "Bogus" is no Status value, so parsing it fails the import; the enum parse error
            // starts with "Requested value 'Bogus'".
            schema.Users.Add(new DatabaseUser { UserLogOn = "jdoe", Status = "Bogus" });
            string file = SchemaFile();
            Ui.Modal(new SchemaManagerActPlugin().RunImporter,
                Ui.Do(delegate(Form form)
                {
                    Ui.Find<TextEdit>(form, "textEdit_fileToImport").Text = file;
                    Wizard(form).SelectedPageIndex = 2;
                    Check(form, "Contacts");
                    Ui.Find<Button>(form, "simpleButton_import").PerformClick();
                }),
                Ui.MessageBox("Requested value 'Bogus'"),
                Leave("buttonBack"),
                Ui.Do(form => Ui.Find<Button>(form, "buttonCancel").PerformClick()));
            // After a failed import the database must be unlocked and field notifications resumed.
            Assert.False(app.ActFramework.Database.IsLocked);
            Assert.False(app.ActFramework.Fields.IsNotificationSuspended);
        }
    }
}
