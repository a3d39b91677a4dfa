/*
 * Matches names with a .NET regular expression, case-sensitive unless requested. IsMatch succeeds
 * on a match anywhere in the name, so a pattern must use ^ and $ to cover the whole name.
 */
using System.Text.RegularExpressions;
namespace Limilabs.FTP.Client
{
	internal class FileMatcherRegex : IFileMatcher, INameMatcher
	{
		private readonly Regex _regex;
		public FileMatcherRegex(string expression)
			: this(expression, false)
		{
		}
		public FileMatcherRegex(string expression, bool caseInsensitive)
		{
			ThrowIf.IsArgumentNull(expression, "expression");
			RegexOptions regexOption = RegexOptions.None;
			if (caseInsensitive)
			{
				regexOption |= RegexOptions.IgnoreCase;
			}
			this._regex = new Regex(expression, regexOption);
		}
		public bool Matches(FtpItem item)
		{
			ThrowIf.IsArgumentNull(item, "item");
			return this.Matches(item.Name);
		}
		public bool Matches(string name)
		{
			ThrowIf.IsArgumentNull(name, "string");
			return this._regex.IsMatch(name);
		}
	}
}
