using Limilabs.FTP.Client;
using Xunit;

namespace Limilabs.FTP.Client
{
    // What the out-of-build matcher needs to compile in the tests.
    internal class FtpItem
    {
        public string Name;
    }

    internal static class ThrowIf
    {
        /// <summary>
        /// Forwards to Guard.ThrowIfNull with the same arguments.
        /// </summary>
        public static void IsArgumentNull(object obj, string argumentName)
        {
            Guard.ThrowIfNull(obj, argumentName);
        }
    }
}

public class FileMatcherPatternTests
{
    [Fact]
    public void StarMatchesOnlyWhenThePatternBeforeItMatchesToo()
    {
        FileMatcherPattern pattern = new FileMatcherPattern("ab*c");

        Assert.True(pattern.Matches("abxc"));
        // "ABC" matches "ab*c" because the star also matches nothing and case is ignored by
        // default.
        Assert.True(pattern.Matches(new FtpItem { Name = "ABC" }));
        Assert.False(pattern.Matches("c"));
        // With false as the second argument, the same pattern rejects "ABC", so that flag decides
        // whether case matters.
        Assert.False(new FileMatcherPattern("ab*c", false).Matches("ABC"));
    }
}
