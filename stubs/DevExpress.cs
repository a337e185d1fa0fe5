// Stand-in for DevExpress's WinForms controls (not to be had here): a small working replacement built
// on WinForms with only what ImportSchemaForm touches. The wizard really navigates; each editor is
// the matching WinForms control; ribbon settings are plain properties.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        True,
        False,
        Default
    }
}

namespace DevExpress.XtraBars
{
    public class FormAssistant
    {
    }

    public class BarItem
    {
        public int Id { get; set; }
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    using DevExpress.Utils;

    public enum RibbonControlStyle
    {
        Default,
        MacOffice
    }

    public enum ShowPageHeadersMode
    {
        Default,
        Show,
        Hide
    }

    public class RibbonForm : Form
    {
        /// <summary>
        /// In this stub, setting Ribbon only stores the control. A DevExpress RibbonForm uses its
        /// ribbon to draw the form's caption area.
        /// </summary>
        public RibbonControl Ribbon { get; set; }
    }

    public class RibbonPage
    {
        public string Name { get; set; }
        public string Text { get; set; }
    }

    public class RibbonQuickAccessToolbar
    {
        public bool ShowCustomizeItem { get; set; }
    }

    public class RibbonControl : Control, ISupportInitialize
    {
        public RibbonControl()
        {
            Dock = DockStyle.Top;
            ExpandCollapseItem = new BarItem();
            Items = new List<BarItem>();
            Toolbar = new RibbonQuickAccessToolbar();
        }

        public BarItem ExpandCollapseItem { get; private set; }
        public List<BarItem> Items { get; private set; }
        public RibbonQuickAccessToolbar Toolbar { get; private set; }
        public int MaxItemId { get; set; }
        public RibbonControlStyle RibbonStyle { get; set; }
        public DefaultBoolean ShowApplicationButton { get; set; }
        public bool ShowCategoryInCaption { get; set; }
        public DefaultBoolean ShowDisplayOptionsMenuButton { get; set; }
        public DefaultBoolean ShowExpandCollapseButton { get; set; }
        public ShowPageHeadersMode ShowPageHeadersMode { get; set; }
        public bool ShowQatLocationSelector { get; set; }
        public bool ShowToolbarCustomizeItem { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private readonly TextBox owner;

        public RepositoryItemTextEdit(TextBox owner)
        {
            this.owner = owner;
        }

        public bool ReadOnly
        {
            get { return owner.ReadOnly; }
            set { owner.ReadOnly = value; }
        }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        private readonly ProgressBar owner;

        public RepositoryItemProgressBar(ProgressBar owner)
        {
            this.owner = owner;
        }

        public int Maximum
        {
            get { return owner.Maximum; }
            set { owner.Maximum = value; }
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private readonly CheckBox owner;

        public RepositoryItemCheckEdit(CheckBox owner)
        {
            this.owner = owner;
        }

        public string Caption
        {
            get { return owner.Text; }
            set { owner.Text = value; }
        }
    }
}

namespace DevExpress.XtraEditors
{
    using DevExpress.XtraEditors.Repository;

    public enum LabelAutoSizeMode
    {
        Default,
        None,
        Horizontal,
        Vertical
    }

    public class SimpleButton : Button
    {
    }

    public class LabelControl : Label
    {
        /// <summary>
        /// AutoSizeMode is only stored here and never resizes the label, whereas a DevExpress
        /// LabelControl uses it to decide how it sizes itself to its text.
        /// </summary>
        public LabelAutoSizeMode AutoSizeMode { get; set; }
    }

    public class CheckedListBoxControl : CheckedListBox, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            Properties = new RepositoryItemTextEdit(this);
        }

        public RepositoryItemTextEdit Properties { get; private set; }
        public object MenuManager { get; set; }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            Multiline = true;
            ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        }
    }

    public class ProgressBarControl : ProgressBar
    {
        public ProgressBarControl()
        {
            Properties = new RepositoryItemProgressBar(this);
        }

        public RepositoryItemProgressBar Properties { get; private set; }
        public object MenuManager { get; set; }

        public object EditValue
        {
            get { return Value; }
            set { Value = Convert.ToInt32(value); }
        }
    }

    public class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            Properties = new RepositoryItemCheckEdit(this);
        }

        public RepositoryItemCheckEdit Properties { get; private set; }
        public object MenuManager { get; set; }
        public bool AutoSizeInLayoutControl { get; set; }

        public object EditValue
        {
            get { return Checked; }
            set { Checked = Convert.ToBoolean(value); }
        }
    }
}

namespace DevExpress.XtraWizard
{
    public enum Direction
    {
        Backward,
        Forward
    }

    public class WizardPageChangedEventArgs : EventArgs
    {
        public WizardPageChangedEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction)
        {
            PrevPage = prevPage;
            Page = page;
            Direction = direction;
        }

