// The host's part, as the stand-in Act! window plays it: one current contact with a "Whiteboard" field,
// the custom controls placed on its layout, the plug-in loaded through IPlugin.OnLoad, then logon.
using System;
using System.Linq;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Shared.ComponentModel;
using Act.UI;

static class Program
{
    [STAThread]
    static void Main()
    {
        ActApplication app = new ActApplication();
        app.Text = "Act!";
        app.Width = 640;
        app.Height = 400;
        ActFramework framework = app.ActFramework;
        framework.CurrentDatabase = "Example";

        ContactFieldDescriptor whiteboard = new ContactFieldDescriptor("Whiteboard", "WHITEBOARD");
        framework.Contacts.FieldDescriptors.Add(whiteboard);
        Contact contact = framework.Contacts.CreateContact();
        contact.FullName = "Example Contact";
        whiteboard.SetValue(contact, "Call back on Monday");
        contact.Update();
        app.ApplicationState.CurrentContact = contact;

        // As the host's layout does: every control marked as a custom control is placed on the layout.
        Type[] customControls = typeof(WelroNo.ActPlugin.MainClass).Assembly.GetTypes()
            .Where(x => x.IsDefined(typeof(CustomControlAttribute), false)).ToArray();
        TabControl layout = (TabControl)Activator.CreateInstance(customControls.Single(x => typeof(TabControl).IsAssignableFrom(x)), true);
        layout.Dock = DockStyle.Fill;
        TabPage page = new TabPage("Contact");
        FlowLayoutPanel buttons = new FlowLayoutPanel();
        buttons.Dock = DockStyle.Fill;
        foreach (Type type in customControls.Where(x => typeof(Button).IsAssignableFrom(x)))
        {
            Button button = (Button)Activator.CreateInstance(type, true);
            button.AutoSize = true;
            buttons.Controls.Add(button);
        }
        page.Controls.Add(buttons);
        layout.TabPages.Add(page);
        app.Controls.Add(layout);

        IPlugin plugin = new WelroNo.ActPlugin.MainClass();
        plugin.OnLoad(app);
        app.Shown += delegate { app.Logon(); };
        app.FormClosing += delegate { app.Logoff(); plugin.OnUnLoad(); };
        Application.Run(app);
    }
}
