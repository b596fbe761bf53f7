using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Threading.Tasks;

namespace DrareRa.ProActivation
{
    /// <summary>
    /// Holds the licence state; property changes are raised so the UI can follow login and licence
    /// status.
    /// </summary>
    public interface IActivationManager : INotifyPropertyChanged
    {
        /// <summary>
        /// Names of the plugins that the current licence enables.
        /// </summary>
        string[] ActivatedPlugins { get; }

        /// <summary>
        /// Gets the automatic activation key. When this is set, the manager will attempt to automatically
        /// activate with the server, using machine ID as the other parameter.
        /// </summary>
        string ActivationKey { get; }

        /// <summary>
        /// Gets whether the current user is registered.
        /// </summary>
        bool IsLoggedIn { get; }

        /// <summary>
        /// True if local Cookie represents a registered user.
        /// </summary>
        bool IsProUser { get; }

        /// <summary>
        /// Gets the date of the last time the license information was verified.
        /// </summary>
        DateTime LastLicenceCheck { get; }

        /// <summary>
        /// Gets the current license.
        /// </summary>
        LicenceData Licence { get; }

        /// <summary>
        /// The licence key that has been entered.
        /// </summary>
        string LicenceKey { get; set; }

        /// <summary>
        /// Decodes an encryptedLicenceData string into a LicenceData object.
        /// </summary>
        /// <param name="encryptedLicenceData">The encrypted licence data.</param>
        /// <param name="publicKey">
        /// Defaults to the built-in licence public key. Only in rare cases should one normally bother to change this too
        /// unless we change encryption keys in the future.
        /// </param>
        LicenceData DecodeLicence(string encryptedLicenceData, string publicKey = "-----BEGIN PUBLIC KEY-----\r\nMIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEArCZ46IXABR6fUsxObXto\r\nmCI4i8O2HPFoAfFBvrwMakqSF3OZ/FcALOwh5pZXVM7b09GakwWnhqTR89s1gaDb\r\nF9DB5ddBLGd2kgrGAF+9hxSwzbYGY/2/JnlU4RDJNGD6+KUYdLIvczWMc43rhgQg\r\nuR+jBKJlC53X8loRVMd2TSwZycdJZL8EmF6SWC4WNlyp0ye6HlwkJIBWklgOHCLU\r\nLgZXkPQhirLF0qRDcUEiFvcm2rdHOxoy9ZWNVAf1+wLXgGt2qpr7a5o+oh4ejIGe\r\nPvUKlSRfXNP293MHtiy3HNIBIfb6uCELJ1sid1o1nbRlDczP+KNLv7sqGLfSqtPS\r\n0QIDAQAB\r\n-----END PUBLIC KEY-----\r\n");

        /// <summary>
        /// Features open to the current licence.
        /// </summary>
        List<string> GetAvailableFeaturesList();

        /// <summary>
        /// Login or activate with a new username and password.
        /// If username or password is an empty string, an anonymous login (if currently necessary) is performed instead,
        /// using the saved login.
        /// </summary>
        [SuppressMessage("Design", "CA1054:URI-like parameters should not be strings", Justification = "Rare server communication")]
        ActivateResults Login(string username, string password);

        /// <summary>
        /// Log in automatically to a known account.
        /// </summary>
        /// <param name="cookie">Last login cookie.</param>
        /// <returns></returns>
        ActivateResults Login(System.Net.Cookie cookie);

        /// <summary>
        /// Ends the current login.
        /// </summary>
        void Logout();

        /// <summary>
        /// Register a new account. Register returns login cookie if successful.
        /// Use the cookie with Login function to login.
        /// </summary>
        /// <returns>Returns ActivateResults object.</returns>
        [SuppressMessage("Design", "CA1054:URI-like parameters should not be strings", Justification = "Rare server communication")]
        ActivateResults Register(string username, string email, string church);

        /// <summary>
        /// Updates the licence from the server.
        /// </summary>
        /// <param name="activationKey"></param>
        /// <param name="machineId"></param>
        /// <param name="machineName"></param>
        /// <param name="httpClient"></param>
        /// <param name="publicKey">
        /// Defaults to the built-in licence public key. Only in rare cases should one normally bother to change this too
        /// unless we change encryption keys in the future
        /// </param>
        /// <returns></returns>
        Task<ActivateResults> UpdateLicenceFromServerAsync(string activationKey, string machineId, string machineName, HttpClient httpClient, string publicKey = "-----BEGIN PUBLIC KEY-----\r\nMIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEArCZ46IXABR6fUsxObXto\r\nmCI4i8O2HPFoAfFBvrwMakqSF3OZ/FcALOwh5pZXVM7b09GakwWnhqTR89s1gaDb\r\nF9DB5ddBLGd2kgrGAF+9hxSwzbYGY/2/JnlU4RDJNGD6+KUYdLIvczWMc43rhgQg\r\nuR+jBKJlC53X8loRVMd2TSwZycdJZL8EmF6SWC4WNlyp0ye6HlwkJIBWklgOHCLU\r\nLgZXkPQhirLF0qRDcUEiFvcm2rdHOxoy9ZWNVAf1+wLXgGt2qpr7a5o+oh4ejIGe\r\nPvUKlSRfXNP293MHtiy3HNIBIfb6uCELJ1sid1o1nbRlDczP+KNLv7sqGLfSqtPS\r\n0QIDAQAB\r\n-----END PUBLIC KEY-----\r\n");

        /// <summary>
        /// Overload that takes no arguments and relies on the manager's stored activation values.
        /// </summary>
        [SuppressMessage("Design", "CA1054:URI-like parameters should not be strings", Justification = "Rare server communication")]
        Task<ActivateResults> UpdateLicenceFromServerAsync();
    }
}
