/*
 * Turns a demo activation code stored in the local machine registry into login settings. The code
 * is sent to a provisioning web API on a background task that is awaited for at most 5 seconds.
 * The server, user and password from the JSON reply are written into the connection settings. The
 * method returns true only for an HTTP 200 reply, and the out flags tell the caller whether the
 * host and login or the password still have to be entered.
 */
using System;
using System.Net;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using NLog;
using UccAPI;

namespace UcClient
{
    class UccDemoClientActivation
    {
        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Without an activation code, the method returns false with errorCode 0 and leaves the
        /// settings untouched, so callers can tell this case from a failed activation by the error
        /// code.
        /// </summary>
        internal static bool GetLoginCredentialsFromDemoActivationCode(UccConnectionSettings connectionSettings, out bool needsOptions, out bool needsPassword, out int errorCode, out string errorMessage)
        {
            needsOptions = true;
            needsPassword = true;

            errorCode = 0;
            errorMessage = string.Empty;

            string demoActivationCode = GetDemoActivationCode();
            if (string.IsNullOrEmpty(demoActivationCode))
                return false;

            string networkHost = string.Empty;
            string loginId = string.Empty;
            string plainPassword = string.Empty;
            int statusCode = 0;
            string httpResultMessage = string.Empty;
            // The task writes the captured locals, which are read only after Wait returns true. On
            // timeout the task keeps running, but the method returns at once without touching the
            // settings.
            bool completed = System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    try
                    {
                        string requestUri = "https://demo-provisioning.example/api/users/" + demoActivationCode;
                        var wc = new UccWebClient();
                        m_logger.Info("Request: " + requestUri);

                        var jsonDoc = Newtonsoft.Json.Linq.JObject.Parse(wc.DownloadString(requestUri));
                        if (jsonDoc == null)
                            return;
                        networkHost = jsonDoc["server"].ToString();
                        loginId = jsonDoc["user"].ToString();
                        plainPassword = jsonDoc["password"].ToString();

                        statusCode = (int)HttpStatusCode.OK;
                    }
                    catch (Exception e)
                    {
                        // Only a WebException with an HTTP response sets statusCode. Other
                        // failures, such as a missing JSON key, leave it at 0, and it falls into
                        // the default error branch.
                        var we = e as WebException;
                        var resp = we?.Response as HttpWebResponse;
                        if (resp != null)
                            statusCode = (int)resp.StatusCode;
                        httpResultMessage = we?.Message;
                        m_logger.ErrorException($"GetLoginCredentialsFromDemoActivationCode. Status code: {statusCode}, {httpResultMessage}", e);
                    }
                }).Wait(5000);
            if (!completed)
            {
                m_logger.Info("Timeout");
                errorCode = 10005;
                errorMessage = UccUtils.GetString("ErrorDemoClientProvisioningLocalTimeout");
                return false;
            }
            // Reached on success and on failure alike. After a failed request, the settings hold
            // empty strings or whatever fields were read before the error.
            connectionSettings.NetworkHost = networkHost;
            connectionSettings.LoginId = loginId;
            connectionSettings.SecurePassword = PasswordEncryption.StringToSecureString(plainPassword);
            needsOptions = (string.IsNullOrEmpty(connectionSettings.NetworkHost) || string.IsNullOrEmpty(connectionSettings.LoginId));
            needsPassword = string.IsNullOrEmpty(plainPassword);
            // 200 means success and 410 gets the activation error text. Any other code, including
            // 0 when no HTTP response came, gets the provisioning error with the WebException
            // message.
            switch (statusCode)
            {
                case (int)HttpStatusCode.OK:
                    break;
                case 410:
                    errorCode = 10005;
                    errorMessage = UccUtils.GetString("ErrorDemoClientActivation");
                    break;
                default:
                    errorCode = 10005;
                    errorMessage = string.Format(UccUtils.GetString("ErrorDemoClientProvisioning"), httpResultMessage);
                    break;
            }
            return errorCode == 0;
        }

        /// <summary>
        /// Tries the 64-bit registry view first and falls back to the default view. Any error or
        /// missing key returns an empty string, and a non-string value returns null; the caller
        /// treats both as no code.
        /// </summary>
        private static string GetDemoActivationCode()
        {
            RegistryKey localMachine64 = null;
            try
            {
                localMachine64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            }
            catch (Exception)
            {
            }
            if (localMachine64 == null)
            {
                try
                {
                    localMachine64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);
                }
                catch (Exception)
                {
                }
            }
            if (localMachine64 != null)
            {
                try
                {
                    RegistryKey key = localMachine64.OpenSubKey(@"SOFTWARE\CYTEREN\APP");
                    if (key != null)
                        return key.GetValue("DemoActivationCode", "") as string;
                }
                catch (Exception)
                {
                }
            }

            return "";
        }
    }
}
