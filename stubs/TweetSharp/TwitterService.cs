// Replacement for the TweetSharp Twitter client library (not TweetSharp itself): the OAuth 1.0a
// sign-in steps the module's code calls. Twitter is an outside service, so no network call is
// made: request tokens are issued here and exchanged for access tokens here.
using System;
using System.Collections.Concurrent;
using System.Security.Cryptography;

namespace TweetSharp
{
    public class OAuthRequestToken
    {
        public string Token { get; set; }
        public string TokenSecret { get; set; }
        public bool OAuthCallbackConfirmed { get; set; }
    }

    public class OAuthAccessToken
    {
        public string Token { get; set; }
        public string TokenSecret { get; set; }
    }

    public class TwitterService
    {
        private const string AuthorizeAddress = "https://api.twitter.com/oauth/authorize";

        /// <summary>Request tokens issued and not yet exchanged: token → (consumer key, secret).</summary>
        private static readonly ConcurrentDictionary<string, Tuple<string, string>> IssuedRequestTokens =
            new ConcurrentDictionary<string, Tuple<string, string>>();

        private readonly string consumerKey;
        private readonly string consumerSecret;

        public TwitterService(string consumerKey, string consumerSecret)
        {
            this.consumerKey = consumerKey;
            this.consumerSecret = consumerSecret;
        }

        /// <summary>
        /// Issues a request token with a random token and secret; without the app's consumer key
        /// and secret the token is refused (empty token and secret).
        /// </summary>
        public OAuthRequestToken GetRequestToken()
        {
            if (string.IsNullOrEmpty(this.consumerKey) || string.IsNullOrEmpty(this.consumerSecret))
            {
                return new OAuthRequestToken { Token = string.Empty, TokenSecret = string.Empty };
            }
            var token = new OAuthRequestToken { Token = RandomValue(), TokenSecret = RandomValue(), OAuthCallbackConfirmed = true };
            IssuedRequestTokens[token.Token] = Tuple.Create(this.consumerKey, token.TokenSecret);
            return token;
        }

        /// <summary>
        /// Exchanges a request token and the PIN the user was shown for an access token. Given
        /// for a non-empty PIN and a request token issued to this app with its secret (each
        /// request token once); refused otherwise (empty token and secret).
        /// </summary>
        public OAuthAccessToken GetAccessToken(OAuthRequestToken requestToken, string verifier)
        {
            Tuple<string, string> issued;
            if (requestToken == null || string.IsNullOrEmpty(requestToken.Token) || string.IsNullOrWhiteSpace(verifier)
                || !IssuedRequestTokens.TryGetValue(requestToken.Token, out issued)
                || issued.Item1 != this.consumerKey || issued.Item2 != requestToken.TokenSecret
                || !IssuedRequestTokens.TryRemove(requestToken.Token, out issued))
            {
                return new OAuthAccessToken { Token = string.Empty, TokenSecret = string.Empty };
            }
            return new OAuthAccessToken { Token = RandomValue(), TokenSecret = RandomValue() };
        }

        /// <summary>The address where the user authorizes the app for the request token.</summary>
        public Uri GetAuthorizationUri(OAuthRequestToken requestToken)
        {
            return new Uri(AuthorizeAddress + "?oauth_token=" + Uri.EscapeDataString(requestToken.Token ?? string.Empty));
        }

        private static string RandomValue()
        {
            var bytes = new byte[20];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }
            return BitConverter.ToString(bytes).Replace("-", string.Empty).ToLowerInvariant();
        }
    }
}
