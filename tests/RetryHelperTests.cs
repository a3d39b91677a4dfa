/*
 * Tests RetryHelper's handling of exceptions. The Try methods swallow failures, and
 * InvokeWithRetries calls again until a call succeeds or the limit is reached.
 */
using System;
using Xunit;

public class RetryHelperTests
{
    [Fact]
    public void TryInvokeSwallowsAndTryInvokeFuncGivesTheDefault()
    {
        RetryHelper.TryInvoke(() => { throw new InvalidOperationException(); });
        // A failing function gives default(T), which is 0 for int.
        Assert.Equal(0, RetryHelper.TryInvokeFunc<int>(() => { throw new InvalidOperationException(); }));
        Assert.Equal(5, RetryHelper.TryInvokeFunc(() => 5));
    }

    [Fact]
    public void InvokeWithRetriesStopsAtTheFirstSuccess()
    {
        int calls = 0;
        // The first call throws and the second succeeds, so only 2 of the 3 allowed calls are
        // made.
        RetryHelper.InvokeWithRetries(() => { if (++calls < 2) throw new InvalidOperationException(); }, 3);
        Assert.Equal(2, calls);
    }

    [Fact]
    public void InvokeWithRetriesRethrowsTheLastFailureAfterMaxCalls()
    {
        int calls = 0;
        InvalidOperationException thrown = Assert.Throws<InvalidOperationException>(
            () => RetryHelper.InvokeWithRetries(() => { throw new InvalidOperationException((++calls).ToString()); }, 3));
        Assert.Equal(3, calls);
        Assert.Equal("3", thrown.Message);

        // A limit of 0 throws before the callback ever runs, so calls stays at 3.
        Assert.Throws<ArgumentException>(() => RetryHelper.InvokeWithRetries(() => calls++, 0));
        Assert.Equal(3, calls);
    }
}
