/*
 * Copies a CefSharp cookie's fields into a new System.Net.Cookie.
 */
using CefSharp;

namespace DrareRa.Libraries.CefSharpHelpers {
    public static class CookieExtensions {
        public static System.Net.Cookie ToSystemCookie(this CefSharp.Cookie cookie)
        {
            // A CefSharp cookie without an expiry gets DateTime.MaxValue, so the System.Net cookie
            // reads as never expiring.
            var systemCookie = new System.Net.Cookie
            {
                Domain = cookie.Domain,
                Expires = cookie.Expires.HasValue ? cookie.Expires.Value : DateTime.MaxValue,
                HttpOnly = cookie.HttpOnly,
                Name = cookie.Name,
                Path = cookie.Path,
                Secure = cookie.Secure,
                Value = cookie.Value
            };

            return systemCookie;
        }
    }
}
