/*
 * Manages the product licence. A server login, registration or refresh returns a licence key
 * string, which is stored in the current user's registry. On every read that key is RSA-decrypted
 * with the embedded public key and parsed from JSON into LicenceData. IsLoggedIn, IsProUser,
 * ActivationKey and ActivatedPlugins each decode the stored key afresh, and the LicenceKey setter
 * raises change notifications for the properties it lists. ActivationKey and ActivatedPlugins
 * return content only when the licence's MachineID equals this machine's Windows product id, and
 * decoding failures fall back to LicenceData.Blank instead of throwing.
 */
using DrareRa.Core.Utilities;
using DrareRa.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Microsoft.Win32;
using CommunityToolkit.Mvvm.ComponentModel;
using DrareRa.DataStructures.Database;
using NLog;

namespace DrareRa.ProActivation
{
    public sealed class ActivationManager : ObservableObject, IActivationManager
    {
        /// <summary>
        /// A PEM RSA public key that is handed to Encrypter.Decrypt. A stored key not produced with
        /// the matching private key fails to decrypt, and decoding then yields Blank.
        /// </summary>
        const String publicKey =
"-----BEGIN PUBLIC KEY-----\r\n" +
"MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEArCZ46IXABR6fUsxObXto\r\n" +
"mCI4i8O2HPFoAfFBvrwMakqSF3OZ/FcALOwh5pZXVM7b09GakwWnhqTR89s1gaDb\r\n" +
"F9DB5ddBLGd2kgrGAF+9hxSwzbYGY/2/JnlU4RDJNGD6+KUYdLIvczWMc43rhgQg\r\n" +
"uR+jBKJlC53X8loRVMd2TSwZycdJZL8EmF6SWC4WNlyp0ye6HlwkJIBWklgOHCLU\r\n" +
"LgZXkPQhirLF0qRDcUEiFvcm2rdHOxoy9ZWNVAf1+wLXgGt2qpr7a5o+oh4ejIGe\r\n" +
"PvUKlSRfXNP293MHtiy3HNIBIfb6uCELJ1sid1o1nbRlDczP+KNLv7sqGLfSqtPS\r\n" +
"0QIDAQAB\r\n" +
"-----END PUBLIC KEY-----\r\n";

        /// <summary>
        /// Only the reachability check uses the base address; each of the other addresses receives
        /// a form post.
        /// </summary>
        private const String baseURL = "https://licensing.example";
        private const String loginURL = "https://licensing.example/loginV2.php";
        private const String cookieLoginUrl = "https://licensing.example/loginUsingCookieV2.php";
        private const String registerURL = "https://licensing.example/registerV2.php";
        private const String updateLicenceURL = "https://licensing.example/updateLicenceV2.php";
        /// <summary>
        /// This path is under the current user's hive, so each Windows user account keeps its own
        /// licence key.
        /// </summary>
        private const String registryLicenceKeyKeyName = "HKEY_CURRENT_USER\\SOFTWARE\\DrareRa\\";
        private const String registryLicenceKeyValueName = "LicenceKey3";
        /// <summary>
        /// Set before the refresh request is sent, so it records the time of the last attempt
        /// rather than the last success.
        /// </summary>
        private DateTime lastLicenceCheck;
        private static Logger logger = LogManager.GetCurrentClassLogger();

        public Boolean IsLoggedIn
        {
            get
            {
                // Each Licence read decodes the registry key again, so this check can decrypt up
                // to three times. A missing or undecodable key gives Blank, whose empty
                // ActivationKey and MachineID make the result false.
                return Licence != null &&
                    Licence != LicenceData.Blank &&
                    !String.IsNullOrWhiteSpace(Licence.ActivationKey) &&
                    !String.IsNullOrWhiteSpace(Licence.MachineID);
            }
        }

        public DateTime LastLicenceCheck
        {
            get { return lastLicenceCheck; }
            private set { SetProperty(ref lastLicenceCheck, value); }
        }

        public String LicenceKey
        {
            // Registry.GetValue returns null when the key path is missing and the given default
            // when only the value is missing; the ?? turns both cases into an empty string.
            get { return ((String)Registry.GetValue(registryLicenceKeyKeyName, registryLicenceKeyValueName, "")) ?? ""; }
            set
            {
                // Writes straight through to the registry. Logout relies on this by storing an
                // empty string.
                Registry.SetValue(registryLicenceKeyKeyName, registryLicenceKeyValueName, value);
                // The listed properties all derive from the stored key, so bindings to them are
                // told to read again.
                OnPropertyChanged(nameof(LicenceKey));
                OnPropertyChanged(nameof(IsProUser));
                OnPropertyChanged(nameof(IsLoggedIn));
                OnPropertyChanged(nameof(ActivationKey));
            }
        }

