/*
 * Works out which HTTP authentication scheme a server asked for and, after a failed web request,
 * fetches credentials through a caller-supplied delegate. The HandleUnauthorizedException
 * overloads all go through TryGetCredentials. TryGetCredentials calls IsUnauthorizedResponse and
 * invokes the delegate only when the response was HTTP 401. The overloads then either return those
 * credentials or assign them to the given SOAP proxy or WebClient.
 */
using System;
using System.Web.Services.Protocols;
using System.Net;

namespace MeldaRix
{
    public class AuthenticationTools
    {
        public delegate ICredentials GetCredentialsDelegate(Uri url, string authenticationType);
        public static string GetAuthenticationType(HttpWebResponse webResponse)
        {
            string authTypes = webResponse.Headers["WWW-Authenticate"];

            // A missing header, or any header that mentions NTLM, yields NTLM. Otherwise the first
            // space-separated token is taken, so 'Basic realm="x"' gives "Basic"; an empty header
            // also falls back to NTLM.
            if (authTypes == null || authTypes.Contains("NTLM"))
            {
                return "NTLM";
            }

            if (!String.IsNullOrEmpty(authTypes))
            {
                string[] headerValues = authTypes.Split(' ');
                if (headerValues.Length > 0)
                {
                    return headerValues[0];
                }
            }
            return "NTLM";
        }

        public static ICredentials HandleUnauthorizedException(WebException exception, string url,
                                                               GetCredentialsDelegate getCredentials)
        {
            ICredentials credentials;
            if (TryGetCredentials(exception, getCredentials, url,out credentials))
            {
                return credentials;
            }
            return null;
        }

        public static bool HandleUnauthorizedException(WebException exception, WebClientProtocol soapProtocol,
                                                      GetCredentialsDelegate getCredentials)
        {
            ICredentials credentials;
            if (TryGetCredentials(exception, getCredentials, soapProtocol.Url,out credentials ))
            {
                // Returns true whenever the response was a 401, and assigns whatever the delegate
                // returned.
                soapProtocol.Credentials = credentials;
                return true;
            }
            return false;
        }

        public static bool HandleUnauthorizedException(WebException exception, WebClient webClient, string url, GetCredentialsDelegate getCredentials)
        {
            ICredentials credentials;
            if (TryGetCredentials(exception, getCredentials, url,out credentials))
            {
                webClient.Credentials = credentials;
                return true;
            }
            return false;
        }

        private static bool TryGetCredentials(WebException exception, GetCredentialsDelegate getCredentials, string url, out ICredentials credentials)
        {
            string authenticationType;
            if (IsUnauthorizedResponse(exception, out authenticationType))
            {
                // The string url is parsed into a Uri here, so it must be an absolute URI.
                credentials = getCredentials(new Uri(url), authenticationType);
                return true;
            }
            credentials = null;
            return false;
        }

        public static bool IsUnauthorizedResponse(WebException exception, out string authenticationType)
        {
            // A failure with no HTTP response leaves this null and counts as not unauthorized,
            // reporting an empty scheme.
            HttpWebResponse webResponse = exception.Response as HttpWebResponse;
            if (webResponse != null && webResponse.StatusCode == HttpStatusCode.Unauthorized)
            {
                authenticationType = GetAuthenticationType(webResponse);
                return true;
            }
            authenticationType = string.Empty;
            return false;
        }
    }
}
