/*
 * Emits an informational trace event carrying the calling thread's hash code, local time and
 * message.
 */
#define TRACE

using System;
using System.Threading;
using System.Diagnostics;

internal sealed partial class ThreadTraceLogger
{
	public void TraceThreadEvent(string message)
	{
		int threadId = Thread.CurrentThread.GetHashCode();
		DateTime now = DateTime.Now;
		
		// Compiled in because TRACE is defined; the three values fill the fetched format.
		traceSource.TraceEvent(TraceEventType.Information, 0, Messages.amh(-1438588380), threadId, now, message);
	}
}
