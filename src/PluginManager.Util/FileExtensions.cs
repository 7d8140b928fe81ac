using System;
using System.Collections.Generic;

namespace PluginManager.Util
{
    /// <summary>
    /// File extensions by kind, with the leading dot, compared without regard to case.
    /// </summary>
    public static class FileExtensions
    {
        /// <summary>Extensions of HTML template files.</summary>
        public static readonly HashSet<string> HtmlExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { ".html", ".htm" };
    }
}
