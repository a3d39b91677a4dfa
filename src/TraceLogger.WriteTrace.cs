#define TRACE

using System;
using System.Diagnostics;
using System.Threading;

internal sealed partial class TraceLogger
{
  public void WriteTrace(string e)
  {
    // Hash code identifies the calling thread in each entry.
    int num = Thread.CurrentThread.GetHashCode();
    DateTime dateTime = DateTime.Now;
    // Format arguments stay in order: thread, local time, message.
    traceSource.TraceEvent(TraceEventType.Information, 0, Messages.amh(-1381111016), new object[3]
    {
      (object) num,
      (object) dateTime,
      (object) e
    });
  }
}
