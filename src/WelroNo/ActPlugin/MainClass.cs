/*
 * The plugin's lifecycle: loading only hooks logon and logoff, and all setup runs at logon once
 * the license is activated. That setup covers toolbar commands, the picture fix, the title, a
 * WindowManager message filter, and the notes configuration kept in the forms folder. When the
 * manager reports an activity or history window opening, a notes button is added to it. Clicking
 * that button lists the configured notes, and picking one appends the dialog's checked text as RTF
 * to that window's rich text box. The last clicked button and the menu live in fields shared by
 * all windows.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CylaRa.ZENVEVIO.Lic;

using Act.UI;
using Act.UI.Core;
using Act.Framework;
using MideTro.QuickNotes;
using MideTro.Storage;
using App.Startup;
using System.Drawing;

using SchemaManager.ActPlugin;

namespace WelroNo.ActPlugin
{
    public partial class MainClass : IPlugin
    {
        private ActApplication _actApp = null;
        private QLicenseManager _licenseManager = null;
        private string caption = "";

        WindowManager _manager;
        ConfigurationStore _configStore;
        ConfigurationItem _config;
        /// <summary>
        /// The most recently clicked notes button. NoteMenuItem_Click finds its target form through
        /// this button's Parent.
        /// </summary>
        Button _notesButton;
        ContextMenuStrip _notesMenu;
        partial void InitializeInstance(MainClass instance);

        #region INTERFACE METHODS

        /// <summary>
        /// Nothing else is done here; commands, filters and configuration wait for OnLogon.
        /// </summary>
        public void OnLoad( ActApplication actApp )
        {
            _actApp = actApp;
            _actApp.AfterLogon += OnLogon;
            _actApp.BeforeLogoff += OnLogoff;
        }

        private void OnLogon( object sender, EventArgs e )
        {
            /// init register with the license library
            try
            {
                _licenseManager = (QLicenseManager)QLicenseManager.GetInstance;
                _licenseManager.Initialize();

                // Without an activated license, nothing is added for this session: no commands, no
                // window watching, no configuration.
                if (!_licenseManager.IsLicenseActivated())
                {
                    return;
                }

                // The internal name given here is the one OnLogoff removes, so this button lasts
                // one session.
                AddCommand(ResourceStrings.Strings.GetConfigForm(), "", ResourceStrings.Strings.GetSaveError(), null, null);
                FixCommand(ResourceStrings.Strings.GetUcQuickNotesConfig(), GetResourceString(0), null, false, QuickNotesCommandMenu);
                FixCommand(ResourceStrings.Strings.GetQuickNotesTitle(), ResourceStrings.Strings.GetQuickNotesError(), null, true, QuickNotesSchemaCommand);
                ImageCtrlFormFix();
                ChangeTitle();

                // Registered as an application message filter, so it receives the host's window
                // messages from then on.
                _manager = new WindowManager();
                _manager.OnActivityWindowOpen += _manager_OnActivityWindowOpen;
                _manager.OnHistoryWindowOpen += _manager_OnHistoryWindowOpen;
                Application.AddMessageFilter(_manager);

                // If nothing is stored yet, a seeded default is saved, so later Load calls in
                // QuickNotesCommandMenu find a file.
                _configStore = new ConfigurationStore(GetConfigurationPath());
                _config = _configStore.Load();
                if (_config == null)
                {
                    _config = ConfigurationItem.Seed();
                    _configStore.Save(_config);
                }
            }
            catch (Exception ex)
            {
                // A failure at any step skips all later ones; for example, if ChangeTitle throws,
                // no manager or configuration exists for the session.
                MessageBox.Show(ex.Message, GetResourceString(52));
            }
        }

        private void OnLogoff( object sender, EventArgs e )
        {
            RemoveCommandButton(ResourceStrings.Strings.GetSaveError());
            // The next logon adds a new manager, so this one stops watching windows.
            Application.RemoveMessageFilter(_manager);
        }

        /// <summary>
        /// The dialog edits the same store, and the modal call returns only after it closes, so the
        /// reload then picks up its saves.
        /// </summary>
        void  QuickNotesCommandMenu(string buttonName)
        { 
            new QuickNotesConfigForm(_configStore).ShowDialog();
            // The notes menu shows what the dialog saved.
            _config = _configStore.Load();
        }

        /// <summary>
        /// The button is placed from the form's width at that moment, with no Anchor set; for a
        /// width of 800, x is 800 - 105 - 15 = 680.
        /// </summary>
        void _manager_OnHistoryWindowOpen(System.Windows.Forms.Form form)
        {
            Button notesButton = new Button();
            notesButton.Name = GetResourceString(76);
            notesButton.Text = GetResourceString(94) + char.ConvertFromUtf32(8595);
            notesButton.Height = 20;
            notesButton.Width = 105;
            form.Controls.Add(notesButton);
            notesButton.BringToFront();
            notesButton.Location = new Point((form.Width) - (notesButton.Width) - 15, 0);
            notesButton.Image = ResourceStrings.Strings.GetNotesButtonImage();
            notesButton.ImageAlign = ContentAlignment.MiddleLeft;
            notesButton.TextAlign = ContentAlignment.MiddleRight;
            notesButton.Click += new EventHandler(NotesButton_Click);
        }

        /// <summary>
        /// Same as the history button except for a 5-pixel right margin; for a width of 800, x is
        /// 690.
        /// </summary>
        void _manager_OnActivityWindowOpen(Form form)
        {
            Button notesButton = new Button();
            notesButton.Name = GetResourceString(76);
            notesButton.Text = GetResourceString(94) + char.ConvertFromUtf32(8595);
            notesButton.Height = 20;
            notesButton.Width = 105;
            form.Controls.Add(notesButton);
            notesButton.BringToFront();
            notesButton.Location = new Point(((form.Width - notesButton.Width) - 5), 0);
            notesButton.Image = ResourceStrings.Strings.GetNotesButtonImage();
            notesButton.ImageAlign = ContentAlignment.MiddleLeft;
            notesButton.TextAlign = ContentAlignment.MiddleRight;
            notesButton.Click += new EventHandler(NotesButton_Click);
        }

        /// <summary>
        /// The menu is rebuilt on every click, so it shows notes reloaded after the config dialog,
        /// and it opens just below the button.
        /// </summary>
        void NotesButton_Click(object sender, EventArgs e)
        {
            BuildNotesMenu(sender);
            _notesMenu.Show(_notesButton, new Point(0, _notesButton.Size.Height));
        }

        /// <summary>
        /// When called without a sender, the last clicked button is kept. The previous menu is
        /// disposed before a new one is built from _config.Notes.
        /// </summary>
        void BuildNotesMenu(object sender = null)
        {
            if (sender != null)
            {
                _notesButton = (Button)sender;
            }

            if (_notesMenu != null)
            {
                _notesMenu.Dispose();
            }
            _notesMenu = new ContextMenuStrip();

            foreach (NoteItem note in _config.Notes)
            {
                ToolStripItem item = _notesMenu.Items.Add(note.Name);
                item.Click += new EventHandler(NoteMenuItem_Click);
                _notesMenu.Items.Add(item);
            }
        }

        /// <summary>
        /// Notes are matched case-insensitively by name against the clicked item's text, and only
        /// the first match is used. Cancelling the dialog inserts nothing.
        /// </summary>
        void NoteMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;

                foreach (NoteItem note in _config.Notes)
                {
                    if (note.Name.ToLower() != menuItem.Text.ToLower())
                    {
                        continue;
                    }

                    InsertNotesForm insertForm = new InsertNotesForm();
                    insertForm.NoteValues = note.NoteValues;
                    insertForm.notesData = _configStore;

                    if (insertForm.ShowDialog() != DialogResult.OK)
                    {
                        break;
                    }

                    string notesText = insertForm.GetCheckedNotesText();

                    // The cast holds because the button was added straight to the form's Controls.
                    Form parentForm = (Form)_notesButton.Parent;
                    // Find searches nested controls; if none matches, [0] throws and the catch
                    // below shows the message.
                    RichTextBox notesBox = (RichTextBox)parentForm.Controls.Find(GetResourceString(120), true)[0];
                    // A scratch RichTextBox turns the plain text into RTF, which SelectedRtf then
                    // inserts at the end of the existing text. An empty box gets no leading
                    // newline.
                    RichTextBox formatted = new RichTextBox();

                    if (string.IsNullOrEmpty(notesBox.Text))
                    {
                        formatted.Text = notesText;
                    }
                    else
                    {
                        formatted.Text = Environment.NewLine + notesText;
                    }

                    notesBox.Select(notesBox.TextLength, 0);
                    notesBox.SelectedRtf = formatted.Rtf;
                    notesBox.Update();
                    parentForm.ActiveControl = notesBox;

                    // The keystrokes go to the notes box, which has just been made the active
                    // control.
                    SendKeys.SendWait(GetResourceString(152));
                    SendKeys.SendWait(GetResourceString(158));
                    break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(GetResourceString(164) + ex.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        public void OnUnLoad()
        {
        }

        #endregion

        /// <summary>
        /// The caption read here becomes the title of NoteMenuItem_Click's error box.
        /// </summary>
        public MainClass()
        {
            Bootstrapper.Prepare();
            caption = GetResourceString(296);
            InitializeInstance(this);
        }

        /// <summary>
        /// This command is registered only after a successful license check at logon, yet
        /// activation is checked again on every run.
        /// </summary>
        private void QuickNotesSchemaCommand(string name)
        {
            if (!_licenseManager.IsLicenseActivated())
            {
                return;
            }

            SchemaManagerActPlugin schemaManager = new SchemaManagerActPlugin();

            schemaManager.RunImporter();
        }

        private static string GetResourceString(int index)
        {
            return (string)global::e.ResourceStrings.xr(index);
        }
    }
}
