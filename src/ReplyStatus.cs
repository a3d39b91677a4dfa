/// <summary>
/// Holds one server reply as a code and its text, and is immutable after construction.
/// </summary>
internal sealed class ReplyStatus
{
    /// <summary>
    /// The response status code.
    /// </summary>
    private int code;

    /// <summary>
    /// The response text.
    /// </summary>
    private string message;

    /// <summary>
    /// Initializes a new instance of the <see cref="ReplyStatus"/> class.
    /// </summary>
    /// <param name="code">The status code.</param>
    /// <param name="message">The response text.</param>
    public ReplyStatus(int code, string message)
    {
        // The setters are private, so the code and message are fixed once the constructor returns.
        SetCode(code);
        SetMessage(message);
    }

    /// <summary>
    /// Gets the response status code.
    /// </summary>
    /// <value>The status code.</value>
    public int GetCode()
    {
        return code;
    }

    /// <summary>
    /// Sets <see cref="GetCode"/> to the new value.
    /// </summary>
    private void SetCode(int value)
    {
        code = value;
    }

    /// <summary>
    /// Gets the response text.
    /// </summary>
    /// <value>The response text.</value>
    public string GetMessage()
    {
        return message;
    }

    /// <summary>
    /// Sets <see cref="GetMessage"/> to the new value.
    /// </summary>
    private void SetMessage(string value)
    {
        message = value;
    }

    public override string ToString()
    {
        // The format string comes from Messages.amh and receives the code as the first argument
        // and the text as the second.
        return string.Format(Messages.amh(970813917), GetCode(), GetMessage());
    }
}
