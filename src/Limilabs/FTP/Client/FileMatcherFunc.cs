/*
 * Adapts a caller-supplied predicate to IFileMatcher; both the predicate and each item passed must
 * be non-null.
 */
using System;
namespace Limilabs.FTP.Client
{
	internal class FileMatcherFunc : IFileMatcher
	{
		private readonly Func<FtpItem, bool> _fn;
		public FileMatcherFunc(Func<FtpItem, bool> fn)
		{
			ThrowIf.IsArgumentNull(fn, "fn");
			this._fn = fn;
		}
		public bool Matches(FtpItem item)
		{
			ThrowIf.IsArgumentNull(item, "item");
			return this._fn(item);
		}
	}
}
