/*
 * Copies one stream into another in 32 KiB chunks and raises the progress handlers with the bytes
 * moved per chunk. Cancel can stop the copy while Copy runs.
 */
#region Using Directives

using System;
using System.IO;

#endregion

internal sealed class StreamCopier
{
    #region Fields

    private bool cancelled;

    private Action<long> progress;

    #endregion

    #region Methods

    public void AddProgressHandler(Action<long> handler)
    {
        progress += handler;
    }

    public void RemoveProgressHandler(Action<long> handler)
    {
        progress -= handler;
    }

    /// <summary>
    ///   Copies the contents of the source stream to the destination stream.
    /// </summary>
    /// <param name="destination">The destination stream.</param>
    /// <param name="source">The source stream.</param>
    public void Copy(Stream destination, Stream source)
    {
        // The cancelled flag is cleared at the start, so a Cancel made before Copy has no effect.
        this.cancelled = false;

        // Progress first reports 0, then each chunk's size rather than a running total.
        OnProgress(0);

        var buffer = new byte[32768];
        while (true)
        {
            long positionBegin = 0, positionEnd = 0;
            var sourceIsTracked = source is TrackedStream;
            var destinationIsTracked = destination is TrackedStream;

            if (sourceIsTracked)
                positionBegin = source.Position;

            int read = source.Read(buffer, 0, buffer.Length);

            if (sourceIsTracked)
                positionEnd = source.Position;

            if (read == 0)
            {
                destination.Flush();
                return;
            }

            // Cancellation is checked after a read, so the chunk just read is dropped and the
            // destination is not flushed.
            if (this.cancelled)
                break;

            if (destinationIsTracked)
                positionBegin = destination.Position;

            destination.Write(buffer, 0, read);

            if (destinationIsTracked)
                positionEnd = destination.Position;

            // When the source or destination is a TrackedStream, the reported amount is the change
            // in position. When both are tracked, the destination's positions overwrite the
            // source's and are the ones reported.
            if (sourceIsTracked || destinationIsTracked)
                OnProgress(positionEnd - positionBegin);
            else
                OnProgress(read);
        }
    }

    public void Cancel()
    {
        this.cancelled = true;

        return;
    }

    protected void OnProgress(long transfered)
    {
        if (progress != null)
            progress(transfered);
    }

    #endregion
}
