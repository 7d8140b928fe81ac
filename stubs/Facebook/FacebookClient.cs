// Replacement for the Facebook client library (not the Facebook SDK itself): JSON serialization
// and the address of the login dialog, built from the arguments. No network call is made.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Facebook
{
    public class FacebookClient
    {
        private const string LoginDialogAddress = "https://www.facebook.com/dialog/oauth";

        /// <summary>The object as JSON.</summary>
        public string SerializeJson(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        /// <summary>
        /// The login dialog's address with the given parameters (an object's properties or a
        /// dictionary's entries) as its URL-encoded query, in their order. Empty parameters are
        /// left out, and so is client_secret, which belongs to the code exchange on the server and
        /// must not appear in a browser address.
        /// </summary>
        public Uri GetLoginUrl(object parameters)
        {
            var query = new List<string>();
            if (parameters != null)
            {
                foreach (JProperty property in JObject.FromObject(parameters).Properties())
                {
                    string value = property.Value.Type == JTokenType.String ? (string)property.Value
                        : property.Value.Type == JTokenType.Null ? null : property.Value.ToString(Formatting.None);
                    if (string.IsNullOrEmpty(value) || property.Name == "client_secret")
                    {
                        continue;
                    }
                    query.Add(Uri.EscapeDataString(property.Name) + "=" + Uri.EscapeDataString(value));
                }
            }
            return new Uri(query.Count == 0 ? LoginDialogAddress : LoginDialogAddress + "?" + string.Join("&", query));
        }
    }
}
