using System.Collections;
using System.Collections.Generic;
using System.Web;

namespace EvriRen.Modules.LanraVexnews.Library
{
    /// <summary>
    /// The module's entries in the ASP.NET cache. News lists are cached under keys that start
    /// with "LanraVexNews_{portalId}_", the rotator's under "LanraVexNewsRotator_{portalId}_".
    /// </summary>
    public static class edsCacheManager
    {
        private const string NewsKeyPrefix = "LanraVexNews_";
        private const string RotatorKeyPrefix = "LanraVexNewsRotator_";

        /// <summary>
        /// Removes the cached news and rotator entries of one portal, so the next view reads the
        /// saved settings.
        /// </summary>
        public static void ClearNewsAndRotatorCacheByPortal(int portalId)
        {
            string newsPrefix = NewsKeyPrefix + portalId + "_";
            string rotatorPrefix = RotatorKeyPrefix + portalId + "_";
            var keys = new List<string>();
            foreach (DictionaryEntry entry in HttpRuntime.Cache)
            {
                string key = entry.Key as string;
                if (key != null && (key.StartsWith(newsPrefix) || key.StartsWith(rotatorPrefix)))
                {
                    keys.Add(key);
                }
            }
            foreach (string key in keys)
            {
                HttpRuntime.Cache.Remove(key);
            }
        }
    }
}
