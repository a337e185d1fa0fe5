/*
 * Tests a quick-notes plugin inside a host window made by Ui.Host, with a new host and plugin for
 * each test. The tests reach the plugin's private steps by reflection through Ui.Call, Ui.Get and
 * Ui.Set. They open its dialogs under Ui.Modal, which hands the given steps to each window as it
 * opens. Configure repeats the configuration part of logon and must run before a test reads
 * _config or opens the configuration dialog. Window builds a shown form holding a rich text box,
 * and PickNote fills that box through the notes button and menu.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Act.Framework.Roles;
using Act.UI;
using Act.UI.Core;
using MideTro.QuickNotes;
using MideTro.Storage;
using WelroNo.ActPlugin;
using Xunit;

namespace Tests
{
    // The licence stand-in refuses, so what lies behind the check is run by calling MainClass's own
    // steps, as OnLogon joins them.
    public class QuickNotesTests
    {
        /// <summary>
        /// Each test instance gets its own host, whose workgroup files sit in a new temporary
        /// folder, so a configuration file saved in one test is never loaded in another.
        /// </summary>
        private readonly ActApplication app = Ui.Host();
        private readonly MainClass plugin = new MainClass();

        public QuickNotesTests()
        {
            // These values are set before OnLoad, so the plugin loads and later runs with them
            // rather than with whatever an earlier test left.
            e.ResourceStrings.Set(120, "notesBox");
            e.ResourceStrings.Set(152, "");
            e.ResourceStrings.Set(158, "");
            e.ResourceStrings.Set(290, "|");
            ((IPlugin)plugin).OnLoad(app);
        }

        private CommandBarControlCollection Bar
        {
            // The command bar named by the resource table; tests add controls to its collection
            // and check that the plugin adds to it or leaves it empty.
            get { return app.Explorer.CommandBarCollection[(string)e.ResourceStrings.xr(256)].ControlCollection; }
        }

        private CommandHandler Handler(string method)
        {
            // Binds the named plugin method, public or private, to this plugin instance, so a test
            // can compare it with the method a command is registered with; CreateDelegate throws
            // if no method of that name fits CommandHandler.
            return (CommandHandler)Delegate.CreateDelegate(typeof(CommandHandler), plugin, method);
        }

        // The configuration steps of OnLogon: the store at the configuration path, seeded when empty.
        private ConfigurationStore Configure()
        {
            // The store and file path come from the plugin itself, so the tests read and write the
            // same file as the plugin's own code.
            ConfigurationStore store = new ConfigurationStore((string)Ui.Call(plugin, "GetConfigurationPath"));
            ConfigurationItem config = store.Load();
            // A null from Load means nothing is saved yet, so the first call in a host seeds the
            // default notes and writes them; a later call loads that file back.
            if (config == null)
            {
                config = ConfigurationItem.Seed();
                store.Save(config);
            }
            // The plugin's handlers read these private fields, so without them the notes menu and
            // configuration dialog have no store or notes to work with.
            Ui.Set(plugin, "_configStore", store);
            Ui.Set(plugin, "_config", config);
            return store;
        }

        /// <summary>
        /// The title is what the window tests vary to make the form a history or an activity
        /// window.
        /// </summary>
        private Form Window(string title)
        {
            Form window = new Form();
            window.Text = title;
            window.Width = 600;
            RichTextBox notesBox = new RichTextBox();
            notesBox.Name = "notesBox";
            window.Controls.Add(notesBox);
            // Showing the form gives it a handle and makes it visible, so its repaint messages
            // reach a message filter and Ui.Modal's step runner can see it.
            window.Show();
            return window;
        }

        [Fact]
        public void Logon_without_a_licence_adds_nothing_and_logoff_runs()
        {
            // Modal with no steps fails the test if logon opens any window, so this checks both
            // that nothing is added and that nothing is shown.
            Ui.Modal(app.Logon);
            Assert.Empty(app.Commands);
            Assert.Empty(Bar);
            Ui.Modal(app.Logoff);
        }

        [Fact]
        public void Commands_are_added_once_with_their_handlers_and_logoff_removes_the_entry()
        {
            CommandBarControl tools = new CommandBarControl("Tools");
            Bar.Add(tools);
            // Adds a bar entry under the name the test looks up afterwards; logoff must remove it.
            Ui.Call(plugin, "AddCommand", ResourceStrings.Strings.GetConfigForm(), "", ResourceStrings.Strings.GetSaveError(), null, null);
            // Running both calls twice checks that a second FixCommand adds no duplicate sub-item
            // or command.
            for (int run = 0; run < 2; run++)
            {
                Ui.Call(plugin, "FixCommand", "Tools|Quick Notes", "Quick Notes", null, false, Handler("QuickNotesCommandMenu"));
                Ui.Call(plugin, "FixCommand", "Tools|Schema", "Schema", null, true, Handler("QuickNotesSchemaCommand"));
            }

            Assert.Equal(new[] { "Tools|Quick Notes", "Tools|Schema" }, tools.SubItems.Select(x => x.Name));
            // Only the second call passed true, so only the schema item carries a separator.
            Assert.True(tools.SubItems[1].HasSeparator);
            Assert.Equal("QuickNotesCommandMenu", app.Commands["Tools|Quick Notes"].Method.Name);
            Assert.Equal("QuickNotesSchemaCommand", app.Commands["Tools|Schema"].Method.Name);
            Assert.NotNull(Bar[ResourceStrings.Strings.GetSaveError()]);

            // Logoff is called directly here, as it opens no window in this test.
            app.Logoff();
            Assert.Null(Bar[ResourceStrings.Strings.GetSaveError()]);
        }

        [Fact]
        public void FixCommand_without_a_separator_or_parent_adds_nothing()
        {
            // The first name has no parent part and the second names a parent that is not on the
            // bar, so neither call may add anything.
            Ui.Call(plugin, "FixCommand", "Quick Notes", "Quick Notes", null, false, Handler("QuickNotesCommandMenu"));
            Ui.Call(plugin, "FixCommand", "Missing|Quick Notes", "Quick Notes", null, false, Handler("QuickNotesCommandMenu"));
            Assert.Empty(Bar);
        }

        [Fact]
        public void Only_the_administrator_role_is_administrator()
        {
            Role standard = new Role("Standard");
            // Only a user whose role is the framework's administrator role may count; the second
            // user has a role of its own making.
            app.ActFramework.CurrentUser = app.ActFramework.Users.CreateUser("admin", "", app.ActFramework.Roles.Role_Administrator, null, Act.Framework.Users.Status.Active, false, false);
            Assert.True(plugin.IsAdministrator());
            app.ActFramework.CurrentUser = app.ActFramework.Users.CreateUser("clerk", "", standard, null, Act.Framework.Users.Status.Active, false, false);
            Assert.False(plugin.IsAdministrator());
        }

        [Theory]
        [InlineData("History")]
        [InlineData("Activity")]
        public void A_history_or_activity_window_gets_one_notes_button(string title)
        {
            WindowManager manager = new WindowManager();
            // The plugin's private handlers are bound to the manager's events, and the manager is
            // added as a message filter so it sees the window's messages.
            manager.OnActivityWindowOpen += (ActivityWindowOpenEventHandler)Delegate.CreateDelegate(typeof(ActivityWindowOpenEventHandler), plugin, "_manager_OnActivityWindowOpen");
            manager.OnHistoryWindowOpen += (HistoryWindowOpenEventHandler)Delegate.CreateDelegate(typeof(HistoryWindowOpenEventHandler), plugin, "_manager_OnHistoryWindowOpen");
            Application.AddMessageFilter(manager);
            try
            {
                using (Form window = Window(title))
                {
                    // A second button means the window is not remembered: the filter goes, or its messages never end.
                    window.ControlAdded += delegate { if (window.Controls.Count > 2) Application.RemoveMessageFilter(manager); };
                    // Five rounds of repaint and pump give the filter repeated messages for the
                    // same window, which must still end with a single notes button.
                    for (int message = 0; message < 5; message++)
                    {
                        window.Invalidate();
                        window.Refresh();
                        Ui.Pump();
                    }
                    // Find with false searches only the form's direct children, where the button
                    // is expected.
                    Assert.Single(window.Controls.Find((string)e.ResourceStrings.xr(76), false));
                }
            }
            finally
            {
                Application.RemoveMessageFilter(manager);
            }
        }

        // Opens the notes menu from the window's notes button and picks the note.
        private void PickNote(Form window, string note, params Func<Form, bool>[] dialogSteps)
        {
            // The button is added through the history handler only when an earlier call has not
            // added it already, so repeated picks reuse one button.
            if (window.Controls.Find((string)e.ResourceStrings.xr(76), false).Length == 0)
            {
                Ui.Call(plugin, "_manager_OnHistoryWindowOpen", window);
            }
            Button notesButton = Ui.Find<Button>(window, (string)e.ResourceStrings.xr(76));
            notesButton.PerformClick();
            // The menu opened by the button click; it is closed before its item is clicked, and
            // the item's click runs under Modal, which feeds the dialog steps to the window it
            // opens.
            ContextMenuStrip menu = (ContextMenuStrip)Ui.Get(plugin, "_notesMenu");
            ToolStripItem item = menu.Items.Cast<ToolStripItem>().Single(x => x.Text == note);
            menu.Close();
            Ui.Modal(item.PerformClick, dialogSteps);
        }

        private static List<string> Lines(RichTextBox box)
        {
            // Trailing line breaks are trimmed so a final newline gives no empty last entry; both
            // CRLF and LF are split on. For example, "Earlier\nLeft a message\n" becomes "Earlier"
            // and "Left a message".
            return box.Text.TrimEnd('\r', '\n').Split(new[] { "\r\n", "\n" }, StringSplitOptions.None).ToList();
        }

        [Fact]
        public void Ok_appends_the_checked_values_on_a_new_line()
        {
            Configure();
            ConfigurationItem config = (ConfigurationItem)Ui.Get(plugin, "_config");
            // Notes[0] is the first seeded note; its values become the dialog's check list in this
            // order.
            config.Notes[0].NoteValues.AddRange(new[] { "Left a message", "No answer", "Call back" });
            using (Form window = Window("History"))
            {
                RichTextBox box = Ui.Find<RichTextBox>(window, "notesBox");
                box.Text = "Earlier";
                PickNote(window, config.Notes[0].Name, Ui.Do(delegate(Form dialog)
                {
                    CheckedListBox list = Ui.Find<CheckedListBox>(dialog, "listNotes");
                    Assert.Equal(config.Notes[0].NoteValues, list.Items.Cast<string>());
                    // Checking items 0 and 2 of the three values should append "Left a message"
                    // and "Call back" in list order, skipping the unchecked "No answer".
                    list.SetItemChecked(0, true);
                    list.SetItemChecked(2, true);
                    Ui.Find<Button>(dialog, "cmdOk").PerformClick();
                }));
                Assert.Equal(new[] { "Earlier", "Left a message", "Call back" }, Lines(box));
            }
        }

        [Fact]
        public void Ok_on_an_empty_box_adds_no_leading_line_and_cancel_leaves_the_box()
        {
            Configure();
            ConfigurationItem config = (ConfigurationItem)Ui.Get(plugin, "_config");
            config.Notes[1].NoteValues.Add("Sent brochure");
            using (Form window = Window("History"))
            {
                RichTextBox box = Ui.Find<RichTextBox>(window, "notesBox");
                // One check step is made once and used in both dialogs, since a step is just a
                // function of the dialog it gets.
                Func<Form, bool> check = Ui.Do(dialog => Ui.Find<CheckedListBox>(dialog, "listNotes").SetItemChecked(0, true));
                PickNote(window, config.Notes[1].Name, check, Ui.Do(dialog => Ui.Find<Button>(dialog, "cmdOk").PerformClick()));
                Assert.Equal(new[] { "Sent brochure" }, Lines(box));
                // The same pick ended with Cancel must leave the box as the OK left it.
                PickNote(window, config.Notes[1].Name, check, Ui.Do(dialog => Ui.Find<Button>(dialog, "cmdCancel").PerformClick()));
                Assert.Equal(new[] { "Sent brochure" }, Lines(box));
            }
        }

        [Fact]
        public void Store_seeds_the_default_notes_once_and_loads_them_back()
        {
            ConfigurationStore store = Configure();
            // A second store over the same path reads the file Configure wrote, which shows the
            // seed reached disk rather than only memory.
            ConfigurationItem loaded = new ConfigurationStore((string)Ui.Call(plugin, "GetConfigurationPath")).Load();
            // The names are compared as objects because that is the type xr returns.
            Assert.Equal(new[] { e.ResourceStrings.xr(1038), e.ResourceStrings.xr(1056) }, loaded.Notes.Select(x => (object)x.Name));

            loaded.Notes[0].NoteValues.Add("First");
            store.Save(loaded);
            Assert.Equal(new[] { "First" }, store.Load().Notes[0].NoteValues);
        }

        [Fact]
        public void Store_fails_on_a_file_that_is_not_json_with_the_original_inside()
        {
            ConfigurationStore store = Configure();
            // Overwriting the saved file with broken JSON makes Load fail; the message must start
            // with the resource text and wrap the parser's exception.
            File.WriteAllText((string)store.FilePath, "{ not json");
            Exception error = Assert.Throws<Exception>(() => store.Load());
            Assert.StartsWith((string)e.ResourceStrings.xr(838), error.Message);
            Assert.IsAssignableFrom<Newtonsoft.Json.JsonException>(error.InnerException);
        }

        [Fact]
        public void Configuration_dialog_shows_the_notes_saves_a_new_one_and_the_menu_shows_it()
        {
            ConfigurationStore store = Configure();
            // Calling the command with the argument "menu" opens the configuration dialog, which
            // the step finds already holding the two seeded notes.
            Ui.Modal(() => Ui.Call(plugin, "QuickNotesCommandMenu", "menu"), Ui.Do(delegate(Form dialog)
            {
                Assert.Equal(2, Ui.Find<ListBox>(dialog, "listNotes").Items.Count);
                Ui.Find<Button>(dialog, "cmdAdd").PerformClick();
                Ui.Find<TextBox>(dialog, "textName").Text = "Follow-up";
                Ui.Find<TextBox>(dialog, "textValues").Text = "Send quote" + Environment.NewLine + "Book visit";
                // The OK button is found by its resource text, not by a fixed control name.
                Ui.Find<Button>(dialog, ResourceStrings.Strings.GetCmdOk()).PerformClick();
            }));

            NoteItem saved = store.Load().Notes.Last();
            Assert.Equal("Follow-up", saved.Name);
            Assert.Equal(new[] { "Send quote", "Book visit" }, saved.NoteValues);
            // Rebuilding the notes menu from the saved configuration shows the new note without a
            // new logon.
            Ui.Call(plugin, "BuildNotesMenu", new object[] { null });
            ContextMenuStrip menu = (ContextMenuStrip)Ui.Get(plugin, "_notesMenu");
            Assert.Contains("Follow-up", menu.Items.Cast<ToolStripItem>().Select(x => x.Text));
        }

        [Fact]
        public void Configuration_dialog_shows_a_failed_save_and_stays_open()
        {
            ConfigurationStore store = Configure();
            // With the file gone and a folder made at its path in the step, the save on OK cannot
            // write the file.
            File.Delete((string)store.FilePath);
            Form open = null;
            Ui.Modal(() => Ui.Call(plugin, "QuickNotesCommandMenu", "menu"),
                Ui.Do(delegate(Form dialog)
                {
                    open = dialog;
                    Directory.CreateDirectory((string)store.FilePath);
                    // Ui.Click queues the click so the step returns first, and the error box it
                    // opens can be handled by the next step.
                    Ui.Click(Ui.Find<Button>(dialog, ResourceStrings.Strings.GetCmdOk()));
                }),
                Ui.MessageBox(ResourceStrings.Strings.GetSaveError() + e.ResourceStrings.xr(918)),
                Ui.Do(delegate(Form dialog)
                {
                    // The window after the error box is the same dialog, which shows a failed save
                    // leaves it open.
                    Assert.Same(open, dialog);
                    Ui.Find<Button>(dialog, ResourceStrings.Strings.GetCmdCancel()).PerformClick();
                }));
            // Removes the folder made at the file's path so later runs can write there again.
            Directory.Delete((string)store.FilePath);
        }

        [Fact]
        public void Title_gets_the_database_name()
        {
            app.Text = "Act!";
            app.ActFramework.CurrentDatabase = "Sales";
            // The title change only has to add the current database name to the existing title.
            Ui.Call(plugin, "ChangeTitle");
            Assert.Contains("Sales", app.Text);
        }

        [Fact]
        public void Image_fix_gives_the_named_picture_box_the_placeholder()
        {
            // The resource value and the control's name differ only in case, so the picture box
            // must be matched regardless of case.
            e.ResourceStrings.Set(224, "logo");
            Panel panel = new Panel();
            PictureBox logo = new PictureBox();
            logo.Name = "Logo";
            PictureBox other = new PictureBox();
            panel.Controls.Add(logo);
            panel.Controls.Add(other);
            // The picture boxes sit inside a panel in the host, so the search must go down through
            // child controls; the unnamed box must be left alone.
            app.Controls.Add(panel);
            Ui.Call(plugin, "ImageCtrlFormFix");
            Assert.NotNull(logo.Image);
            Assert.Equal(PictureBoxSizeMode.StretchImage, logo.SizeMode);
            Assert.Null(other.Image);
        }

        [Fact]
        public void Schema_command_rechecks_the_licence_and_opens_nothing()
        {
            // Logon first, then the schema command, which checks the licence again; no steps are
            // given, so any dialog it opens fails the test.
            Ui.Modal(app.Logon);
            Ui.Modal(() => Ui.Call(plugin, "QuickNotesSchemaCommand", "schema"));
        }
    }
}
