using System;

internal sealed class Guard
{
    #region Methods

    #region Public methods

    /// <summary>
    ///   Checks if specified argument isn't a null (Nothing in VB.NET) value. If true, throws ArgumentNullexception.
    /// </summary>
    /// <param name="obj"> Object to check. </param>
    /// <param name="argumentName"> Argument name. </param>
    /// <exception cref = "ArgumentNullException"> is thrown when obj is <i> Nothing </i> (<i> null </i> in C#). </exception>
    public static void ThrowIfNull(object obj, string argumentName)
    {
        // The argument name is checked first, so a null or blank name throws before obj is looked
        // at.
        ValidateName(argumentName, Messages.amh(970806382));
        if (obj == null)
            throw new ArgumentNullException(argumentName);
    }

    /// <summary>
    ///   Checks if specified argument isn't a null (Nothing in VB.NET) value. If true, throws ArgumentNullexception.
    /// </summary>
    /// <param name="obj"> Object to check. </param>
    /// <param name="argumentName"> Argument name. </param>
    /// <param name="message"> Exception message. </param>
    /// <exception cref = "ArgumentNullException"> is thrown when obj is <i> Nothing </i> (<i> null </i> in C#). </exception>
    public static void ThrowIfNullWithMessage(object obj, string argumentName, string message)
    {
        ValidateName(argumentName, Messages.amh(970806382));
        if (obj == null)
            throw new ArgumentNullException(argumentName, message);
    }

    /// <summary>
    ///   Checks if specified argument isn't a false. If false, throws ArgumentException.
    /// </summary>
    /// <param name="condition"> true value is expected. </param>
    /// <param name="message"> Exception message. </param>
    /// <exception cref = "ArgumentException"> is thrown when condition is <i> false </i>. </exception>
    public static void ThrowIfFalse(bool condition, string message)
    {
        // The message is validated even when the condition holds, so a blank message always
        // throws.
        ValidateName(message, Messages.amh(970817347));
        if (!condition)
            throw new ArgumentException(message);
    }

    /// <summary>
    ///   Checks if specified argument isn't a true. If true, throws ArgumentException.
    /// </summary>
    /// <param name="condition"> false value is expected. </param>
    /// <param name="message"> Exception message. </param>
    /// <exception cref = "ArgumentException"> is thrown when condition is <i> true </i>. </exception>
    public static void ThrowIfTrue(bool condition, string message)
    {
        ThrowIfFalse(!condition, message);
    }

    /// <summary>
    ///   Checks if specified argument isn't a null (Nothing in VB.NET) or empty (String.Empty) value.
    /// </summary>
    /// <param name="value"> Object to check. </param>
    /// <param name="argumentName"> Argument name. </param>
    /// <exception cref = "ArgumentNullException"> is thrown when value is <i> Nothing </i> (<i> null </i> in C#). </exception>
    /// <exception cref = "ArgumentException"> is thrown when value is <i> String.Empty </i>. </exception>
    public static void ThrowIfNullOrEmpty(string value, string argumentName)
    {
        ValidateName(argumentName, Messages.amh(970806382));
        // Only the exact empty string is rejected. Whitespace-only values pass.
        if (value == null)
            throw new ArgumentNullException(argumentName);
        if (value == string.Empty)
            throw new ArgumentException(argumentName + Messages.amh(970817357), argumentName);
    }

    /// <summary>
    ///   Checks if specified argument is not empty or white space.
    /// </summary>
    /// <param name="value"> Object to check. </param>
    /// <param name="message"> Exception message. </param>
    /// <exception cref = "ArgumentException"> is thrown when value is empty or white space. </exception>
    public static void ThrowIfWhiteSpace(string value, string message)
    {
        ValidateName(message, Messages.amh(970817347));
        // value must not be null, because Trim is called on it directly. Whitespace-only counts as
        // empty.
        if (value.Trim() == string.Empty)
            throw new ArgumentException(message);
    }

    #endregion

    #region Private methods

    // Checks if passed variable isn't null.
    private static void ValidateName(string value, string parameterName)
    {
        // Throws for null, empty or whitespace-only values. parameterName appears only in the
        // message text.
        if (value == null)
            throw new ArgumentNullException(string.Format(Messages.amh(970817393), parameterName));
        if (value.Trim() == string.Empty)
            throw new ArgumentException(string.Format(Messages.amh(970817300), parameterName));
    }

    #endregion

    #endregion
}
