/*
 * Collects connections, forwards each one's progress events to the handlers registered on the
 * group, and can cancel all held connections at once; handlers are added and removed without
 * locks.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Limilabs.FTP.Client;

internal sealed class ConnectionGroup
{
    EventHandler<ProgressEventArgs> m_Progress;
    readonly AutoResetEvent m_callbackThreadWasCanceledSignal = new AutoResetEvent(false);
    readonly List<Connection> connections = new List<Connection>();

    public void AddProgressHandler(EventHandler<ProgressEventArgs> handler)
    {
        EventHandler<ProgressEventArgs> newProgress, currentProgress = m_Progress;
        EventHandler<ProgressEventArgs> handlerCopy;
        do
        {
            handlerCopy = currentProgress;
            newProgress = (EventHandler<ProgressEventArgs>) Delegate.Combine(handlerCopy, handler);
            // CompareExchange stores the combined delegate only if the field still holds the
            // snapshot; if another thread changed it meanwhile, the returned value differs and the
            // loop retries from that newer value.
            currentProgress = Interlocked.CompareExchange(ref m_Progress, newProgress, handlerCopy);
        } while (currentProgress != handlerCopy);
    }

    public void RemoveProgressHandler(EventHandler<ProgressEventArgs> handler)
    {
        EventHandler<ProgressEventArgs> newProgress, currentProgress = m_Progress;
        EventHandler<ProgressEventArgs> handlerCopy;
        do
        {
            handlerCopy = currentProgress;
            newProgress = (EventHandler<ProgressEventArgs>)Delegate.Remove(handlerCopy, handler);
            currentProgress = Interlocked.CompareExchange(ref m_Progress, newProgress, handlerCopy);
        } while (currentProgress != handlerCopy);
    }

    protected void OnProgress(object sender, ProgressEventArgs args)
    {
        // Copying the field first keeps a concurrent removal that sets it to null from breaking
        // the call after the null check.
        EventHandler<ProgressEventArgs> progress = m_Progress;
        if (progress != null)
            progress(sender, args);
    }

    public void AddConnection(Connection connection)
    {
        connections.Add(connection);
        // The group's OnProgress subscribes to the connection, so its progress reaches the group's
        // handlers.
        connection.AddProgressHandler(OnProgress);
    }

    public void RemoveConnection(Connection connection)
    {
        connection.RemoveProgressHandler(OnProgress);
        connections.Remove(connection);
        m_callbackThreadWasCanceledSignal.Set();
    }

    public void CancelAll()
    {
        foreach (Connection connection in connections)
        {
            connection.Cancel();
        }
    }
}
