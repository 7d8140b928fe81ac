using System;
using System.IO;
using System.Web;
using System.Web.Hosting;

namespace EvriRen.Modules.LanraVexNews.FrameworkHelpers
{
    /// <summary>
    /// Checks on files the module ships.
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// True when WebP images may be offered: the probe image behind the address exists on
        /// this server and is not empty, and the text file beside it can be read. The address is
        /// an http(s) address of this site or a file address.
        /// </summary>
        public static bool CheckWebpImage(string absImageUrl, string physicalTxtPath)
        {
            string imagePath = LocalPath(absImageUrl);
            if (imagePath == null || !File.Exists(imagePath) || new FileInfo(imagePath).Length == 0)
            {
                return false;
            }
            if (string.IsNullOrEmpty(physicalTxtPath) || !File.Exists(physicalTxtPath))
            {
                return false;
            }
            try
            {
                using (var reader = File.OpenText(physicalTxtPath))
                {
                    reader.ReadToEnd();
                }
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>The file behind an absolute address, or null when it is not on this server.</summary>
        private static string LocalPath(string absUrl)
        {
            Uri uri;
            if (string.IsNullOrEmpty(absUrl) || !Uri.TryCreate(absUrl, UriKind.Absolute, out uri))
            {
                return null;
            }
            if (uri.IsFile)
            {
                return uri.LocalPath;
            }
            if ((uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps) || !HostingEnvironment.IsHosted)
            {
                return null;
            }
            try
            {
                return HostingEnvironment.MapPath(Uri.UnescapeDataString(uri.AbsolutePath));
            }
            catch (HttpException)
            {
                // The address lies outside this application.
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
    }
}
