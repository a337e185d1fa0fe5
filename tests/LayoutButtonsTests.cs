/*
 * Exercises three layout buttons by clicking them as a user would. Each test builds a host through
 * Ui.Host, puts one button alone on a shown, active form and clicks it. It then checks what the
 * click left behind: the current contact's stored values, the histories and history types that
 * were filed, or the keys that reached the form. The text passed to Ui.Host is the whiteboard
 * content the assertions expect back. Every click except the save one runs inside Ui.Modal, and
 * Ui.Pump keeps the message loop turning until a condition holds.
 */
using System.Linq;
using System.Windows.Forms;
using Act.Framework.Histories;
using Act.UI;
using MideTro.Controls;
using WelroNo.CustomControls;
using Xunit;

namespace Tests
{
    public class LayoutButtonsTests
    {
        // Places the control on a layout window as the host does, shows it and waits until it is active.
        private static Form Layout(Control control)
        {
            Form layout = new Form();
            // KeyPreview lets the form's own KeyDown handlers, added by the save tests, see
            // keystrokes that arrive while the button has focus.
            layout.KeyPreview = true;
            layout.Controls.Add(control);
            layout.Show();
            layout.Activate();
            // Keystrokes go to the active window, so the tests wait here until the layout form is
            // truly active before clicking.
            Ui.Pump(() => Form.ActiveForm == layout);
            return layout;
        }

        [Fact]
        public void ClearWhiteboard_empties_the_field_and_updates_the_contact()
        {
            ActApplication app = Ui.Host("Call back");
            WelroNoWhiteboardClearButton button = new WelroNoWhiteboardClearButton();
            using (Layout(button))
            {
                Ui.Modal(button.PerformClick);
            }
            Assert.Equal("", app.ApplicationState.CurrentContact.StoredValues["WHITEBOARD"]);
        }

        [Fact]
        public void ClearWhiteboard_without_the_field_shows_nothing_and_changes_nothing()
        {
            ActApplication app = Ui.Host(null);
            WelroNoWhiteboardClearButton button = new WelroNoWhiteboardClearButton();
            using (Layout(button))
            {
                Ui.Modal(button.PerformClick);
            }
            // With Ui.Host(null) the contact has no stored values, and clearing must not add a
            // WHITEBOARD entry to them.
            Assert.Empty(app.ApplicationState.CurrentContact.StoredValues);
        }

        [Fact]
        public void InsertHistory_saves_then_files_the_whiteboard_creating_its_activity_type()
        {
            ActApplication app = Ui.Host("Met at the fair");
            WelroNoInsertHistoryButton button = new WelroNoInsertHistoryButton();
            bool saved = false;
            using (Form layout = Layout(button))
            {
                // The |= keeps saved true once Ctrl+S has been seen, so later keys cannot reset
                // it.
                layout.KeyDown += delegate(object sender, KeyEventArgs e) { saved |= e.KeyData == (Keys.Control | Keys.S); };
                Ui.Modal(button.PerformClick);
                // The keystroke arrives through the message queue after the click returns, so the
                // test pumps until it has been seen.
                Ui.Pump(() => saved);
            }
            Assert.True(saved);
            History history = app.ActFramework.Histories.Histories.Single();
            Assert.Same(app.ApplicationState.CurrentContact, history.Contact);
            Assert.Equal("Whiteboard", history.HistoryType.Name);
            Assert.Equal("Met at the fair", history.Details);
            Assert.NotNull(app.ActFramework.Activities.CustomActivityTypes["Whiteboard"]);
            // Both names must appear, in this order, so creating the activity type is expected to
            // add a Not Completed history type after the plain one.
            Assert.Equal(new[] { "Whiteboard", "Whiteboard Not Completed" }, app.ActFramework.Histories.HistoryTypes.Select(x => x.Name));
        }

        [Fact]
        public void InsertHistory_uses_an_existing_type_and_files_an_empty_whiteboard_as_empty_text()
        {
            ActApplication app = Ui.Host(null);
            // The descriptor makes the WHITEBOARD field exist while the contact holds no value for
            // it, and the details are then expected to be "" rather than null.
            app.ActFramework.Contacts.FieldDescriptors.Add(new Act.Framework.Contacts.ContactFieldDescriptor("WHITEBOARD", "WB"));
            HistoryType existing = new HistoryType("Whiteboard");
            app.ActFramework.Histories.HistoryTypes.Add(existing);
            WelroNoInsertHistoryButton button = new WelroNoInsertHistoryButton();
            using (Layout(button))
            {
                Ui.Modal(button.PerformClick);
            }
            History history = app.ActFramework.Histories.Histories.Single();
            Assert.Same(existing, history.HistoryType);
            Assert.Equal("", history.Details);
            // Because a Whiteboard history type already exists, no custom activity type may be
            // created.
            Assert.Empty(app.ActFramework.Activities.CustomActivityTypes);
        }

        [Fact]
        public void InsertHistory_without_a_current_contact_writes_nothing()
        {
            ActApplication app = Ui.Host("text");
            app.ApplicationState.CurrentContact = null;
            WelroNoInsertHistoryButton button = new WelroNoInsertHistoryButton();
            using (Layout(button))
            {
                Ui.Modal(button.PerformClick);
            }
            Assert.Empty(app.ActFramework.Histories.Histories);
        }

        [Fact]
        public void Save_sends_ctrl_s_to_the_focused_window()
        {
            Ui.Host();
            WelroNoSaveButton button = new WelroNoSaveButton();
            Keys sent = Keys.None;
            using (Form layout = Layout(button))
            {
                // Only S keys are recorded, and the full KeyData is stored so that the assertion
                // can also check that Control was held.
                layout.KeyDown += delegate(object sender, KeyEventArgs e) { if (e.KeyCode == Keys.S) sent = e.KeyData; };
                button.PerformClick();
                Ui.Pump(() => sent != Keys.None);
            }
            Assert.Equal(Keys.Control | Keys.S, sent);
        }
    }
}
