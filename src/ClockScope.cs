/*
 * Returns the current local or UTC time unless OverrideNow or OverrideUtcNow has set a value,
 * which holds until the returned scope is disposed. The overrides are static, so they apply on
 * every thread.
 */
#region Using Directives

using System;

#endregion

internal sealed class ClockScope : IDisposable
{
    #region Fields

    private static DateTime? now;
    private static DateTime? utcNow;

    #endregion

    #region Methods

    public static DateTime GetNow()
    {
        return now ?? DateTime.Now;
    }

    public static DateTime GetUtcNow()
    {
        return utcNow ?? DateTime.UtcNow;
    }

    public static IDisposable OverrideNow(DateTime date)
    {
        now = date;
        return new ClockScope();
    }

    public static IDisposable OverrideUtcNow(DateTime date)
    {
        utcNow = date;
        return new ClockScope();
    }

    public void Dispose()
    {
        // Any scope clears both overrides, including one set by a different scope.
        now = null;
        utcNow = null;
    }

    #endregion
}
