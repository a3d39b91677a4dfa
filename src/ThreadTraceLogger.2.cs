#define TRACE

using System;
using System.Threading;
using System.Diagnostics;

internal sealed class ThreadTraceLogger : TraceSourceOwner
{
	public void TraceThreadEvent(string e)
	{
		int threadId = Thread.CurrentThread.GetHashCode();
		// Local time, not UTC.
		DateTime now = DateTime.Now;
		
		// Kept in the build only because this file defines TRACE.
		ahz.TraceEvent(TraceEventType.Information, 0, ResourceStrings.ami(-1438588380), threadId, now, e);
	}
}
