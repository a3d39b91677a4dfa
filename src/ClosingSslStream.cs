/*
 * An SslStream whose Close, except on Mac OS X and Unix platform IDs, first passes the stream to
 * TlsStateFactory.BuildStateFromNativeObject and flushes it. The base close still runs if either
 * step throws.
 */
#region Using Directives

using System;
using System.IO;
using System.Net.Security;

#endregion

internal sealed class ClosingSslStream : SslStream
{
    #region Constructors

    public ClosingSslStream(Stream innerStream, bool leaveInnerStreamOpen, RemoteCertificateValidationCallback validationCallback, LocalCertificateSelectionCallback selectionCallback)
        : base(innerStream, leaveInnerStreamOpen, validationCallback, selectionCallback)
    {
    }

    #endregion

    public override void Close()
    {
        // On these platforms Close goes straight to the base class.
        if (Environment.OSVersion.Platform == PlatformID.MacOSX || Environment.OSVersion.Platform == PlatformID.Unix)
        {
            base.Close();
            return;
        }

        try
        {
            TlsStateFactory.BuildStateFromNativeObject(this);

            // It is crucial that we flush the stream to prevent exceptions when the
            // parent stream is closed.
            base.Flush();
        }
        finally
        {
            base.Close();
        }
    }
}
