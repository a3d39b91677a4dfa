#region Using Directives

using System;

#endregion

internal sealed class StringUtils
{
    #region Methods

    /// <summary>
    /// Compares the string to another ignoring requirement for same casing.
    /// </summary>
    /// <param name="s1"></param>
    /// <param name="s2"></param>
    /// <returns></returns>
    public static bool EqualsIgnoreCase(string s1, string s2)
    {
        // Ordinal comparison. Two nulls are equal.
        return string.Equals(s1, s2, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Compares the start of string to another ignoring requirement for same casing.
    /// </summary>
    /// <param name="text"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool StartsWithIgnoreCase(string text, string value)
    {
        Guard.ThrowIfNull(value, Messages.amh(970817342));
        // A null text gives false, but a null value throws.
        if (text == null)
            return false;
        return text.StartsWith(value, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Returns true if text equals one of the values.
    /// </summary>
    /// <param name="s1"></param>
    /// <param name="values"></param>
    /// <returns></returns>
    public static bool EqualsAnyIgnoreCase(string s1, string[] values)
    {
        // values must not be null. A null entry matches only a null s1.
        foreach (string c in values)
        {
            if (EqualsIgnoreCase(s1, c))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Searches the specified string.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <param name="phrase">The phrase.</param>
    /// <returns></returns>
    public static bool ContainsIgnoreCase(string text, string phrase)
    {
        Guard.ThrowIfNull(phrase, Messages.amh(970816714));
        // text must not be null. The comparison is on invariant upper-case forms, not an ordinal
        // ignore-case match.
        return text.ToUpperInvariant().Contains(phrase.ToUpperInvariant());
    }

    #endregion
}
