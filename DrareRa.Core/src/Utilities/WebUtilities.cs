/*
 * Gathers static web helpers. They set up TLS 1.2 with a certificate check that passes only
 * certificates without policy errors, and test whether a string is an absolute http, https or ftp
 * URI. They find the default browser executable in the Windows registry, which OpenURLinBrowser
 * then starts with a URL. They also probe URLs for content type, reachability and file name. The
 * browser lookup tries the user's per-protocol choice first and falls back to the HTTP class
 * command.
 */
using NLog;
using System;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Win32;

namespace DrareRa.Core.Utilities
{
    public static class WebUtilities
    {
        static NLog.Logger logger = LogManager.GetCurrentClassLogger();

        public static void SetupSecureConnections()
        {
            // Added with +=, so calling this more than once registers the handler again rather
            // than replacing it.
            ServicePointManager.ServerCertificateValidationCallback += new
                RemoteCertificateValidationCallback(validateRemoteCertificate);
            // Assigns rather than combining flags, so Tls12 becomes the only protocol enabled for
            // ServicePointManager connections.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }

        private static bool validateRemoteCertificate(object sender, X509Certificate cert,
                    X509Chain chain, SslPolicyErrors error)
        {
            // Any policy error, such as a name mismatch or an untrusted chain, rejects the
            // connection after the subject is logged.
            if (error == SslPolicyErrors.None)
            {
                return true;
            }
            logger.Warn("X509Certificate [{0}] Policy Error: '{1}'", cert.Subject, error.ToString());
            return false;
        }

        // Thanks: http://stackoverflow.com/questions/127863/how-to-determine-if-a-string-is-a-valid-url
        public static bool UriIsWebBased(this string path)
        {
            Uri uri;
            // The boolean result is ignored; uri is left null on failure, which the check below
            // catches, and relative input like "docs/a.txt" fails because Absolute is required.
            Uri.TryCreate(path, UriKind.Absolute, out uri);
            if (uri == null)
            {
                return false;
            }
            return uri.Scheme == Uri.UriSchemeHttp ||
                uri.Scheme == Uri.UriSchemeHttps ||
                uri.Scheme == Uri.UriSchemeFtp;
        }

        private static string cleanBrowserPath(string browserCommand)
        {
            // For a command like "C:\Program Files\b.exe" -- "%1", the split yields an empty first
            // element, then the path, then the arguments, so parts[1] is the executable.
            var parts = browserCommand.Split('\"');
            // An unquoted path gives a single element, so the command is returned as it is.
            return parts.Length > 1 ? parts[1] : browserCommand;
        }

        public static string GetDefaultBrowserPath()
        {
            // The UserChoice subkey under this path holds the ProgId chosen for http links.
            var keyStr = @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http";
            var command = @"\shell\open\command";
            string s;
            try
            {
                RegistryKey userChoiceKey = Registry.CurrentUser.OpenSubKey(keyStr + @"\UserChoice", false);
                if (userChoiceKey == null)
                {
                    // Without UserChoice, the command registered for the HTTP class is used, then
                    // the http association key itself; GetValue(null) reads the key's default
                    // value, the command line.
                    var browserKey = Registry.ClassesRoot.OpenSubKey(@"HTTP\shell\open\command");
                    if (browserKey == null)
                    {
                        browserKey = Registry.CurrentUser.OpenSubKey(keyStr, false);
                    }
                    var fallbackBrowserPath = cleanBrowserPath(browserKey.GetValue(null) as string);
                    browserKey.Close();
                    return fallbackBrowserPath;
                }
                // The ProgId is joined with \shell\open\command to reach that class's launch
                // command under HKEY_CLASSES_ROOT.
                string progId = (userChoiceKey.GetValue("ProgId").ToString());
                userChoiceKey.Close();
                string path = progId + command;

                RegistryKey progIdKey = Registry.ClassesRoot.OpenSubKey(path, false);

                string browserPath = cleanBrowserPath(progIdKey.GetValue(null) as string);
                progIdKey.Close();
                return browserPath;

            }
            catch (Exception exp)
            {
                logger.Warn("Could not get default browser path", "Error", exp);
                // Any failure, such as a missing key or value, yields an empty string instead of
                // an exception.
                s = "";
            }
            return s;
        }

        public static void OpenURLinBrowser(string url)
        {
            var proc = new System.Diagnostics.Process();
            // The executable comes from the registry lookup, so the URL is handed straight to that
            // browser process.
            proc.StartInfo.FileName = GetDefaultBrowserPath();
            // Quoted so the url is passed as one argument even with spaces in it.
            proc.StartInfo.Arguments = "\"" + url.Replace("\"", "\\\"") + "\"";
            proc.Start();
        }

        #region web connection utilities

        public static string GetMimeType(this string url)
        {
            System.Uri uri;
            // Same scheme rule as UriIsWebBased, repeated here so the parsed uri can be reused for
            // the request.
            var result = System.Uri.TryCreate(url, UriKind.Absolute, out uri) &&
                    (uri.Scheme == Uri.UriSchemeHttp
                    || uri.Scheme == Uri.UriSchemeHttps
                    || uri.Scheme == Uri.UriSchemeFtp);
            if (!result)
            {
                return null;
            }
            try
            {
                // Ftp URIs pass the check above but create an FtpWebRequest, so they return null
                // here.
                if (WebRequest.Create(uri) is not HttpWebRequest webRequest)
                {
                    return null;
                }
                webRequest.Timeout = 10000;
                // HEAD fetches only headers, so Content-Type is read without the body, within a 10
                // second timeout.
                webRequest.Method = "HEAD";
                if (webRequest.GetResponse() is not HttpWebResponse webResponse)
                {
                    return null;
                }
                return webResponse.ContentType;
            }
            catch (WebException wex)
            {
                // Only WebException is caught; other exceptions from the request reach the caller.
                logger.Warn(wex.ToString());
                return null;
            }
        }

        public static bool CheckConnection(String url)
        {
            try
            {
                // The cast and request sit inside the try, so a non-HTTP or malformed URL, a
                // timeout or an error status all end in false.
                var webRequest = (HttpWebRequest)WebRequest.Create(url);
                webRequest.Timeout = 5000;
                // Sends the current user's default network credentials for servers that ask for
                // Windows authentication.
                webRequest.Credentials = CredentialCache.DefaultNetworkCredentials;

                using var webResponse = (HttpWebResponse)webRequest.GetResponse();
                // Only 200 counts; other success codes such as 204 return false.
                if (webResponse.StatusCode == HttpStatusCode.OK)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Any absolute http base would do: it only lets relative input be resolved into a Uri that
        /// has a LocalPath.
        /// </summary>
        private static readonly Uri someBaseUri = new("http://canbeanything");

        public static string GetFileNameFromUrl(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri))
                uri = new Uri(someBaseUri, url);

            return System.IO.Path.GetFileName(uri.LocalPath);
        }

        #endregion
    }
}
