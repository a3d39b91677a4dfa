using System;
namespace Limilabs.FTP.Client
{
	internal class FileMatcherPattern : IFileMatcher, INameMatcher
	{
		private readonly string _fPattern;
		private readonly bool _fIgnoreCasing;
		public FileMatcherPattern(string pattern) : this(pattern, true)
		{
		}
		public FileMatcherPattern(string pattern, bool ignoreCasing)
		{
			ThrowIf.IsArgumentNull(pattern, "pattern");
			this._fPattern = pattern;
			this._fIgnoreCasing = ignoreCasing;
		}
		internal bool Recur(string str, int stringIndex, int patIdx, bool curly)
		{
			if (patIdx < 0)
			{
				if (stringIndex < 0)
				{
					return true;
				}
				return curly;
			}
			if (stringIndex < 0)
			{
				return this._fPattern[patIdx] == '*' && this.Recur(str, stringIndex, patIdx - 1, true);
			}
			char chr = this._fPattern[patIdx];
			if (chr == '*')
			{
				return this.Recur(str, stringIndex, patIdx - 1, true);
			}
			if (chr != '?')
			{
				if (this.Equ(str[stringIndex], patIdx))
				{
					if (this.Recur(str, stringIndex - 1, patIdx - 1, false))
					{
						return true;
					}
					if (curly)
					{
						return this.Recur(str, stringIndex - 1, patIdx, true);
					}
					return false;
				}
				if (!curly)
				{
					return false;
				}
				return this.Recur(str, stringIndex - 1, patIdx, true);
			}
			if (this.Recur(str, stringIndex - 1, patIdx - 1, false))
			{
				return true;
			}
			if (curly)
			{
				return this.Recur(str, stringIndex - 1, patIdx, true);
			}
			return false;
		}
		private bool Equ(char c, int patIdx)
		{
			if (c == this._fPattern[patIdx])
			{
				return true;
			}
			if (!this._fIgnoreCasing || char.ToUpperInvariant(c) != char.ToUpperInvariant(this._fPattern[patIdx]))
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
			return this.Recur(name, name.Length - 1, this._fPattern.Length - 1, false);
		}
	}
}
