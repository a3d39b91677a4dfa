// Stand-in for the program's hidden string table, which is not part of this repository:
// each id comes back as its own number, with no table and no decoding.
using System.Globalization;

internal static class Messages
{
    public static string amh(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }
}
