/// <summary>
/// Marks a command with the reply code it expects.
/// </summary>
internal sealed class ReplyCodeAttribute : System.Attribute
{
    /// <summary>
    /// The status code of the command as specified by the FTP &amp; FTPS protocols.
    /// </summary>
    public int Code;

    public ReplyCodeAttribute(int code)
    {
        Code = code;
    }
}
