/*
 * Sends informational trace events with the thread's hash code, local time and message; defining
 * TRACE keeps the TraceEvent calls compiled in.
 */
#define TRACE
using System;
using System.Diagnostics;
using System.Threading;

internal sealed partial class TraceLogger {
    public void LogInformation(string message) {
        int threadId = Thread.CurrentThread.GetHashCode();
        DateTime now = DateTime.Now;
        // The format string is looked up through Messages.amh, and the three values after it are
        // its arguments.
        traceSource.TraceEvent(TraceEventType.Information, 0, Messages.amh(883408288), threadId, now, message);
    }
}