        public LicenceData Licence
        {
            get
            {
                // Nothing is cached: each read decrypts and parses the stored key, returning Blank
                // on any failure.
                return decodeLicence();
            }
        }

        public Boolean IsProUser
        {
            get
            {
                LicenceData licenceData = decodeLicence();
                // DateTime comparison ignores Kind, so the licence's ExpirationDate is compared as
                // stored against UTC now.
                return CalculateIsProUser(licenceData, DateTime.UtcNow);
            }
        }

        public String ActivationKey
        {
            get
            {
                if (String.IsNullOrEmpty(LicenceKey))
                {
                    // There is no licence at all
                    return "";
                }

                LicenceData licenseData = decodeLicence();
                // A decoded licence whose MachineID differs, for example one copied from another
                // PC, yields an empty activation key.
                if (licenseData.MachineID == getMachineId())
                {
                    // This licence is for this machine
                    return licenseData.ActivationKey;
                }
                else
                {
                    // This licence is not for this machine
                    return "";
                }
            }
        }

        public String[] ActivatedPlugins
        {
            get
            {
                if (String.IsNullOrEmpty(LicenceKey))
                {
                    // There is no licence at all
                    return new String[] { };
                }

                LicenceData licenseData = decodeLicence();
                // A null Plugins list, as when the field is absent from the JSON, is returned as
                // an empty array, so callers can iterate without a null check.
                if (licenseData.MachineID == getMachineId() && licenseData.Plugins != null)
                {
                    // This licence is for this machine
                    return licenseData.Plugins;
                }
                else
                {
                    // This licence is not for this machine
                    return new String[] { };
                }
            }
        }

