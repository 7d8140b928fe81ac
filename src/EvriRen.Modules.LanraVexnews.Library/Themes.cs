using System.IO;
using System.Text.RegularExpressions;

namespace EvriRen.Modules.LanraVexnews.Library
{
    /// <summary>
    /// Reads facts of the module's theme and template files.
    /// </summary>
    public static class Themes
    {
        /// <summary>A template names its group in its first non-empty line: <c>&lt;!-- group: Name --&gt;</c>.</summary>
        private static readonly Regex GroupLine = new Regex(@"^\s*<!--\s*group\s*:\s*(?<name>.*?)\s*-->", RegexOptions.IgnoreCase);

        /// <summary>
        /// The template group that the template file declares in its first non-empty line; null
        /// when the file is missing or declares none.
        /// </summary>
        public static string getFileTemplateGroup(string physicalPath)
        {
            if (string.IsNullOrEmpty(physicalPath) || !File.Exists(physicalPath))
            {
                return null;
            }
            using (var reader = new StreamReader(physicalPath))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim().Length == 0)
                    {
                        continue;
                    }
                    Match match = GroupLine.Match(line);
                    return match.Success && match.Groups["name"].Value.Length > 0 ? match.Groups["name"].Value : null;
                }
            }
            return null;
        }
    }
}
