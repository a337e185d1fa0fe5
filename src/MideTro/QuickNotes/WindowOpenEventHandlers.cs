/*
 * Delegate types for handlers that each receive a newly opened activity or history window.
 */
using System.Windows.Forms;

namespace MideTro.QuickNotes
{
    public delegate void ActivityWindowOpenEventHandler(Form form);

    public delegate void HistoryWindowOpenEventHandler(Form form);
}
