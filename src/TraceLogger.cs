#define TRACE
using System;
using System.Diagnostics;
using System.Threading;

internal sealed class TraceLogger : TraceLoggerBase {
    public void LogInformation(string message) {
        int threadId = Thread.CurrentThread.GetHashCode();
        DateTime now = DateTime.Now;
        // Template arguments go in order: thread id, local time, then message.
        ApplicationTrace.TraceEvent(TraceEventType.Information, 0, MessageCatalog.GetMessage(883408288), threadId, now, message);
    }
}
