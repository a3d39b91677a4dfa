/*
 * Writes log lines that carry a thread hash code and a millisecond timestamp through the inherited
 * trace source, and runs the main form as a modal dialog. Defining TRACE keeps the conditional
 * TraceEvent call compiled in.
 */
#define TRACE

using System;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;

sealed partial class TraceLogger : TraceSourceOwner
{
    public void LogMessage(string message)
    {
        int threadId = Thread.CurrentThread.GetHashCode();
        DateTime now = DateTime.Now;
        traceSource.TraceEvent(TraceEventType.Information, 0, "[{0}][{1:yyyy/MM/dd-HH:mm:ss.fff}][{2}]", new object[]{
			threadId,
			now,
			message
		});
    }
}

static class Program
{
    [STAThread]
    static void Main()
    {
        // A form shown with ShowDialog is not disposed when it closes, so the using block disposes
        // it.
        using (MainForm form = new MainForm(new AppSettings()))
        {
            form.ShowDialog();
        }
    }
}
