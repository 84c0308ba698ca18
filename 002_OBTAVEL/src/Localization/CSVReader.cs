/*
 * Parses CSV text into a list of rows, each a dictionary keyed by the header line's column names.
 * Fields split on commas outside double quotes and have their surrounding quotes and all
 * backslashes stripped. Values that parse become int or float; everything else stays a string.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace OBTAVEL.Localization
{
	public static class CSVReader
	{
		/// <summary>
		/// A comma matches only when an even number of quote characters follows it to the end of
		/// the line, so commas inside quoted fields are kept. For example, a,"b,c",d gives a, "b,c"
		/// and d.
		/// </summary>
		private const string SPLIT_RE = ",(?=(?:[^\"]*\"[^\"]*\")*(?![^\"]*\"))";
		/// <summary>
		/// \r\n is listed before \n and \r, so a CRLF ending counts as one break rather than two.
		/// </summary>
		private const string LINE_SPLIT_RE = @"\r\n|\n\r|\n|\r";

		public static List<Dictionary<string, object>> Read(string data)
		{
			char[] tr = { '"' };

			var list = new List<Dictionary<string, object>>();
			string[] lines = Regex.Split(data, LINE_SPLIT_RE);
			// Empty input, or a header with no data lines, gives an empty list.
			if (lines.Length <= 1)
			{
				return list;
			}

			string[] header = Regex.Split(lines[0], SPLIT_RE);
			for (int i = 1; i < lines.Length; i++)
			{

				string[] values = Regex.Split(lines[i], SPLIT_RE);
				// Skips any row whose first field is empty, which covers blank lines and the empty
				// piece after a trailing newline.
				if (values.Length == 0 || values[0] == "")
				{
					continue;
				}

				var entry = new Dictionary<string, object>();
				// Values beyond the header's width are dropped, and short rows yield fewer keys.
				for (int j = 0; j < header.Length && j < values.Length; j++)
				{
					string value = values[j];
					// Removes every leading and trailing quote and every backslash, so say \"hi\"
					// becomes say "hi".
					value = value.TrimStart(tr).TrimEnd(tr).Replace("\\", "");
	
					object finalValue = value;
					// int is tried first, so "42" stays an integer. The float parse uses the
					// invariant culture, so "4.5" and "1e3" parse the same on any locale.
					if (int.TryParse(value, out int n))
					{
						finalValue = n;
					}
					else
					{
						if (float.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f))
						{
							finalValue = f;
						}
					}

					entry[header[j]] = finalValue;
				}

				list.Add(entry);
			}

			return list;
		}
	}
}
