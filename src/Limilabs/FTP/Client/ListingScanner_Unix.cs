/*
 * Parses a Unix-style listing line into an FtpItem. Parse splits the line into tokens and lets
 * FindDate locate the modification date. It then reads the type and permissions from the first
 * token, the size from the token just before the date, and the name from the text after the date.
 * Three finders try a month-day-year form, a single-token date followed by a year or time, and a
 * date followed by a time; the one starting earliest wins. A year field containing ':' means a
 * time within the past year.
 */
using Limilabs.Mail;
using System;
using System.Collections.Generic;
using System.Globalization;
namespace Limilabs.FTP.Client
{
	internal class ListingScanner_Unix : IListingScanner
	{
		/// <summary>
		/// Each candidate string is tried against all three formats: month and day with a year,
		/// with a year and a time, or with only a time, which leaves the parser to supply the
		/// current year.
		/// </summary>
		private static readonly string[] TimestampFormats;
		static ListingScanner_Unix()
		{
			string[] formats = new string[3];
			formats[0] = "MMM' 'd yyyy";
			formats[1] = "MMM' 'd yyyy H':'mm";
			formats[2] = "MMM' 'd H':'mm";
			ListingScanner_Unix.TimestampFormats = formats;
		}
		public FtpItem Parse(string line)
		{
			List<Token> tokens = new ListingScanner(line).Scan(int.MaxValue);
			// Lines with fewer than three tokens, or with no recognisable date below, yield null
			// instead of throwing.
			if (tokens.Count < 3)
			{
				return null;
			}
			int dateIndex;
			int dateEnd;
			DateTime? modifyDate = ListingScanner_Unix.FindDate(tokens, out dateIndex, out dateEnd);
			if (!modifyDate.HasValue)
			{
				return null;
			}
			FtpItem item = new FtpItem(line);
			// Any type character other than 'd', 'l' or '-' leaves IsFolder, IsSymlink and IsFile
			// all false.
			char type = tokens[0].Value[0];
			item.IsFolder = type == 'd';
			item.IsSymlink = type == 'l';
			item.IsFile = type == '-';
			string permissions = tokens[0].Value.Substring(1);
			// Permissions are parsed only when exactly nine characters follow the type character,
			// as in rwxr-xr-x.
			if (permissions.Length == 9)
			{
				item.UnixPermissions = new UnixPermissionSet();
				item.UnixPermissions.ParseText(permissions);
			}
			// The token right before the date must be the size; long.Parse throws when it is not
			// numeric.
			Token sizeToken = tokens[dateIndex - 1];
			item.Size = new long?(long.Parse(sizeToken.Value));
			item.ModifyDate = modifyDate.Value;
			// end points just past the date's last token, and one more character is skipped as the
			// separator; for example, "Jan 5 2020 my file.txt" gives the name "my file.txt",
			// spaces included.
			item.Name = line.Substring(dateEnd + 1);
			if (item.IsSymlink)
			{
				// The text after " -> " is split off, so "a -> b" gives Name a and SymlinkPath b;
				// without the arrow the whole text stays the name.
				int arrowIndex = item.Name.IndexOf(" -> ", StringComparison.Ordinal);
				if (arrowIndex != -1)
				{
					item.SymlinkPath = item.Name.Substring(arrowIndex + 4);
					item.Name = item.Name.Substring(0, arrowIndex);
				}
			}
			return item;
		}
		/// <summary>
		/// Runs all three finders and keeps the hit with the lowest token index. On a tie the
		/// earlier finder wins, because only a strictly lower index replaces the current hit. index
		/// and end stay -1 when nothing matches.
		/// </summary>
		private static DateTime? FindDate(List<Token> tokens, out int index, out int end)
		{
			int[] indexes = new int[3];
			int[] ends = new int[3];
			DateTime?[] dates = new DateTime?[3];
			dates[0] = ListingScanner_Unix.FindMonthDayYearDate(tokens, out indexes[0], out ends[0]);
			dates[1] = ListingScanner_Unix.FindShortDate(tokens, out indexes[1], out ends[1]);
			dates[2] = ListingScanner_Unix.FindDateTime(tokens, out indexes[2], out ends[2]);
			DateTime? result = null;
			index = -1;
			end = -1;
			for (int i = 0; i < dates.Length; i++)
			{
				if (dates[i].HasValue)
				{
					if (!result.HasValue || indexes[i] < index)
					{
						result = dates[i];
						index = indexes[i];
						end = ends[i];
					}
				}
			}
			return result;
		}
		private static DateTime? FindMonthDayYearDate(List<Token> tokens, out int index, out int end)
		{
			index = -1;
			end = -1;
			// Stopping before Count - 3 requires at least one token after the year, where the name
			// lives.
			for (int i = 0; i < tokens.Count - 3; i++)
			{
				string monthName = tokens[i].Value;
				string day = tokens[i + 1].Value;
				Token yearToken = tokens[i + 2];
				string year = yearToken.Value;
				DateTime date;
				if (ListingScanner_Unix.IsValidDate(monthName, day, year, out date))
				{
					index = i;
					end = yearToken.StartIndex + yearToken.Value.Length;
					return new DateTime?(date);
				}
			}
			return null;
		}
		private static DateTime? FindShortDate(List<Token> tokens, out int index, out int end)
		{
			index = -1;
			end = -1;
			// The bound Count - 2 likewise leaves at least one token after the year or time.
			for (int i = 0; i < tokens.Count - 2; i++)
			{
				string date = tokens[i].Value;
				Token yearToken = tokens[i + 1];
				DateTime result;
				if (ListingScanner_Unix.IsValidShortDate(date, yearToken.Value, out result))
				{
					index = i;
					end = yearToken.StartIndex + yearToken.Value.Length;
					return new DateTime?(result);
				}
			}
			return null;
		}
		private static DateTime? FindDateTime(List<Token> tokens, out int index, out int end)
		{
			index = -1;
			end = -1;
			for (int i = 0; i < tokens.Count - 2; i++)
			{
				string date = tokens[i].Value;
				Token timeToken = tokens[i + 1];
				DateTime result;
				if (ListingScanner_Unix.IsValidDateTime(date, timeToken.Value, out result))
				{
					index = i;
					end = timeToken.StartIndex + timeToken.Value.Length;
					return new DateTime?(result);
				}
			}
			return null;
		}
		/// <summary>
		/// Throws a plain Exception naming the three parts when they do not form a valid date.
		/// </summary>
		internal static DateTime ParseDate(string monthName, string day, string year)
		{
			DateTime result;
			if (ListingScanner_Unix.IsValidDate(monthName, day, year, out result))
			{
				return result;
			}
			throw new Exception(string.Format("Invalid Month \"{0}\", Last Seen/Year/Time \"{1}\" or Number \"{2}\" in DateTime found by scanner.", monthName, day, year));
		}
		private static bool IsValidDate(string monthName, string day, string year, out DateTime result)
		{
			bool useCurrentYear = false;
			int dateTimeYear;
			TimeSpan timeSpan = TimeSpan.Zero;
			// A value like 12:34 means this year at that time: TimeSpan.TryParse gives 12 hours 34
			// minutes, which is added after the date is parsed.
			if (year.Contains(":"))
			{
				dateTimeYear = DateTime.Now.Year;
				TimeSpan.TryParse(year, out timeSpan);
				useCurrentYear = true;
			}
			else if (!int.TryParse(year, out dateTimeYear))
			{
				result = DateTime.MinValue;
				return false;
			}
			// The month name is swapped through GetMonth before the invariant-culture formats are
			// applied.
			string month = GetMonth(monthName);
			bool valid = DateTime.TryParseExact(string.Format("{0} {1} {2}", month, day, dateTimeYear), ListingScanner_Unix.TimestampFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out result);
			if (useCurrentYear)
			{
				// A date later than today is moved back one year, so a December date parsed in
				// early January lands in the previous year.
				if (result > DateTime.Now.Date)
				{
					result = result.AddYears(-1);
				}
			}
			// The time is added even when parsing failed, but the false return tells callers to
			// ignore the result.
			result = result + timeSpan;
			return valid;
		}
		/// <summary>
		/// Handles the year or time the same way as IsValidDate, but joins the date token with the
		/// year unchanged and skips the month-name mapping.
		/// </summary>
		private static bool IsValidShortDate(string date, string year, out DateTime result)
		{
			bool useCurrentYear = false;
			int dateTimeYear;
			TimeSpan timeSpan = TimeSpan.Zero;
			if (year.Contains(":"))
			{
				dateTimeYear = DateTime.Now.Year;
				TimeSpan.TryParse(year, out timeSpan);
				useCurrentYear = true;
			}
			else if (!int.TryParse(year, out dateTimeYear))
			{
				result = DateTime.MinValue;
				return false;
			}
			DateTime parsed;
			bool valid = DateTime.TryParseExact(string.Format("{0} {1}", date, dateTimeYear), ListingScanner_Unix.TimestampFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed);
			if (useCurrentYear)
			{
				if (parsed > DateTime.Now.Date)
				{
					parsed = parsed.AddYears(-1);
				}
			}
			result = parsed + timeSpan;
			return valid;
		}
		private static bool IsValidDateTime(string yearMonthDay, string timeHourMin, out DateTime result)
		{
			// No year handling happens here: the two tokens are joined with a space and tried
			// against the formats directly.
			return DateTime.TryParseExact(yearMonthDay + " " + timeHourMin, ListingScanner_Unix.TimestampFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out result);
		}
		private static string GetMonth(string monthName)
		{
			// The name is upper-cased and looked up among the English three-letter abbreviations.
			// A hit is replaced by the Consts entry at the same position, and an unknown name is
			// returned upper-cased.
			monthName = monthName.ToUpperInvariant();
			List<string> names = new List<string>();
			names.Add("JAN");
			names.Add("FEB");
			names.Add("MAR");
			names.Add("APR");
			names.Add("MAY");
			names.Add("JUN");
			names.Add("JUL");
			names.Add("AUG");
			names.Add("SEP");
			names.Add("OCT");
			names.Add("NOV");
			names.Add("DEC");
			List<string> months = new List<string> { Consts.mes_0, Consts.mes_1, Consts.mes_2, Consts.mes_3, Consts.mes_4, Consts.mes_5, Consts.mes_6, Consts.mes_7, Consts.mes_8, Consts.mes_9, Consts.mes_10, Consts.mes_11 };
			int index = names.IndexOf(monthName);
			if (index == -1)
			{
				return monthName;
			}
			return months[index];
		}
	}
}
