using Act.UI;

namespace WelroNo.TitleChanger
{
    /// <summary>
    /// Puts the open database's name into the host window's title at logon.
    /// </summary>
    public class TitleChanger
    {
        public ActApplication ActApp { get; set; }

        public void OnActLogon()
        {
            ActApp.Text = ActApp.ActFramework.CurrentDatabase + " - " + ActApp.Text;
        }
    }
}