        public BaseWizardPage PrevPage { get; private set; }
        public BaseWizardPage Page { get; private set; }
        public Direction Direction { get; private set; }
    }

    public class WizardPageChangingEventArgs : WizardPageChangedEventArgs
    {
        public WizardPageChangingEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction)
            : base(prevPage, page, direction)
        {
        }

        public bool Cancel { get; set; }
    }

    public delegate void WizardPageChangedEventHandler(object sender, WizardPageChangedEventArgs e);
    public delegate void WizardPageChangingEventHandler(object sender, WizardPageChangingEventArgs e);

    public class BaseWizardPage : Panel
    {
        private bool allowBack = true;
        private bool allowNext = true;
        private bool allowCancel = true;
        private bool allowFinish = true;

        internal WizardControl Owner { get; set; }
        public string DescriptionText { get; set; }

        public bool AllowBack
        {
            get { return allowBack; }
            set { allowBack = value; Changed(); }
        }

        public bool AllowNext
        {
            get { return allowNext; }
            set { allowNext = value; Changed(); }
        }

        public bool AllowCancel
        {
            get { return allowCancel; }
            set { allowCancel = value; Changed(); }
        }

        public bool AllowFinish
        {
            get { return allowFinish; }
            set { allowFinish = value; Changed(); }
        }

        private void Changed()
        {
            if (Owner != null) Owner.UpdateButtons();
        }
    }

    public class WizardPage : BaseWizardPage
    {
    }

    public class WelcomeWizardPage : BaseWizardPage
    {
    }

    public class CompletionWizardPage : BaseWizardPage
    {
        public string FinishText { get; set; }
    }

    public class WizardPageCollection : List<BaseWizardPage>
    {
        private readonly WizardControl owner;

        public WizardPageCollection(WizardControl owner)
        {
            this.owner = owner;
        }

        public void AddRange(BaseWizardPage[] pages)
        {
            foreach (BaseWizardPage page in pages)
            {
                page.Owner = owner;
                page.Dock = DockStyle.Fill;
                Add(page);
            }
            owner.UpdatePages();
        }
    }

    public class WizardControl : Control, ISupportInitialize
    {
        private readonly FlowLayoutPanel buttons = new FlowLayoutPanel();
        private readonly Button backButton = new Button();
        private readonly Button nextButton = new Button();
        private readonly Button cancelButton = new Button();
        private readonly Button finishButton = new Button();
        private int selectedPageIndex;

        public WizardControl()
        {
            Pages = new WizardPageCollection(this);
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 35;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            AddButton(cancelButton, "buttonCancel", "Cancel", delegate { FindForm().Close(); });
            AddButton(finishButton, "buttonFinish", "&Finish", delegate { if (FinishClick != null) FinishClick(this, new CancelEventArgs()); });
            // Next and Back only change SelectedPageIndex in this stub. DevExpress's WizardControl
            // first raises its NextClick or PrevClick event, which this stub lacks.
            AddButton(nextButton, "buttonNext", "&Next >", delegate { SelectedPageIndex = selectedPageIndex + 1; });
            AddButton(backButton, "buttonBack", "< &Back", delegate { SelectedPageIndex = selectedPageIndex - 1; });
            Controls.Add(buttons);
        }

        public WizardPageCollection Pages { get; private set; }

        public event WizardPageChangingEventHandler SelectedPageChanging;
        public event WizardPageChangedEventHandler SelectedPageChanged;
        public event CancelEventHandler FinishClick;

        public BaseWizardPage SelectedPage
        {
            get { return Pages[selectedPageIndex]; }
        }

        // A move raises SelectedPageChanging, which may cancel it, then SelectedPageChanged.
        public int SelectedPageIndex
        {
            get { return selectedPageIndex; }
            set
            {
                if (value == selectedPageIndex) return;
                BaseWizardPage prevPage = SelectedPage;
                Direction direction = value > selectedPageIndex ? Direction.Forward : Direction.Backward;
                WizardPageChangingEventArgs changing = new WizardPageChangingEventArgs(prevPage, Pages[value], direction);
                if (SelectedPageChanging != null) SelectedPageChanging(this, changing);
                if (changing.Cancel) return;
                selectedPageIndex = value;
                UpdatePages();
                if (SelectedPageChanged != null) SelectedPageChanged(this, new WizardPageChangedEventArgs(prevPage, SelectedPage, direction));
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            buttons.SendToBack();
            UpdatePages();
        }

        internal void UpdatePages()
        {
            for (int index = 0; index < Pages.Count; index++)
            {
                Pages[index].Visible = index == selectedPageIndex;
            }
            UpdateButtons();
        }

        internal void UpdateButtons()
        {
            if (Pages.Count == 0) return;
            BaseWizardPage page = SelectedPage;
            bool last = selectedPageIndex == Pages.Count - 1;
            backButton.Enabled = selectedPageIndex > 0 && page.AllowBack;
            nextButton.Enabled = !last && page.AllowNext;
            finishButton.Enabled = last && page.AllowFinish;
            cancelButton.Enabled = page.AllowCancel;
        }

        private void AddButton(Button button, string name, string text, EventHandler click)
        {
            button.Name = name;
            button.Text = text;
            button.Click += click;
            buttons.Controls.Add(button);
        }
    }
}
