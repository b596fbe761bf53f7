/*
 * Creates a plugin order on a purchase server and then tracks the checkout through bindable flags.
 * The constructor that takes a short name builds the SKU and starts the request on the thread
 * pool. The server's reply is used as the checkout address and placed in Url after
 * HasRetrievedPaypalUrl is set. HasPaid turns on once Url reaches an order-received page, and any
 * failure sets ErrorOccured instead.
 */
using System;
using System.Collections.Specialized;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using DrareRa.DataStructures.Database;
using NLog;

namespace DrareRa.ViewModel
{
    public class PurchasePluginViewModel : BaseViewModel
    {
        /// <summary>
        /// The order-creation endpoint. The posted form and the reply format are handled in
        /// createOrderOnWebsite.
        /// </summary>
        private const string PURCHASE_URL = "https://purchases.example/purchaseItems.php";

        #region **Binding Properties

        private string url;

        public string Url
        {
            get
            {
                return url;
            }
            set
            {
                if (url == value)
                {
                    return;
                }
                url = value;
                OnPropertyChanged("Url");

                // Every new Url value is checked. Once it contains "checkout/order-received/",
                // HasPaid becomes true, and nothing in this class sets it back to false.
                if (url.Contains("checkout/order-received/"))
                {
                    HasPaid = true;
                }
            }
        }

        private bool hasRetrievedPaypalUrl;

        public bool HasRetrievedPaypalUrl
        {
            get
            {
                return hasRetrievedPaypalUrl;
            }
            set
            {
                SetProperty(ref hasRetrievedPaypalUrl, value, "HasRetrievedPaypalUrl");
            }
        }

        private bool hasLoadedPaypalUrl;

        public bool HasLoadedPaypalUrl
        {
            get
            {
                return hasLoadedPaypalUrl;
            }
            set
            {
                SetProperty(ref hasLoadedPaypalUrl, value, "HasLoadedPaypalUrl");
            }
        }

        private bool hasPaid;

        public bool HasPaid
        {
            get
            {
                return hasPaid;
            }
            set
            {
                SetProperty(ref hasPaid, value, "HasPaid");
            }
        }

        private bool errorOccured;

        public bool ErrorOccured
        {
            get
            {
                return errorOccured;
            }
            set
            {
                SetProperty(ref errorOccured, value, "ErrorOccured");
            }
        }

        #endregion

        #region **Commands

        /// <summary>
        /// One logger is shared by all instances.
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Starts no purchase, so every flag stays false and Url stays null.
        /// </summary>
        public PurchasePluginViewModel() { }

        /// <summary>
        /// Returns at once, and results arrive later through the flags and Url. The SKU is
        /// "PLUGIN_" plus the id that PluginData gives for the short name, so an id of 12 gives
        /// "PLUGIN_12". The activation key is read here, on the constructing thread, before the
        /// task starts.
        /// </summary>
        public PurchasePluginViewModel(string bibleId)
        {
            var bibleSKU = "PLUGIN_" + PluginData.GetPluginIdFromShortName(bibleId);
            var activationkey = DrareRaApp.Model.ActivationManager.ActivationKey;

            Task.Run(() => purchasePlugin(activationkey, bibleSKU));
        }

        /// <summary>
        /// Every failure path ends with ErrorOccured true: either a null or empty order address, or
        /// any exception from the request, which is logged first. On success HasRetrievedPaypalUrl
        /// is set before Url.
        /// </summary>
        private async Task purchasePlugin(string activationKey, string bibleSKU)
        {
            try
            {

                var url = await createOrderOnWebsite(activationKey, bibleSKU);
                if (string.IsNullOrEmpty(url))
                {
                    ErrorOccured = true;
                    return;
                }

                HasRetrievedPaypalUrl = true;
                Url = url;

            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ErrorOccured = true;
            }
        }

        /// <summary>
        /// Posts the activation key, the SKU as itemsCsv, and a new request GUID, then returns the
        /// reply body as the order address. The GUID appears in every log line for this call, which
        /// ties them together.
        /// </summary>
        private async Task<string?> createOrderOnWebsite(string userActivationKey, string pluginSKU)
        {
            var requestGuid = Guid.NewGuid().ToString();
            logger.Info("Purchasing plugin. Request GUID is {requestGuid}", requestGuid);
            string result;
            using (var client = new System.Net.WebClient())
            {
                var values = new NameValueCollection
                {
                    { "userActivationKey", userActivationKey },
                    {"itemsCsv", pluginSKU },
                    { "requestGuid", requestGuid }
                };

                // UploadValuesTaskAsync sends the values as a form POST. The reply bytes are then
                // decoded with the client's Encoding.
                var response = await client.UploadValuesTaskAsync(PURCHASE_URL, values);

                result = client.Encoding.GetString(response);
            }

            // Returns null for an empty reply or one starting with "ERROR:", and logs the full
            // error text. Any other text is returned as it is, without checking that it is an
            // address.
            if (string.IsNullOrEmpty(result))
            {
                logger.Warn("No purchase response recieved. Request GUID is  {requestGuid}", requestGuid);
                return null;
            }

            if (result.StartsWith("ERROR:"))
            {
                logger.Warn("Purchase response recieved. Request GUID is {requestGuid} \r\n response is {response}", requestGuid, result);
                return null;
            }

            logger.Debug("Purchase response recieved. Order created sucessfully. Request GUID is {requestGuid}", requestGuid);
            return result;
        }

        /// <summary>
        ///     Used for simulating successful payment.
        /// </summary>
        public RelayCommand SimulateSuccessfulPaymentCommand => new RelayCommand(() =>
        {
            // Sets the same flag that a completed checkout address would, without making any
            // request.
            HasPaid = true;
        });

        /// <summary>
        ///     Used for simulating an order creation error.
        /// </summary>
        public RelayCommand SimulateOrderCreationErrorCommand => new RelayCommand(() =>
        {
            // Sets the same error flag that a failed order would, without contacting the server.
            ErrorOccured = true;
        });
        #endregion
    }
}
