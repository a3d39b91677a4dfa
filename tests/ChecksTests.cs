/*
 * Unit tests fix the argument-checking contract of Guard, the case-insensitive comparisons in
 * StringUtils and the file-name check in StringChecker. Most assertions pair a rejected input with
 * the exception type, parameter name or message it must carry, and then give an input that has to
 * pass without throwing.
 */
using System;
using Limilabs.FTP.Client;
using Xunit;

public class ChecksTests
{
    [Fact]
    public void GuardThrowsWhatEachCheckNamesAndPassesGoodInput()
    {
        // ThrowIfNull puts its second argument into ParamName, so callers pass the argument's name
        // and not a message.
        Assert.Equal("value", Assert.Throws<ArgumentNullException>(() => Guard.ThrowIfNull(null, "value")).ParamName);
        Guard.ThrowIfNull(new object(), "value");

        ArgumentNullException withMessage = Assert.Throws<ArgumentNullException>(() => Guard.ThrowIfNullWithMessage(null, "value", "said"));
        Assert.Equal("value", withMessage.ParamName);
        // The test uses StartsWith rather than Equal because ArgumentException appends the
        // parameter name to its message text.
        Assert.StartsWith("said", withMessage.Message);
        Guard.ThrowIfNullWithMessage(new object(), "value", "said");

        // ThrowIfFalse and ThrowIfTrue treat their second argument as the whole message and not as
        // a parameter name.
        Assert.Equal("said", Assert.Throws<ArgumentException>(() => Guard.ThrowIfFalse(false, "said")).Message);
        Guard.ThrowIfFalse(true, "said");
        Assert.Equal("said", Assert.Throws<ArgumentException>(() => Guard.ThrowIfTrue(true, "said")).Message);
        Guard.ThrowIfTrue(false, "said");

        // Null and empty are kept apart. Null gives ArgumentNullException, and empty gives a plain
        // ArgumentException whose message begins with the name followed by a message-table string.
        Assert.Throws<ArgumentNullException>(() => Guard.ThrowIfNullOrEmpty(null, "value"));
        ArgumentException empty = Assert.Throws<ArgumentException>(() => Guard.ThrowIfNullOrEmpty("", "value"));
        Assert.Equal("value", empty.ParamName);
        Assert.StartsWith("value" + Messages.amh(970817357), empty.Message);
        // A single space is not empty, so it passes here, and blank text is left to
        // ThrowIfWhiteSpace.
        Guard.ThrowIfNullOrEmpty(" ", "value");

        Assert.Equal("said", Assert.Throws<ArgumentException>(() => Guard.ThrowIfWhiteSpace(" \t", "said")).Message);
        Guard.ThrowIfWhiteSpace("a", "said");
    }

    [Fact]
    public void GuardRejectsABlankArgumentNameOrMessage()
    {
        // Every check also validates its own name or message argument, even when the checked value
        // is fine. A null argument gives ArgumentNullException and blank text gives
        // ArgumentException.
        Assert.Throws<ArgumentNullException>(() => Guard.ThrowIfNull(new object(), null));
        Assert.Throws<ArgumentException>(() => Guard.ThrowIfNull(new object(), " "));
        Assert.Throws<ArgumentException>(() => Guard.ThrowIfNullOrEmpty("a", ""));
        Assert.Throws<ArgumentException>(() => Guard.ThrowIfNullWithMessage(new object(), " ", "said"));
        Assert.Throws<ArgumentNullException>(() => Guard.ThrowIfFalse(true, null));
        Assert.Throws<ArgumentException>(() => Guard.ThrowIfWhiteSpace("a", " "));
    }

    [Fact]
    public void StringUtilsFollowTheirNullRules()
    {
        Assert.True(StringUtils.EqualsIgnoreCase("Name", "nAME"));
        // Two nulls compare equal, but null against text does not.
        Assert.True(StringUtils.EqualsIgnoreCase(null, null));
        Assert.False(StringUtils.EqualsIgnoreCase(null, "a"));

        Assert.True(StringUtils.StartsWithIgnoreCase("Hello", "hE"));
        Assert.False(StringUtils.StartsWithIgnoreCase("Hello", "lo"));
        // A null subject just returns false, but a null prefix throws, and so does a null search
        // string in ContainsIgnoreCase.
        Assert.False(StringUtils.StartsWithIgnoreCase(null, "a"));
        Assert.Throws<ArgumentNullException>(() => StringUtils.StartsWithIgnoreCase("a", null));

        Assert.True(StringUtils.EqualsAnyIgnoreCase("B", new[] { "a", "b" }));
        Assert.False(StringUtils.EqualsAnyIgnoreCase("c", new[] { "a", "b" }));
        // A null subject matches a null entry in the list.
        Assert.True(StringUtils.EqualsAnyIgnoreCase(null, new[] { "a", null }));

        Assert.True(StringUtils.ContainsIgnoreCase("Hello", "LL"));
        Assert.False(StringUtils.ContainsIgnoreCase("Hello", "lx"));
        Assert.Throws<ArgumentNullException>(() => StringUtils.ContainsIgnoreCase("a", null));
    }

    [Fact]
    public void StringCheckerRejectsPathSeparators()
    {
        StringChecker.CheckFilePath("file.txt");
        // Both kinds of slash are rejected, so only a bare file name passes.
        Assert.Throws<ArgumentException>(() => StringChecker.CheckFilePath("dir/file.txt"));
        Assert.Throws<ArgumentException>(() => StringChecker.CheckFilePath("dir\\file.txt"));
        Assert.Throws<ArgumentNullException>(() => StringChecker.CheckFilePath(null));
    }
}
