using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace EvriRen.Modules.LanraVexnews.Library
{
    /// <summary>
    /// Id lists in text form and small string checks.
    /// </summary>
    public static class StringHelpers
    {
        /// <summary>
        /// Joins the ids with the separator; an empty string for a null or empty list.
        /// </summary>
        public static string ToString(List<int> ids, char separator)
        {
            if (ids == null)
            {
                return string.Empty;
            }
            return string.Join(separator.ToString(), ids.Select(id => id.ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// The whole numbers in a separated list, in order; empty and non-numeric entries are
        /// skipped, and null gives an empty list.
        /// </summary>
        public static List<int> ToList(string text, char separator)
        {
            var ids = new List<int>();
            if (string.IsNullOrEmpty(text))
            {
                return ids;
            }
            foreach (string part in text.Split(separator))
            {
                int id;
                if (int.TryParse(part.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                {
                    ids.Add(id);
                }
            }
            return ids;
        }

        /// <summary>
        /// The text without the characters that would end or break a quoted JavaScript string
        /// or the script block around it: quotes, backslashes, angle brackets and control
        /// characters.
        /// </summary>
        public static string StripSpecialString(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            var sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                if (c == '"' || c == '\'' || c == '\\' || c == '<' || c == '>' || char.IsControl(c) || c == '\u2028' || c == '\u2029')
                {
                    continue;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Parses a member name or a number (ignoring case).
        /// </summary>
        public static bool TryParseEnum<T>(string text, out T value) where T : struct
        {
            if (!string.IsNullOrWhiteSpace(text) && Enum.TryParse(text.Trim(), true, out value))
            {
                return true;
            }
            value = default(T);
            return false;
        }

        /// <summary>
        /// Parses a whole number that fits an SQL int column.
        /// </summary>
        public static bool ConvertToIntSql(string text, out int value)
        {
            value = 0;
            return !string.IsNullOrWhiteSpace(text)
                && int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.CurrentCulture, out value);
        }
    }
}
