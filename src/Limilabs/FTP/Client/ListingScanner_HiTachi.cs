/*
 * Parses a listing line whose first four tokens are a date, a time, a size or <DIR> marker, and a
 * name into an FtpItem. IsValid only checks whether some adjacent pair of tokens forms a date and
 * time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
namespace Limilabs.FTP.Client
{
	internal class ListingScanner_HiTachi : IListingScanner
	{
		private static readonly string[] _dateFormats;
		static ListingScanner_HiTachi()
		{
			ListingScanner_HiTachi._dateFormats = new string[] { "yyyy-MM-dd' 'HH':'mm':'ss", "yyyy-MM-dd' 'HH':'mm':'ss'.'fff", "yyyy-MM-dd", "HH':'mm':'ss" };
		}
		public FtpItem Parse(string line)
		{
			List<Token> tokens = (new ListingScanner(line)).Scan(4);
			FtpItem item = new FtpItem(line);
			// ParseExact throws FormatException when the joined date and time match none of the
			// formats.
			item.ModifyDate = DateTime.ParseExact(string.Concat(tokens[0].Value, " ", tokens[1].Value), ListingScanner_HiTachi._dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None);
			item.IsFolder = tokens[2].Value == "<DIR>";
			item.IsFile = !item.IsFolder;
			if (!item.IsFolder)
			{
				// The size is parsed only for files; long.Parse throws when that token is not
				// numeric.
				item.Size = new long?(long.Parse(tokens[2].Value));
			}
			item.Name = tokens[3].Value;
			return item;
		}
		public static bool IsValid(string line)
		{
			List<Token> tokens = (new ListingScanner(line)).Scan(4);
			// A date and time pair must leave at least one token after it, so with four tokens
			// only starts 0 and 1 are tried.
			int lastStart = tokens.Count - 2;
			int i = 0;
			while (i < lastStart)
			{
				if (!ListingScanner_HiTachi.IsValidDate(tokens[i].Value, tokens[i + 1].Value))
				{
					i++;
				}
				else
				{
					return true;
				}
			}
			return false;
		}
		public static bool IsValidDate(string date, string time)
		{
			DateTime dateTime;
			return DateTime.TryParseExact(string.Concat(date, " ", time), ListingScanner_HiTachi._dateFormats, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out dateTime);
		}
	}
}
