/*
 * Rejects item names that contain '/' or '\' by throwing ArgumentException, after first handing
 * the name to Guard.ThrowIfNull.
 */
using System;
namespace Limilabs.FTP.Client
{
	internal static class StringChecker
	{
		public static void CheckFilePath(string name)
		{
			Guard.ThrowIfNull(name, "name");
			if (name.Contains("/") || name.Contains("\\"))
			{
				throw new ArgumentException("Item name is not in MLSD format. Name has path separator character.");
			}
		}
	}
}
