/*
 * Tests the stream and hash helpers: a line reader that splits only on CR LF, a stream that
 * rewrites line endings, CRC-32 over arrays and streams, and hash computers that must match the
 * framework's MD5 and SHA results.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Limilabs.FTP.Client;
using Xunit;

public class StreamsTests
{
    [Fact]
    public void OnlyCarriageReturnLineFeedEndsALine()
    {
        // A lone CR or LF stays inside its line, so this input yields "a\rb", "c\n", an empty line
        // and "last", then null at the end.
        TextLineReader reader = new TextLineReader(new StringReader("a\rb\r\nc\n\r\n\r\nlast"));

        Assert.Equal("a\rb", reader.ReadLine());
        Assert.Equal("c\n", reader.ReadLine());
        Assert.Equal("", reader.ReadLine());
        Assert.Equal("last", reader.ReadLine());
        Assert.Null(reader.ReadLine());
    }

    [Fact]
    public void RewrittenLinesEndInLineFeed()
    {
        LineRewriteStream stream = new LineRewriteStream(new MemoryStream(Encoding.ASCII.GetBytes("a\r\nb\nc")));

        // CR LF and a bare LF both become LF, and the last line, which has no ending, gets one
        // added.
        Assert.Equal("a\nb\nc\n", new StreamReader(stream).ReadToEnd());
    }

    [Fact]
    public void CrcIsReturnedBigEndianAndStopsAtTheSize()
    {
        byte[] expected = { 0xCB, 0xF4, 0x39, 0x26 };
        byte[] check = Encoding.ASCII.GetBytes("123456789");
        byte[] longer = Encoding.ASCII.GetBytes("xx123456789yy");

        // 0xCBF43926 is the usual CRC-32 check value for the ASCII digits 1 to 9. Compute returns
        // it as a number, and Get returns its bytes with the most significant first.
        Assert.Equal(0xCBF43926u, new CRC().Compute(check, 0, check.Length));
        // Offset 2 and length 9 skip the "xx" and "yy" around the digits, and in the stream
        // overload a size of 9 stops before the trailing bytes.
        Assert.Equal(expected, new CRC().Get(longer, 2, 9));
        Assert.Equal(expected, new CRC().Get(new MemoryStream(check)));
        Assert.Equal(expected, new CRC().Get(new MemoryStream(Encoding.ASCII.GetBytes("123456789yy")), 9));
    }

    [Fact]
    public void HashComputersMatchTheFrameworkAlgorithms()
    {
        byte[] data = Encoding.ASCII.GetBytes("123456789");

        Assert.Equal(new byte[] { 0xCB, 0xF4, 0x39, 0x26 }, new CrcHashComputer().Compute(new MemoryStream(data)));
        Assert.Equal(MD5.Create().ComputeHash(data), new Md5HashComputer().Compute(new MemoryStream(data)));
        Assert.Equal(SHA1.Create().ComputeHash(data), new Sha1HashComputer().Compute(new MemoryStream(data)));
        Assert.Equal(SHA256.Create().ComputeHash(data), new Sha256HashComputer().Compute(new MemoryStream(data)));
        Assert.Equal(SHA512.Create().ComputeHash(data), new Sha512HashComputer().Compute(new MemoryStream(data)));
    }
}
