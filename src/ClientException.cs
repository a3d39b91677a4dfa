#region Using Directives

using System;
using System.Runtime.InteropServices;

#endregion

/// <summary>
/// Carries only a message. There is no constructor that takes an inner exception.
/// </summary>
[Guid("ebc25cf6-9120-4283-b972-0e5520d0000E")]
internal sealed class ClientException : Exception
{
    public ClientException()
    {
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref = "ClientException" /> class with a specified error
    ///   message.
    /// </summary>
    /// <param name = "message">The message that describes the error.</param>
    public ClientException(string message) : base(message) { }
}
