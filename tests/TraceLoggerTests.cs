/*
 * Hooks a recording listener into the traceSource of TraceLogger and ThreadTraceLogger. It checks
 * that each trace method sends exactly one Information event and that a LogMessage line holds the
 * thread, the time and the message.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using Xunit;

public class TraceLoggerTests
{
    private sealed class RecordingListener : TraceListener
    {
        public readonly List<TraceEventType> Types = new List<TraceEventType>();
        public readonly List<string> Lines = new List<string>();

        /// <summary>
        /// Only this overload records anything, and it keeps both the event type and the fully
        /// formatted text.
        /// </summary>
        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args)
        {
            Types.Add(eventType);
            Lines.Add(string.Format(format, args));
        }

        /// <summary>
        /// Write and WriteLine are abstract in TraceListener, so they must be overridden even
        /// though they do nothing here.
        /// </summary>
        public override void Write(string message) { }
        public override void WriteLine(string message) { }
    }

    /// <summary>
    /// This takes TraceSourceOwner so that both logger types can use it.
    /// </summary>
    private static RecordingListener Listen(TraceSourceOwner logger)
    {
        RecordingListener listener = new RecordingListener();
        logger.traceSource.Listeners.Add(listener);
        return listener;
    }

    [Fact]
    public void EachTraceMethodSendsOneInformationEvent()
    {
        TraceLogger logger = new TraceLogger();
        ThreadTraceLogger threadLogger = new ThreadTraceLogger();
        RecordingListener listener = Listen(logger);
        RecordingListener threadListener = Listen(threadLogger);

        logger.LogMessage("a");
        logger.LogInformation("b");
        logger.WriteTrace("c");
        threadLogger.LogMessage("d");
        threadLogger.TraceThreadEvent("e");

        // The two loggers have separate sources, so logger shows three events and threadLogger
        // shows two.
        Assert.Equal(3, listener.Types.Count);
        Assert.All(listener.Types, type => Assert.Equal(TraceEventType.Information, type));
        Assert.Equal(2, threadListener.Types.Count);
        Assert.All(threadListener.Types, type => Assert.Equal(TraceEventType.Information, type));
    }

    [Fact]
    public void LogMessageLineCarriesThreadTimeAndMessage()
    {
        TraceLogger logger = new TraceLogger();
        RecordingListener listener = Listen(logger);
        // The time in the log is cut to milliseconds, so it can fall just before the current
        // moment. Taking one millisecond off avoids a false failure.
        DateTime before = DateTime.Now.AddMilliseconds(-1);

        logger.LogMessage("hello");

        string line = Assert.Single(listener.Lines);
        // The line has the shape [thread][time][message]. Trimming the outer brackets and
        // splitting on "][" leaves three parts.
        string[] parts = line.Trim('[', ']').Split(new[] { "][" }, StringSplitOptions.None);
        // The thread is identified by the hash code of the current thread.
        Assert.Equal(Thread.CurrentThread.GetHashCode().ToString(), parts[0]);
        // In this pattern, "/" and ":" are culture separators, so the line is parsed with the
        // current culture.
        DateTime time = DateTime.ParseExact(parts[1], "yyyy/MM/dd-HH:mm:ss.fff", CultureInfo.CurrentCulture);
        Assert.InRange(time, before, DateTime.Now);
        Assert.Equal("hello", parts[2]);
    }
}
