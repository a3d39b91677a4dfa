/*
 * Tests that ClockScope returns the overridden local and UTC times while their scopes are open,
 * and the real clock once the scopes are disposed.
 */
using System;
using Xunit;

public class ClockScopeTests
{
    [Fact]
    public void OverrideIsSeenUntilTheScopeIsDisposed()
    {
        DateTime local = new DateTime(2001, 2, 3, 4, 5, 6, DateTimeKind.Local);
        DateTime utc = new DateTime(2002, 3, 4, 5, 6, 7, DateTimeKind.Utc);

        using (ClockScope.OverrideNow(local))
        using (ClockScope.OverrideUtcNow(utc))
        {
            Assert.Equal(local, ClockScope.GetNow());
            Assert.Equal(utc, ClockScope.GetUtcNow());
        }

        // Values within a minute of the real clock show that both overrides ended with their
        // scopes.
        Assert.InRange(ClockScope.GetNow(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        Assert.InRange(ClockScope.GetUtcNow(), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
    }
}
