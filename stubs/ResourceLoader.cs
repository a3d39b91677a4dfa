// Stand-in for the program's hidden resource loader, which is not part of this repository:
// it returns the resource embedded in this assembly under the given name, or null.
using System.IO;

internal static class ResourceLoader
{
    public static Stream abl(string name)
    {
        return typeof(ResourceLoader).Assembly.GetManifestResourceStream(name);
    }
}
