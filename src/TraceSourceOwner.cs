using System.Diagnostics;

/// <summary>
/// Base of the trace loggers: holds the trace source that their entries go to.
/// </summary>
internal abstract class TraceSourceOwner
{
    internal readonly TraceSource traceSource = new TraceSource(typeof(TraceSourceOwner).Name, SourceLevels.Information);
}