        private string getMachineId()
        {
            // Reads the Windows product id from the local machine hive, or an empty string when
            // the key or value is missing. It identifies the machine in every server request and
            // in the licence match.
            return (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductId", "") ?? "";
        }

        private string getMachineName()
        {
            return Environment.MachineName;
        }

        /// <summary>
        /// Registers an account for this machine and stores the returned key on success, which
        /// raises the licence change notifications. Any network or parse failure is logged and
        /// returned as a failed result carrying the exception message.
        /// </summary>
        public ActivateResults Register(string username, string email, string church)
        {
            try
            {
                // Send the log in information to the server and get the new key
                string serverResponse;
                using (WebClient myWebClient = new WebClient())
                {
                    NameValueCollection myQueryStringCollection = new NameValueCollection();
                    myQueryStringCollection.Add("username", username);
                    myQueryStringCollection.Add("email", email);
                    myQueryStringCollection.Add("church", church);
                    myQueryStringCollection.Add("machineID", getMachineId());
                    myQueryStringCollection.Add("machineName", getMachineName());

                    // UploadValues posts the collection as a form body and returns the raw
                    // response bytes, which are turned into text with the WebClient's configured
                    // encoding.
                    byte[] responseArray = myWebClient.UploadValues(registerURL, myQueryStringCollection);
                    serverResponse = myWebClient.Encoding.GetString(responseArray);
                }

                // If the body is the JSON literal null, the deserializer returns null, reading
                // ActivationSuccess then throws, and the catch turns that into a failed result.
                var activationResults = JsonConvert.DeserializeObject<ActivateResults>(serverResponse, new BooleanJsonConverter());
                if (activationResults.ActivationSuccess)
                {
                    LicenceKey = activationResults.LicenceKey;
                }
                return activationResults;
            }
            catch (Exception ex)
            {
                logger.Warn(ex, "Failed to register");
                return new ActivateResults() { ActivationSuccess = false, ErrorMessage = ex.Message };
            }
        }

        /// <summary>
        /// Uses the same flow as Register but with username and password. The field is spelled
        /// machineID here, as in Register, while the cookie login and the refresh send machineId.
        /// </summary>
        public ActivateResults Login(string username, string password)
        {
            try
            {
                // Send the log in information to the server and get the new key
                string serverResponse;
                using (WebClient myWebClient = new WebClient())
                {
                    // Create a data collection object and add data to it. Pass the data with the data
                    // collection object to UploadValues as query parameters.
                    NameValueCollection myQueryStringCollection = new NameValueCollection
                    {
                        { "username", username },
                        { "pass", password },
                        { "machineID", getMachineId() },
                        { "machineName", getMachineName() },
                    };

                    byte[] responseArray = myWebClient.UploadValues(loginURL, myQueryStringCollection);
                    serverResponse = myWebClient.Encoding.GetString(responseArray);
                }

                var activationResults = JsonConvert.DeserializeObject<ActivateResults>(serverResponse, new BooleanJsonConverter());
                if (activationResults.ActivationSuccess)
                {
                    LicenceKey = activationResults.LicenceKey;
                }
                return activationResults;
            }
            catch (Exception ex)
            {
                logger.Warn(ex, "Failed to Login");
                return new ActivateResults() { ActivationSuccess = false, ErrorMessage = ex.Message };
            }
        }

        /// <summary>
        /// Logs in with a session cookie sent as the Cookie header instead of credentials, then
        /// stores the returned key in the same way.
        /// </summary>
        public ActivateResults Login(Cookie cookie)
        {
            try
            {
                // Send the log in information to the server and get the new key
                string serverResponse;
                using (WebClient myWebClient = new WebClient())
                {
                    // Create request headers to validate with server
                    myWebClient.Headers.Add(HttpRequestHeader.Cookie, cookie.ToString());

                    // Create a data collection object and add data to it. Pass the data with the data
                    // collection object to UploadValues as query parameters.
                    NameValueCollection myQueryStringCollection = new NameValueCollection
                    {
                        { "machineId", getMachineId() },
                        { "machineName", getMachineName() }
                    };

                    byte[] responseArray = myWebClient.UploadValues(cookieLoginUrl, myQueryStringCollection);
                    serverResponse = myWebClient.Encoding.GetString(responseArray);
                }

                var activationResults = JsonConvert.DeserializeObject<ActivateResults>(serverResponse, new BooleanJsonConverter());
                if (activationResults.ActivationSuccess)
                {
                    LicenceKey = activationResults.LicenceKey;
                }
                // Logged whenever the request and parse don't throw, including when the server
                // reports ActivationSuccess false.
                logger.Info("User logged on using cookie");
                return activationResults;
            }
            catch (Exception ex)
            {
                logger.Warn(ex, "Failed to Login using cookie");
                return new ActivateResults() { ActivationSuccess = false, ErrorMessage = ex.Message };
            }
        }


        /// <summary>
        /// Refreshes the stored licence using the current licence's activation key, and returns
        /// LoginRequired early when no valid licence is stored. Only a successful refresh
        /// overwrites the registry key, so a failed refresh leaves the old licence in place.
        /// </summary>
        public async Task<ActivateResults> UpdateLicenceFromServerAsync()
        {
            if (!IsLoggedIn)
            {
                logger.Info("Licence not updated because FW isn't logged in ");
                return new ActivateResults() { ActivationSuccess = false, LoginRequired = true };
            }

            // A new HttpClient is created for each call because the overload below disposes the
            // client it receives.
            ActivateResults result = await UpdateLicenceFromServerAsync(
                Licence.ActivationKey,
                getMachineId(), getMachineName(),
                new HttpClient(), publicKey);
            if (result.ActivationSuccess)
            {
                this.LicenceKey = result.LicenceKey;
            }
            else
            {
                logger.Warn("Failed to update licence from server: " + result.ErrorMessage);
            }

            return result;
        }
        /// <summary>
        /// Performs the request and decoding without touching the registry, so it can be driven
        /// with a supplied client and key. It takes ownership of httpClient and disposes it, so a
        /// caller must not reuse it afterwards.
        /// </summary>
        public async Task<ActivateResults> UpdateLicenceFromServerAsync(
           string activationKey,
           string machineId,
           string machineName,
           HttpClient httpClient,
           string publicKey = publicKey)
        {
            try
            {
                logger.Info($"Updating licence from server");
                // Set before the request, so a failed or throwing attempt still updates
                // LastLicenceCheck.
                this.LastLicenceCheck = DateTime.Now;

                var content = new FormUrlEncodedContent(
                    new Dictionary<string, string>
                    {
                        { "activationKey", activationKey },
                        { "machineId", machineId },
                        { "machineName", machineName }
                    });
                HttpResponseMessage response;
                String newLicenceKey;
                // Both the status and the body are read before the client is disposed. The body is
                // kept for every status: it is decoded as the licence on 200 and logged on other
                // errors.
                using (httpClient)
                {
                    response = await httpClient.PostAsync(updateLicenceURL, content);
                    newLicenceKey = await response.Content.ReadAsStringAsync();
                }

                switch (response.StatusCode)
                {
                    case System.Net.HttpStatusCode.OK:
                        // DecodeLicence doesn't throw, so a body that can't be decrypted or parsed
                        // comes back as LicenceData.Blank in the result.
                        LicenceData newLicenceData = DecodeLicence(newLicenceKey, publicKey);
                        return new ActivateResults()
                        {
                            ActivationSuccess = true,
                            Licence = newLicenceData,
                            LicenceKey = newLicenceKey
                        };

                    case System.Net.HttpStatusCode.Unauthorized:            // Can't get the activation key to match the machine Id etc.
                        return new ActivateResults() { ActivationSuccess = false, LoginRequired = true, ErrorMessage = "Unable to update licence. Please log out and log back in again" };

                    default:
                        logger.Error("Web error updating licence", response.StatusCode, newLicenceKey);
                        return new ActivateResults() { ActivationSuccess = false, ErrorMessage = @"A web error occured when updating your licence. Please try again" };
                }
            }
            catch (HttpRequestException ex) when (ex.HResult == -2147467259)
            {
                // Reached only for an HttpRequestException with the HResult named in the filter,
                // and returned without logging. Every other exception falls to the general handler
                // below, which logs it.
                return new ActivateResults() { ActivationSuccess = false, ErrorMessage = "Unable to connect to license server. Please check your internet connection" };
            }
            catch (Exception ex)
            {
                logger.Error(ex, "RequestUpdatedLicenceFromServerAsync");
                return new ActivateResults() { ActivationSuccess = false, ErrorMessage = @"An unexpected error occured when updating your licence. Please try again" };
            }
        }

        /// <summary>
        /// An empty key makes ActivationKey and ActivatedPlugins return empty at once through their
        /// IsNullOrEmpty checks, and the setter announces the change to bindings.
        /// </summary>
        public void Logout()
        {
            LicenceKey = "";
        }

        private LicenceData decodeLicence()
        {
            return DecodeLicence(LicenceKey, publicKey);
        }

        /// <summary>
        /// Base64-decodes the key, decrypts it block by block with PKCS#1 RSA under the public key,
        /// then parses the UTF-8 JSON. A thrown error (bad base64, wrong key or bad JSON) and a
        /// JSON null result both become Blank, so callers never get null.
        /// </summary>
        public LicenceData DecodeLicence(string encryptedLicenceData, string publicKey = publicKey)
        {
            try
            {
                return JsonConvert.DeserializeObject<LicenceData>(
                    new Encrypter().Decrypt(encryptedLicenceData, publicKey), new BooleanJsonConverter())
                    ?? LicenceData.Blank;
            }
            catch (Exception ex)
            {
                logger.Warn(ex, @"Failed to process Licence Key");
            }

            return LicenceData.Blank;
        }

        /// <summary>
        /// A static reachability probe of the server's base address; it doesn't read or change the
        /// stored licence.
        /// </summary>
        public static Boolean CanConnectToFWActivationServer()
        {
            return WebUtilities.CheckConnection(baseURL);
        }

        /// <summary>
        /// Builds display labels: "DrareRa Pro" when the licence is current and pro, then one "type
        /// - name" entry for each plugin on this machine's licence. Plugins are listed without any
        /// date check, because ActivatedPlugins doesn't test expiry.
        /// </summary>
        public List<string> GetAvailableFeaturesList()
        {
            var feature = new List<string>();

            if (IsProUser)
                feature.Add("DrareRa Pro");

            foreach (var plugin in ActivatedPlugins)
            {
                feature.Add(PluginData.GetPluginType(plugin) + " - " + plugin);
            }

            return feature;
        }

        /// <summary>
        /// Expiry is strict: a licence expiring exactly at dateToCompare is already out of date,
        /// and null is never in date.
        /// </summary>
        public static Boolean IsInDate(LicenceData licenseData, DateTime dateToCompare)
        {
            if (licenseData == null)
            {
                return false;
            }
            else if (licenseData.ExpirationDate > dateToCompare)
            {
                // Licence is within expiration date
                return true;
            }
            else
            {
                // Licence has expired
                return false;
            }
        }
        /// <summary>
        /// Pro status needs an in-date licence and ProVersion true; for example, ProVersion true
        /// with yesterday's ExpirationDate gives false. IsInDate runs first, so licenseData is
        /// non-null when ProVersion is read.
        /// </summary>
        public static Boolean CalculateIsProUser(LicenceData licenseData, DateTime dateToCompare)
        {
            if (!IsInDate(licenseData, dateToCompare))
            {
                // Licence has expired
                return false;
            }
            else
            {
                return licenseData.ProVersion;
            }
        }

    }
}
