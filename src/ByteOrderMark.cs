/*
 * Detects and strips a leading U+FEFF byte order mark character from a string; null and empty
 * strings count as having none.
 */
#region Using Directives


#endregion

internal static class ByteOrderMark
{
    #region Methods

    public static bool HasByteOrderMark(string value)
    {
        if (string.IsNullOrEmpty(value))
            return false;

        return (value[0] == 0xFEFF);
    }

    public static string RemoveByteOrderMark(string value)
    {
        // Only one leading mark is removed.
        if (HasByteOrderMark(value))
            return value.Substring(1);
        return value;
    }

    #endregion
}
