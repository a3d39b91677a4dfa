/*
 * Logs an informational trace event with the thread's hash code, local time and message; defining
 * TRACE keeps the conditional TraceEvent call compiled in.
 */
#define TRACE

using System;
using System.Diagnostics;
using System.Threading;

internal sealed partial class TraceLogger
{
  public void WriteTrace(string message)
  {
    int threadId = Thread.CurrentThread.GetHashCode();
    DateTime now = DateTime.Now;
    traceSource.TraceEvent(TraceEventType.Information, 0, Messages.amh(-1381111016), new object[3]
    {
      threadId,
      now,
      message
    });
  }
}
