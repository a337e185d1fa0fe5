// Stand-in for the host program Act! (its window, command bars and layout-control marker): a plain
// in-memory stand-in with only the members this project calls, plus the host's own acts (logon,
// logoff) as plain methods for the example and the tests.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Contacts;
using Act.UI.Core;

namespace Act.UI
{
    public interface IPlugin
    {
        void OnLoad(ActApplication o);
        void OnUnLoad();
    }

    public enum RegisterType
    {
        Normal = 0
    }

    public class ActApplication : Form
    {
        private readonly Dictionary<string, CommandHandler> commands = new Dictionary<string, CommandHandler>();

        public ActApplication()
        {
            Instance = this;
            ActFramework = new ActFramework();
            Explorer = new Explorer();
            ApplicationState = new ApplicationState();
        }

        public static ActApplication Instance { get; private set; }
        public ActFramework ActFramework { get; private set; }
        public Explorer Explorer { get; private set; }
        public ApplicationState ApplicationState { get; private set; }
        public IDictionary<string, CommandHandler> Commands { get { return commands; } }

        public event EventHandler AfterLogon;
        public event EventHandler BeforeLogoff;

        public void RegisterCommand(string name, CommandHandler handler, RegisterType type)
        {
            commands[name] = handler;
        }

        public void RevokeCommand(string name)
        {
            commands.Remove(name);
        }

        // The host's acts.
        public void Logon()
        {
            if (AfterLogon != null) AfterLogon(this, EventArgs.Empty);
        }

        public void Logoff()
        {
            if (BeforeLogoff != null) BeforeLogoff(this, EventArgs.Empty);
        }
    }

    public class ApplicationState
    {
        public Contact CurrentContact { get; set; }
    }

    public class Explorer
    {
        public Explorer()
        {
            CommandBarCollection = new CommandBarCollection();
        }

        public CommandBarCollection CommandBarCollection { get; private set; }
    }
}

namespace Act.UI.Core
{
    public delegate void CommandHandler(string name);

    public class CommandBarCollection
    {
        private readonly Dictionary<string, CommandBar> bars = new Dictionary<string, CommandBar>();

        // The host has its bars from the start: one is made the first time its name is asked for.
        public CommandBar this[string name]
        {
            get
            {
                CommandBar bar;
                if (!bars.TryGetValue(name, out bar))
                {
                    bar = new CommandBar();
                    bars[name] = bar;
                }
                return bar;
            }
        }
    }

    public class CommandBar
    {
        public CommandBar()
        {
            ControlCollection = new CommandBarControlCollection();
        }

        public CommandBarControlCollection ControlCollection { get; private set; }
    }

    public class CommandBarControlCollection : List<CommandBarControl>
    {
        // Looks through the bar's controls and their sub-items; null when no control has the name.
        public CommandBarControl this[string name]
        {
            get { return Find(name); }
        }

        public CommandBarControl Find(string name)
        {
            return Find(this, name);
        }

        private static CommandBarControl Find(IEnumerable<CommandBarControl> controls, string name)
        {
            foreach (CommandBarControl control in controls)
            {
                if (control.Name == name) return control;
                CommandBarControl found = Find(control.SubItems, name);
                if (found != null) return found;
            }
            return null;
        }
    }

    public class CommandBarControl
    {
        public enum ItemDisplayStyle
        {
            None = 0,
            Image = 1,
            Text = 2,
            ImageAndText = 3
        }

        public CommandBarControl(string name)
        {
            Name = name;
            SubItems = new List<CommandBarControl>();
        }

        public string Name { get; private set; }
        public object Parent { get; set; }
        public ItemDisplayStyle DisplayStyle { get; set; }
        public Icon Icon { get; set; }
        public bool HasSeparator { get; set; }
        public List<CommandBarControl> SubItems { get; private set; }

        public void AddSubItem(CommandBarControl item)
        {
            SubItems.Add(item);
        }

        public void RemoveSubItem(CommandBarControl item)
        {
            SubItems.Remove(item);
        }
    }

    public class CommandBarButton : CommandBarControl
    {
        public CommandBarButton(string caption, string toolTip, object tag, string name, Image image, Image largeImage)
            : base(name)
        {
        }
    }
}

namespace Act.Shared.ComponentModel
{
    // Marks a control that the host's layout designer may place on a layout.
    [AttributeUsage(AttributeTargets.Class)]
    public class CustomControlAttribute : Attribute
    {
        public CustomControlAttribute(bool isCustomControl)
        {
        }
    }
}
