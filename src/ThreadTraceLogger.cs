/*
 * Emits each message as an Information trace event tagged with the calling thread's hash code and
 * local time.
 */
using System;
using System.Diagnostics;
using System.Threading;

internal sealed partial class ThreadTraceLogger : TraceSourceOwner
{
    // Methods
    public void LogMessage(String message)
    {
        Int32 threadId = Thread.CurrentThread.GetHashCode();
        DateTime timestamp = DateTime.Now;
        // Event id is always 0, and the arguments are passed as thread id, timestamp, then
        // message.
        traceSource.TraceEvent(TraceEventType.Information, 0, Messages.amh(-2090954335), new object[] { threadId, timestamp, message });
    }

}
