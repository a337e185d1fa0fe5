/*
 * Inspects each message in the application's message loop as an IMessageFilter, and raises an
 * event the first time a control titled as the Activity window appears, and likewise for a History
 * window. The two found flags make each event fire at most once per instance, and every message is
 * passed on unchanged.
 */
using System.Diagnostics;
using System.Windows.Forms;
using Act.UI;

namespace MideTro.QuickNotes
{
    public class WindowManager : IMessageFilter
    {
        public bool ActivityWindowFound { get; private set; }
        public bool HistoryWindowFound { get; private set; }
        public event ActivityWindowOpenEventHandler OnActivityWindowOpen;
        public event HistoryWindowOpenEventHandler OnHistoryWindowOpen;

        public WindowManager()
        {
        }

        protected virtual void ActivityWindowOpened(Form form)
        {
            if (OnActivityWindowOpen != null)
            {
                OnActivityWindowOpen(form);
            }
        }

        protected virtual void HistoryWindowOpened(Form form)
        {
            if (OnHistoryWindowOpen != null)
            {
                OnHistoryWindowOpen(form);
            }
        }

        public bool PreFilterMessage(ref Message m)
        {
            Control c;

            c = Control.FromHandle(m.HWnd);
            // FromHandle yields null for handles with no Windows Forms control behind them, so
            // those messages are ignored.
            if (c == null) return false;
            if (c.Text == null) return false;

            if (!ActivityWindowFound && c.Text == "Activity")
            {
                ActivityWindowFound = true;
                // The cast gives null when the titled control is not a Form, so handlers may
                // receive null.
                ActivityWindowOpened(c as Form);
            }

            if (HistoryWindowFound) return false; //already found, just pass it on

            // Besides the literal title, two resource strings fetched by id also count as a
            // History title.
            if (c.Text == "History" || c.Text == LoadString(2016) || c.Text == LoadString(2042))
            {
                HistoryWindowFound = true;
                HistoryWindowOpened(c as Form);
            }

            // Returning false lets every message continue to normal dispatch.
            return false;
        }//PreFilterMessage

        private static string LoadString(int id)
        {
            return (string)global::e.ResourceStrings.xr(id);
        }

    }//end_WindowManager
}
