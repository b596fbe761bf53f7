/*
 * Drives the in-app shop browser: it starts at a store login URL that carries the activation key,
 * and it reacts to each URL change. Reaching the shop page marks it as loaded, and reaching the
 * order-received page refreshes the licence from the server. While the user is not logged in, each
 * navigation looks in the browser's cookie store for a login cookie to sign in with.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CefSharp;
using DrareRa.Libraries.CefSharpHelpers;


namespace DrareRa.ViewModel
{
	public class ShopWindowViewModel : BaseViewModel
    {
        public string StartUrl { 
        get { return $"https://store-site.example/loginUsingActivationKey.php?activationKey={Model?.ActivationManager?.ActivationKey}&redirect=shop"; } }

        private bool hasShopLoaded;
        public bool HasShopLoaded
        {
            get { return hasShopLoaded; }
            set { SetProperty(ref hasShopLoaded, value); }
        }

        private string url;
        public string Url {
            // Falls back to the start URL until the browser reports a navigation.
            get { return url ?? StartUrl; }
            set { SetProperty(ref url, value); }
        }

        private bool errorOccured;
        public bool ErrorOccured
        {
            get { return errorOccured; }
            set { SetProperty(ref errorOccured, value); }
        }

        public ShopWindowViewModel()
        {
            DisplayName = "Shop";
            PropertyChanged += ShopWindowViewModel_PropertyChanged;
        }

        private async void ShopWindowViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The handler listens to this object's own notifications, so every change to Url runs
            // these checks.
            if (e.PropertyName == "Url") {
				if (url.Contains("store-site.example/shop"))
					HasShopLoaded = true;

                if (url.Contains("store-site.example/checkout/order-received"))
                    await Model.ActivationManager.UpdateLicenceFromServerAsync();

                // Check for login if needed
                if (!Model.ActivationManager.IsLoggedIn)
                {
                    var cookie = await getWebsiteLoginCookie();
                    if (cookie != null)
                        Model.ActivationManager.Login(cookie);
                }
            }
        }


        public async Task<System.Net.Cookie> getWebsiteLoginCookie()
        {
            var allCookies = await Cef.GetGlobalCookieManager().VisitAllCookiesAsync();
            // Picks the first cookie on the store domain whose name starts with the login prefix;
            // the result is null when there is none.
            var cookie = allCookies.FirstOrDefault(cookie => cookie.Domain == "store-site.example" && cookie.Name.StartsWith("wordpress_logged_in"));
            return cookie?.ToSystemCookie();
        }
    }
}
