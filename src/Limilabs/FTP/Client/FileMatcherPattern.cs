/*
 * Matches names against a wildcard pattern, where '*' stands for any run of characters and '?' for
 * exactly one, ignoring case by default. Matches starts MatchFrom at the last character of both
 * the name and the pattern. MatchFrom then recurses backwards: it tries to consume one character
 * of each and, when a star lies to the right, retries with one more name character skipped.
 */
using System;
namespace Limilabs.FTP.Client
{
	internal class FileMatcherPattern : IFileMatcher, INameMatcher
	{
		private readonly string _pattern;
		private readonly bool _ignoreCasing;
		public FileMatcherPattern(string pattern) : this(pattern, true)
		{
		}
		public FileMatcherPattern(string pattern, bool ignoreCasing)
		{
			ThrowIf.IsArgumentNull(pattern, "pattern");
			this._pattern = pattern;
			this._ignoreCasing = ignoreCasing;
		}
		/// <summary>
		/// afterStar stays true while a star just passed may still absorb name characters; reaching
		/// the start of the pattern with name characters left succeeds only in that case.
		/// </summary>
		internal bool MatchFrom(string name, int nameIndex, int patternIndex, bool afterStar)
		{
			if (patternIndex < 0)
			{
				if (nameIndex < 0)
				{
					return true;
				}
				return afterStar;
			}
			if (nameIndex < 0)
			{
				// Once the name is used up, only stars may remain; for example, "*a" against "a"
				// matches the 'a', then this branch accepts the leading star.
				return this._pattern[patternIndex] == '*' && this.MatchFrom(name, nameIndex, patternIndex - 1, true);
			}
			char patternChar = this._pattern[patternIndex];
			if (patternChar == '*')
			{
				return this.MatchFrom(name, nameIndex, patternIndex - 1, true);
			}
			if (patternChar != '?')
			{
				if (this.CharMatches(name[nameIndex], patternIndex))
				{
					if (this.MatchFrom(name, nameIndex - 1, patternIndex - 1, false))
					{
						return true;
					}
					if (afterStar)
					{
						return this.MatchFrom(name, nameIndex - 1, patternIndex, true);
					}
					return false;
				}
				if (!afterStar)
				{
					return false;
				}
				return this.MatchFrom(name, nameIndex - 1, patternIndex, true);
			}
			// A '?' consumes exactly one name character of any value, with the same star retry as
			// a literal character.
			if (this.MatchFrom(name, nameIndex - 1, patternIndex - 1, false))
			{
				return true;
			}
			if (afterStar)
			{
				return this.MatchFrom(name, nameIndex - 1, patternIndex, true);
			}
			return false;
		}
		private bool CharMatches(char c, int patternIndex)
		{
			if (c == this._pattern[patternIndex])
			{
				return true;
			}
			// Case-insensitive comparison upper-cases both characters with invariant rules, one
			// character at a time.
			if (!this._ignoreCasing || char.ToUpperInvariant(c) != char.ToUpperInvariant(this._pattern[patternIndex]))
			{
				return false;
			}
			return true;
		}
		public bool Matches(FtpItem item)
		{
			ThrowIf.IsArgumentNull(item, "item");
			return this.Matches(item.Name);
		}
		public bool Matches(string name)
		{
			ThrowIf.IsArgumentNull(name, "name");
			return this.MatchFrom(name, name.Length - 1, this._pattern.Length - 1, false);
		}
	}
}
