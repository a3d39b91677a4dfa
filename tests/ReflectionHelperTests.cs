/*
 * Tests that ReflectionHelper reads private fields and properties declared on a base class through
 * a derived instance, and what it does with names that don't exist.
 */
using System;
using Xunit;

public class ReflectionHelperTests
{
    private class Base
    {
        private readonly int hidden = 7;

        private string Name { get { return "base"; } }

        public int Hidden() { return hidden; }
    }

    private sealed class Derived : Base
    {
    }

    [Fact]
    public void FindsPrivateMembersOfABaseClass()
    {
        Derived target = new Derived();

        Assert.Equal(target.Hidden(), ReflectionHelper.GetFieldValue(target, "hidden"));
        Assert.Equal("base", ReflectionHelper.GetPropertyValue(target, "Name"));
    }

    [Fact]
    public void MissingFieldGivesNullAndMissingPropertyThrows()
    {
        Assert.Null(ReflectionHelper.GetFieldValue(new Derived(), "missing"));
        // The two lookups differ: a missing field gives null, but a missing property ends in
        // NullReferenceException.
        Assert.Throws<NullReferenceException>(() => ReflectionHelper.GetPropertyValue(new Derived(), "Missing"));
    }
}
