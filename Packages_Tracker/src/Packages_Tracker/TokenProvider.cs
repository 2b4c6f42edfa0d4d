/*
 * Adapts a caller-supplied async token function to Kiota's IAccessTokenProvider. Each
 * GetAuthorizationTokenAsync call ignores the uri, extra context and cancellation token, and
 * returns the delegate's task for the scopes fixed at construction.
 */
using Microsoft.Kiota.Abstractions.Authentication;
using Microsoft.Identity.Client;

namespace Packages_Tracker
{
    public class TokenProvider : IAccessTokenProvider
    {
        private Func<string[], Task<string>> getTokenDelegate;
        private string[] scopes;

        public TokenProvider(Func<string[], Task<string>> getTokenDelegate, string[] scopes)
        {
            this.getTokenDelegate = getTokenDelegate;
            this.scopes = scopes;
        }

        public Task<string> GetAuthorizationTokenAsync(Uri uri, Dictionary<string, object> additionalAuthenticationContext = default, CancellationToken cancellationToken = default)
        {
            return getTokenDelegate(scopes);
        }

        public AllowedHostsValidator AllowedHostsValidator { get; }
    }
}
