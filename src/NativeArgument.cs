using System.Diagnostics;

/// <summary>
/// Base of the trace loggers: holds the trace source that their entries go to.
/// </summary>
internal abstract class NativeArgument
{
    internal readonly TraceSource traceSource = new TraceSource(typeof(NativeArgument).Name, SourceLevels.Information);
}
