#region Using Directives

using System;

#endregion

internal sealed class RetryHelper
{
    #region Methods

    /// <summary>
    ///   Throws an exception with a formatted message.
    /// </summary>
    /// <param name="message">The message format.</param>
    /// <param name="arguments">The format arguments.</param>
    public static void ThrowFormatted(string message, object[] arguments)
    {
        // Always throws. message must be a valid format string for arguments.
        throw new Exception(string.Format(message, arguments));
    }

    /// <summary>
    ///   Runs method and swallows exception.
    /// </summary>
    /// <param name="method">The method.</param>
    public static void TryInvoke(VoidCallback method)
    {
        try
        {
            // Any exception is swallowed.
            method();
        }
        catch (Exception)
        {
            return;
        }
    }

    public static T TryInvokeFunc<T>(ResultCallback<T> method)
    {
        try
        {
            return method();
        }
        catch (Exception)
        {
            // A failure looks the same as a method that returned default(T).
            return default(T);
        }
    }

    public static void InvokeWithRetries(VoidCallback method, int max)
    {
        // max counts total calls, not retries. For example, a max of 3 calls up to three times
        // with no delay and rethrows the third exception.
        Guard.ThrowIfFalse(max >= 1, Messages.amh(970816726));

        int i = 0;
        while (true)
        {
            try
            {
                i++;
                method();
            }
            catch (Exception)
            {
                if (max == i)
                    throw;

                continue;
            }
            break;
        }
    }

    #endregion
}
