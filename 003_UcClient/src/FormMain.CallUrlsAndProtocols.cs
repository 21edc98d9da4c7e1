/*
 * Turns a caller number into call-response actions and wires the client into the Windows desktop.
 * TriggerCallUrlAction converts the number into three formats and fills them into a link's
 * placeholders. It then runs the result as a started process, a background web request, a command
 * line or an embedded browser or doorline panel. Other members write URL protocol, Send To and IM
 * provider entries under the current user's registry hive and reset conflicting user choices. The
 * rest pick a camera or monitor before starting video on a call, and build the queue menu items
 * whose checked state follows their widget panels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UccAPI;
using System.IO;
using NLog;
using Newtonsoft.Json;

namespace UcClient
{
    public partial class FormMain : DevExpress.XtraEditors.XtraForm, System.ComponentModel.INotifyPropertyChanged
    {
        public static bool EnableNeon = false;
        
        /// <summary>
        /// Shared by every method here; most registry and process failures are caught and logged
        /// through it rather than rethrown, so a failed integration step never stops the form.
        /// </summary>
        private static NLog.Logger m_logger = LogManager.GetCurrentClassLogger();
        private static bool m_DisplayedWarningForMissingPlantronicsHub = false;
        private static bool m_DisplayedWarningForMicrophonePrivacySettings = false;

        /// <summary>
        /// Immutable value type: the two timestamps are converted once, at construction, by
        /// TimeUtils into local DateTime values, and the getter-only properties keep them fixed
        /// afterwards.
        /// </summary>
        private struct NeonUpdateInfo
        {
            public string Id { get; }
            public DateTime Start { get; }
            public DateTime End { get; }

            public NeonUpdateInfo(string id, long startTimestamp, long endTimestamp)
            {
                Id = id;
                Start = TimeUtils.JavaTimeStampToLocalDateTime(startTimestamp);
                End = TimeUtils.JavaTimeStampToLocalDateTime(endTimestamp);
            }
        }

        /// <summary>
        /// Voicemail, monitor and fax overloads only pick the number from their entry (voicemail
        /// and fax use PhoneNumber, monitor uses CallbackNumber) and mark it as user input before
        /// delegating.
        /// </summary>
        internal void TriggerCallUrlAction(UccVoicemailListEntry uccVoicemailListEntry, UccWebLink webLink)
        {
            var callerId = uccVoicemailListEntry.PhoneNumber;
            TriggerCallUrlAction(callerId, webLink, UccPhoneNumberSource.IsUserInput);
        }
        
        internal void TriggerCallUrlAction(UccMonitorListEntry uccMonitorListEntry, UccWebLink webLink)
        {
            var callerId = uccMonitorListEntry.CallbackNumber;
            TriggerCallUrlAction(callerId, webLink, UccPhoneNumberSource.IsUserInput);
        }
        
        internal void TriggerCallUrlAction(UccFaxListEntry uccFaxListEntry, UccWebLink webLink)
        {
            var callerId = uccFaxListEntry.PhoneNumber;
            TriggerCallUrlAction(callerId, webLink, UccPhoneNumberSource.IsUserInput);
        }
        
        /// <summary>
        /// Builds the final target from the link's CallResponseUrl, then dispatches on the link
        /// flags in a fixed priority: external browser first, then web request, then command line,
        /// and an embedded panel when none is set. callEgg and closePanelOnCallEggTermination only
        /// matter for the embedded panel branch.
        /// </summary>
        internal void TriggerCallUrlAction(string callerId, UccWebLink webLink, UccPhoneNumberSource phoneNumberSource, VisualCallEgg callEgg = null, bool closePanelOnCallEggTermination = false)
        {
            m_logger.Info("Caller id: {0}, URL: {1}, source: {2}", callerId, webLink.CallResponseUrl, phoneNumberSource);
            string phoneNumberLocalCallLongFormat;
            string phoneNumberLocalCallShortFormat;
            string phoneNumberForeignCallFormat;
            // Fills the long local, short local and foreign (canonical) formats that map to the
            // three placeholders below.
            _serverConnection.ConvertPhoneNumber(callerId, phoneNumberSource, out phoneNumberLocalCallLongFormat, out phoneNumberLocalCallShortFormat, out phoneNumberForeignCallFormat);
            // For process targets every format is stripped of whitespace, control and shell
            // characters before substitution, so a number cannot split into extra arguments or add
            // operators such as & or |.
            if (webLink.ExecuteAsCommandLine || webLink.ShowInExternalBrowser)
            {
                phoneNumberLocalCallLongFormat = RemoveCommandLineDelimiters(phoneNumberLocalCallLongFormat);
                phoneNumberLocalCallShortFormat = RemoveCommandLineDelimiters(phoneNumberLocalCallShortFormat);
                phoneNumberForeignCallFormat = RemoveCommandLineDelimiters(phoneNumberForeignCallFormat);
            }
            var url = webLink.CallResponseUrl;
            // Placeholders are plain text replacements and all occurrences are replaced;
            // "$(callerid)" does not match inside "$(calleridNational)" because its closing
            // parenthesis comes right after "callerid".
            var replacedUrl = url.Replace("$(callerid)", phoneNumberLocalCallLongFormat);
            replacedUrl = replacedUrl.Replace("$(calleridNational)", phoneNumberLocalCallShortFormat);
            // Only the canonical format is percent-encoded, and only for non command-line targets,
            // because a literal + in a URL query can be read as a space; "+49301234" becomes
            // "%2B49301234".
            if (!webLink.ExecuteAsCommandLine)
            {
                phoneNumberForeignCallFormat = phoneNumberForeignCallFormat.Replace("+", "%2B");
            }
            replacedUrl = replacedUrl.Replace("$(calleridCanonical)", phoneNumberForeignCallFormat);
            
            try
            {
                // A target starting with a quote is split into program and arguments:
                // "\"C:\\a.exe\" -n 1" gives processParam C:\a.exe and programParam " -n 1". With
                // no closing quote the whole string, quote included, stays the program; with the
                // closing quote last, the arguments stay empty.
                var processParam = replacedUrl;
                var programParam = string.Empty;
                if (replacedUrl.StartsWith("\""))
                {
                    var idx = replacedUrl.IndexOf("\"", 1);
                    if (idx != -1)
                    {
                        processParam = replacedUrl.Substring(1, idx - 1);
                        if (replacedUrl.Length != idx + 1)
                        {
                            programParam = replacedUrl.Substring(idx + 1);
                        }
                    }
                }
                // The arguments overload is only used when the quoted form produced arguments;
                // otherwise the whole target string is passed to Process.Start.
                if (webLink.ShowInExternalBrowser)
                {
                    if (!string.IsNullOrEmpty(programParam))
                    {
                        m_logger.Info("Start process (external browser): {0} with parameter {1}", processParam, programParam);
                        System.Diagnostics.Process.Start(processParam, programParam);
                    }
                    else
                    {
                        m_logger.Info("Start process (external browser): {0}", processParam);
                        System.Diagnostics.Process.Start(processParam);
                    }
                }
                else if (webLink.ExecuteAsWebRequest)
                {
                    // The request runs on a task the caller does not wait on, so the UI thread is
                    // not blocked; the response is only logged at debug level and errors are
                    // caught inside the task because nothing observes it.
                    System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            var webClient = new UccWebClient();
                            m_logger.Info("Request: {0}", replacedUrl);
                            var result = webClient.DownloadString(replacedUrl);
                            m_logger.Debug("Result: {0}", result);
                        }
                        catch (Exception ex)
                        {
                            m_logger.ErrorException("Execute as web request", ex);
                        }
                    });
                }
                else if (webLink.ExecuteAsCommandLine)
                {
                    // The window is normal by default; ExecuteHidden switches to no window and
                    // hidden style together.
                    var startInfo = new System.Diagnostics.ProcessStartInfo(processParam, programParam)
                    {
                        WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal
                    };
                    if (webLink.ExecuteHidden)
                    {
                        startInfo.CreateNoWindow = true;
                        startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                    }

                    m_logger.Info("Start process: {0} with param {1}. Hidden: {2}", processParam, programParam, webLink.ExecuteHidden);
                    var process = System.Diagnostics.Process.Start(startInfo);
                    // Process.Start can return null when no new process is started, so the id is
                    // logged as "-" in that case.
                    m_logger.Debug("Process started with ID {0}", process != null ? process.Id.ToString() : "-");
                }
                else
                {
                    // The doorline or browser helper reports through canBeMadeVisible whether the
                    // widget and its parent form should be shown now.
                    DevExpress.XtraEditors.XtraUserControl widget = null;
                    bool canBeMadeVisible;
                    
                    if (webLink.IsDoorline)
                    {
                        m_logger.Info("Show doorline: {0}", replacedUrl);
                        widget = ShowDoorline(replacedUrl, webLink.ContentGuid, webLink.Name, out canBeMadeVisible, true);
                    }
                    else
                    {
                        m_logger.Info("Show browser: {0}", replacedUrl);
                        widget = ShowWebBrowser(replacedUrl, webLink.Url, webLink.ContentGuid, webLink.Name, webLink.SuppressScriptErrors, webLink.AllowNavigation, webLink.UseChromium, true, out canBeMadeVisible);
                    }

                    if (canBeMadeVisible)
                    {
                        ShowWidgetAndItsParentForm(widget, false);
                    }
                    // Registers the panel against the call so it can be closed when the call ends;
                    // the ContainsKey check keeps the first panel per call and avoids the
                    // duplicate-key exception of Add.
                    if (closePanelOnCallEggTermination)
                    {
                        if (!m_callResponsePanelsToBeClosedAfterCall.ContainsKey(callEgg))
                        {
                            m_callResponsePanelsToBeClosedAfterCall.Add(callEgg, widget);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Covers quote parsing, process start and panel creation; the failure is logged
                // and the action is dropped.
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Removes whitespace, control characters and the characters " &amp; | &lt; &gt; ^, keeping
        /// everything else in order; "+49 30 123&amp;x" becomes "+4930123x". Null or empty input is
        /// returned unchanged.
        /// </summary>
        private static string RemoveCommandLineDelimiters(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            var sb = new StringBuilder(value.Length);
            foreach (var c in value)
            {
                if (char.IsWhiteSpace(c) || char.IsControl(c) || c == '"' || c == '&' || c == '|' || c == '<' || c == '>' || c == '^')
                {
                    continue;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Keeps the stored order of links flagged ShowInCallMenu. Returns null, not an empty list,
        /// when no link matches or no links are loaded, so callers must test for null.
        /// </summary>
        internal List<UccWebLink> GetCallResponseUrlsForCallMenu()
        {
            List<UccWebLink> uccWebLinks = null;
            if (m_callActionUrls != null && m_callActionUrls.Links != null)
            {
                foreach (var ual in m_callActionUrls.Links)
                {
                    if (ual.ShowInCallMenu)
                    {
                        if (uccWebLinks == null)
                        {
                            uccWebLinks = new List<UccWebLink>();
                        }
                        uccWebLinks.Add(ual);
                    }
                }
            }
            return uccWebLinks;
        }

        /// <summary>
        /// Protocols are registered first and the user choices reset afterwards, so a choice that
        /// was cleared falls back to the registration written here. The "cyteren.*" names are
        /// never reset, because they are the ProgIds that the reset keeps.
        /// </summary>
        private void ConfigureProtocols()
        {
            // The four phone protocols pass the clicked URL under the PHONENUMBER switch; the two
            // meeting protocols use the NEONURL switch instead, so the started program can tell
            // the kinds apart.
            ConfigureProtocol("callto", "CallTo Protocol", "PHONENUMBER");
            ConfigureProtocol("tel", "Tel Protocol", "PHONENUMBER");
            ConfigureProtocol("phone", "Phone Protocol", "PHONENUMBER");
            ConfigureProtocol("sip", "SIP URI Protocol", "PHONENUMBER");
            ConfigureProtocol("cyteren.callto", "CallTo Protocol", "PHONENUMBER");
            ConfigureProtocol("neonapp", "NEON Videomeeting Protocol", "NEONURL");
            ConfigureProtocol("cyteren.neonapp", "NEON Videomeeting Protocol", "NEONURL");

            ResetProtocolAssociationUserChoice("callto", "CallTo Protocol");
            ResetProtocolAssociationUserChoice("tel", "Tel Protocol");
            ResetProtocolAssociationUserChoice("phone", "Phone Protocol");
            ResetProtocolAssociationUserChoice("sip", "SIP URI Protocol");
            ResetProtocolAssociationUserChoice("neonapp", "NEON Videomeeting Protocol");
        }

        /// <summary>
        /// Writes the Windows URL protocol layout under HKCU\Software\Classes\&lt;protName&gt;: a
        /// "URL:&lt;friendly name&gt;" default value, an empty "URL Protocol" value marking it as a
        /// protocol, an icon pointing at resource 0 of the running executable, and an open command.
        /// The command is the UccUtils.Quote result for the program path followed directly by
        /// /&lt;urlIdentifier&gt;="%1", where Windows puts the clicked URL into %1.
        /// </summary>
        private void ConfigureProtocol(string protName, string protFriendlyName, string urlIdentifier)
        {
            try
            {
                var programName = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;

                // CreateSubKey opens the key if it exists, so each run overwrites the values and
                // the registration follows the executable's current path.
                var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\Classes\\" + protName);
                
                var icon = UccUtils.Quote(programName) + ",0";
                var command = UccUtils.Quote(programName) + "/" + urlIdentifier + "=\"%1\"";
                
                key.SetValue("", "URL:" + protFriendlyName);
                key.SetValue("URL Protocol", "");
                key.CreateSubKey("DefaultIcon").SetValue("", icon);
                key.CreateSubKey("shell").CreateSubKey("open").CreateSubKey("command").SetValue("", command);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Copies the shortcut shipped in the application directory into the user's Send To folder;
        /// nothing happens when the source is missing. The existing target is deleted first because
        /// File.Copy without overwrite throws when the destination exists.
        /// </summary>
        private void InstallSendToLink()
        {
            var sourceFilename = System.IO.Path.Combine(UccUtils.ApplicationPath(), "CYTEREN.lnk");
            var destFilename = GetSendToLinkFileName();
            
            try
            {
                if (!System.IO.File.Exists(sourceFilename))
                {
                    return;
                }

                if (System.IO.File.Exists(destFilename))
                {
                    System.IO.File.Delete(destFilename);
                }
                System.IO.File.Copy(sourceFilename, destFilename);
            }
            catch(Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Deletes the Send To shortcut when present; a missing file is a no-op and errors are only
        /// logged.
        /// </summary>
        private void RemoveSendToLink()
        {
            var destFilename = GetSendToLinkFileName();
            
            try
            {
                if (!System.IO.File.Exists(destFilename))
                {
                    return;
                }
                System.IO.File.Delete(destFilename);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Computed once and cached in the field, from roaming AppData\Microsoft\Windows\SendTo
        /// plus the localized SendToLinkFileName and ".lnk", so install and remove always address
        /// the same file.
        /// </summary>
        private string GetSendToLinkFileName()
        {
            if (string.IsNullOrEmpty(m_installedSendToLinkFilename))
            {
                m_installedSendToLinkFilename = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft", "Windows", "SendTo", UccUtils.GetString("SendToLinkFileName") + ".lnk");
            }

            return m_installedSendToLinkFilename;
        }
        
        /// <summary>
        /// Three independent try blocks: publish the running state, remove the old provider key at
        /// startup, then decide the default IM provider; a failure in one does not skip the next.
        /// The early returns on a null key, however, end the whole method.
        /// </summary>
        private void RegisterImOfficeIntegration(bool upAndrunning)
        {
            // Stored before any registry work, so the field reflects the request even when the
            // writes below fail.
            m_imUpAndRunning = upAndrunning;
            m_logger.Trace("{0}", upAndrunning);
            try
            {
                var processId = System.Diagnostics.Process.GetCurrentProcess().Id;
                var imAppKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\IM Providers\\Cyteren");

                if (imAppKey == null)
                {
                    return;
                }

                // UpAndRunning is written as DWORD 2 when running and 0 otherwise, together with
                // the current process id.
                imAppKey.SetValue("UpAndRunning", upAndrunning ? 2 : 0, Microsoft.Win32.RegistryValueKind.DWord);
                imAppKey.SetValue("ProcessId", processId, Microsoft.Win32.RegistryValueKind.DWord);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }

            try
            {
                // Only while starting up, a provider key left under the name "CyterenUcClient" is
                // removed. Errors are ignored because the key may simply not exist.
                if (upAndrunning)
                {
                    var imProvidersKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\IM Providers");
                    var obsoleteImAppKey = imProvidersKey?.OpenSubKey("CyterenUcClient", System.Security.AccessControl.RegistryRights.ReadPermissions);
                    if (obsoleteImAppKey != null)
                    {
                        // The key was only opened with ReadPermissions to test whether it exists;
                        // the handle is closed before the subkey is deleted through its parent.
                        obsoleteImAppKey.Close();
                        imProvidersKey.DeleteSubKey("CyterenUcClient");
                    }
                }
            }
            catch (Exception)
            {
                
            }
            
            try
            {
                var imProvidersKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\IM Providers");
                if (imProvidersKey == null)
                {
                    return;
                }
                
                var defaultImAppFallback_obj = imProvidersKey.GetValue("DefaultIMAppFallback");
                var defaultImAppFallback = defaultImAppFallback_obj as string;
                // Remembers whether a string fallback existed before any change, because
                // DeleteValue further down throws when the value is missing.
                var existingFallback = defaultImAppFallback != null;
                // Read as "DefaultImApp" but written as "DefaultIMApp"; registry value names are
                // case-insensitive, so both name the same value.
                var defaultIMApp_obj = imProvidersKey.GetValue("DefaultImApp");
                var defaultIMApp = defaultIMApp_obj as string;

                
                if (Properties.Settings.Default.CheckIfUccClientIsDefaultImApp)
                {
                    // With the check setting on: an empty default or the old provider name is
                    // taken over silently with an empty fallback. Another provider triggers a
                    // prompt, shown only while starting up and at most once per run; the client's
                    // own name needs nothing.
                    if (string.IsNullOrEmpty(defaultIMApp) || defaultIMApp == "CyterenUcClient")
                    {
                        imProvidersKey.SetValue("DefaultIMAppFallback", "");
                        imProvidersKey.SetValue("DefaultIMApp", "Cyteren", Microsoft.Win32.RegistryValueKind.String);
                    }
                    else if (defaultIMApp != "Cyteren")
                    {
                        if (upAndrunning && !m_askedUserForDefaultImProviderConfiguration)
                        {
                            // The prompt names the provider by the FriendlyName of its HKLM key,
                            // falling back to the raw registry name when the key is missing, the
                            // value is empty or the lookup fails.
                            var friendlyName = defaultIMApp;
                            
                            try
                            {
                                var currentDefaultImAppKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\IM Providers\\" + defaultIMApp);
                                if (currentDefaultImAppKey != null)
                                {
                                    friendlyName = currentDefaultImAppKey.GetValue("FriendlyName") as string;
                                }
                                if (string.IsNullOrEmpty(friendlyName))
                                {
                                    friendlyName = defaultIMApp;
                                }
                            }
                            catch
                            {
                                
                            }
                            
                            // Set before the dialog opens, so a call arriving while the modal
                            // dialog pumps messages does not show a second prompt.
                            m_askedUserForDefaultImProviderConfiguration = true;
                            var messageBoxWithCheckBox = new MessageBoxWithCheckBox()
                            {
                                TopMost = true
                            };
                            
                            // The resource text holds literal backslash-n markers; "\n " is
                            // replaced first so a space after the marker is dropped, turning "A\n
                            // B" into two lines "A" and "B".
                            var message = string.Format(UccUtils.GetString("MessageConfigureAsDefaultImProviderForOffice").Replace("\\n ", Environment.NewLine).Replace("\\n", Environment.NewLine), 
                                friendlyName);
                            // Cancel is the default button and the checkbox starts checked; on
                            // Cancel nothing in the registry or setting changes.
                            var result = messageBoxWithCheckBox.Show(message, UccUtils.GetString("ApplicationName"), UccUtils.GetString("CheckboxProvidePresenceForOutlookContactCards"), true, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);
                            if (result == System.Windows.Forms.DialogResult.OK)
                            {
                                // The checkbox decides the setting; only when it stays checked is
                                // the previous default saved as fallback and the client made
                                // default.
                                Properties.Settings.Default.CheckIfUccClientIsDefaultImApp = messageBoxWithCheckBox.Checked;
                                
                                if (Properties.Settings.Default.CheckIfUccClientIsDefaultImApp)
                                {
                                    imProvidersKey.SetValue("DefaultIMAppFallback", defaultIMApp);
                                    imProvidersKey.SetValue("DefaultIMApp", "Cyteren", Microsoft.Win32.RegistryValueKind.String);
                                }
                            }
                        }

                    }
                }
                else
                {
                    // With the check setting off, the method only acts when this client is the
                    // current default, handing the default back to another provider.
                    if (defaultIMApp != "Cyteren")
                    {
                        return;
                    }

                    if (defaultImAppFallback == null)
                    {
                        defaultImAppFallback = string.Empty;
                    }
                    
                    // Without a stored fallback the other provider subkeys are scanned, skipping
                    // this client's own two names, and the first with a non-zero UpAndRunning
                    // wins. If none runs, three known provider names are tried in a fixed order;
                    // if all fail, the fallback stays empty.
                    if (string.IsNullOrEmpty(defaultImAppFallback))
                    {
                        try
                        {
                            var subKeys = imProvidersKey.GetSubKeyNames();
                            foreach(var subKeyName in subKeys)
                            {
                                if (subKeyName == "Cyteren" || subKeyName == "CyterenUcClient")
                                {
                                    continue;
                                }
                                try
                                {
                                    var subKey = imProvidersKey.OpenSubKey(subKeyName);
                                    if (subKey == null)
                                    {
                                        continue;
                                    }

                                    // A missing value reads as 0; a value that is not a DWORD
                                    // makes the int cast throw, which the inner catch absorbs so
                                    // the scan moves to the next key.
                                    var runningValue_obj = subKey.GetValue("UpAndRunning", 0);
                                    if ((int) runningValue_obj == 0)
                                    {
                                        continue;
                                    }

                                    defaultImAppFallback = subKeyName;
                                    break;
                                }
                                catch (Exception)
                                {
                                    
                                }
                            }
                            
                            
                            if (string.IsNullOrEmpty(defaultImAppFallback))
                            {
                                if (subKeys.Contains("Lync"))
                                {
                                    defaultImAppFallback = "Lync";
                                }
                                else if (subKeys.Contains("Skype"))
                                {
                                    defaultImAppFallback = "Skype";
                                }
                                else if (subKeys.Contains("Communicator"))
                                {
                                    defaultImAppFallback = "Communicator";
                                }
                            }

                        }
                        catch (Exception)
                        {
                            
                        }
                    }

                    // Written even when empty, which clears the default; the fallback value is
                    // deleted only when it existed at read time.
                    imProvidersKey.SetValue("DefaultIMApp", defaultImAppFallback, Microsoft.Win32.RegistryValueKind.String);
                    if (existingFallback)
                    {
                        imProvidersKey.DeleteValue("DefaultIMAppFallback");
                    }
                }
            }
            catch(Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }
        
        /// <summary>
        /// Checks the UserChoice key of the protocol in both the Shell\Associations and
        /// Roaming\OpenWith trees. A ProgId other than the client's own two is deleted together
        /// with Hash when present, so Windows uses the class registration again. Afterwards the
        /// Explorer FileExts entry for the name may be removed.
        /// </summary>
        private void ResetProtocolAssociationUserChoice(string protName, string protFriendlyName)
        {
            var trees = new List<string>();
            trees.Add("Shell\\Associations");
            trees.Add("Roaming\\OpenWith");

            foreach (var tree in trees)
            {
                var registryPath = string.Format("Software\\Microsoft\\Windows\\{0}\\UrlAssociations\\{1}\\UserChoice",
                    tree, protName);
                try
                {
                    var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(registryPath, true);
                    if (key == null)
                    {
                        continue;
                    }

                    // Hash presence is checked up front because DeleteValue throws on a missing
                    // value; an exception there only leaves Hash in place.
                    var removeHash = false;
                    try
                    {
                        var valueNames = key.GetValueNames();
                        if (valueNames != null && valueNames.Contains("Hash"))
                        {
                            removeHash = true;
                        }
                    }
                    catch (Exception)
                    {
                    }

                    try
                    {
                        var progId = key.GetValue("ProgId") as string;
                        // An empty or non-string ProgId means no choice to clear; continue skips
                        // to the next tree.
                        if (string.IsNullOrEmpty(progId))
                        {
                            continue;
                        }

                        var validProgIds = new HashSet<string>();
                        validProgIds.Add("cyteren.callto");
                        validProgIds.Add("cyteren.neonapp");
                        if (validProgIds.Contains(progId))
                        {
                            continue;
                        }

                        key.DeleteValue("ProgId");
                        if (!removeHash)
                        {
                            continue;
                        }

                        key.DeleteValue("Hash");
                    }
                    catch (Exception)
                    {
                    }
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException(registryPath, ex);
                }
            }

            try
            {
                // Deletes the whole FileExts\<protName> tree only when OpenWithProgids exists and
                // lacks a value named protFriendlyName; with "tel", a value "Tel Protocol" keeps
                // it. Passing false makes a missing tree no error.
                var key1 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\FileExts", true);
                if (key1 != null)
                {
                    var key2 = key1.OpenSubKey(protName, true);
                    if (key2 != null)
                    {
                        var key3 = key2.OpenSubKey("OpenWithProgids", true);
                        if (key3 != null)
                        {
                            var valueNames = key3.GetValueNames();
                            if (valueNames != null)
                            {
                                if (!valueNames.Contains(protFriendlyName))
                                {
                                    key1.DeleteSubKeyTree(protName, false);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Requires the addressbook permission, otherwise only shows an information box. The form
        /// is shown non-modally, centered, owned by parent and prefilled with the given fields.
        /// </summary>
        internal void ShowCreateContactForm(
            System.Windows.Forms.Form parent,
            string firstName,
            string lastName,
            string phoneNumber,
            string tagId)
        {
            if (!_serverConnection.IsPermissionGranted("addressbook"))
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(this, UccUtils.GetString("MessageMissingPermissionAddressbook"), UccUtils.GetString("ApplicationName"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return;
            }
            
            var c = new VisualAddressbookEntry(null, null, _serverConnection, this)
            {
                StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen
            };

            c.SetNewContactParameters(firstName, lastName, phoneNumber, tagId);

            c.Show(parent);
        }

        internal void StartVideo(UccCall uccCall)
        {
            StartVideo(uccCall, false);
        }

        /// <summary>
        /// With no camera a message is shown and nothing starts. Without forceDialog a single
        /// camera is used directly, and with several the saved default is matched by name when the
        /// always-use setting is on; otherwise, or with forceDialog, the user chooses in a dialog.
        /// </summary>
        internal void StartVideo(UccCall uccCall, bool forceDialog)
        {
            _serverConnection.PhoneClient.GetCachedVideoDevices(out var sipVideoDevices);
            if (sipVideoDevices.Count == 0)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(this, UccUtils.GetString("ErrorNoVideoCameraInstalled"), UccUtils.GetString("ApplicationName"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return;
            }

            // The first device is the pick when there is only one; a failed name match leaves the
            // dialog to decide.
            var selectedDevice = sipVideoDevices[0];
            var deviceSelectionDone = false;

            if (!forceDialog)
            {
                if (sipVideoDevices.Count == 1)
                {
                    deviceSelectionDone = true;
                }
                else if (Properties.Settings.Default.VideoAlwaysUseDefaultCamera && !string.IsNullOrEmpty(Properties.Settings.Default.VideoDefaultCamera))
                {
                    foreach (var device in sipVideoDevices)
                    {
                        if (device.Name == Properties.Settings.Default.VideoDefaultCamera)
                        {
                            selectedDevice = device;
                            deviceSelectionDone = true;
                            break;
                        }
                    }
                }
            }

            if (!deviceSelectionDone)
            {
                var frmSelectVideoCamera = new FormSelectMonitor(sipVideoDevices) 
                { 
                    StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen,
                    AlwaysUseSelectedSource = Properties.Settings.Default.VideoAlwaysUseDefaultCamera
                };
                // TopMost is turned off while the modal dialog runs, so it is not covered by the
                // main form, and restored afterwards.
                var topMostOld = TopMost;
                TopMost = false;
                var dialogResult = frmSelectVideoCamera.ShowDialog();
                TopMost = topMostOld;
                if(dialogResult != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }

                selectedDevice = frmSelectVideoCamera.SelectedSipVideoDevice;
                // The chosen camera and the always-use flag are stored so later calls can skip the
                // dialog.
                Properties.Settings.Default.VideoDefaultCamera = selectedDevice.Name;
                Properties.Settings.Default.VideoAlwaysUseDefaultCamera = frmSelectVideoCamera.AlwaysUseSelectedSource;
            }

            ShowScreensharingSideBar(selectedDevice, uccCall);

            // A call already sending video only swaps its capture source; otherwise video is added
            // to the call.
            if (uccCall.IsTransmittingVideo)
            { 
                _serverConnection.ChangeVideoCaptureDevice(uccCall.UciCallId, selectedDevice);
            }
            else
            {
                _serverConnection.AddVideo(uccCall.UciCallId, selectedDevice);
            }
        }

        /// <summary>
        /// Pauses the stream by showing a still image instead of removing video from the call, then
        /// hides the side bar.
        /// </summary>
        internal void StopVideo(UccCall uccCall)
        {
            _serverConnection.ShowStillImageAndPauseVideo(uccCall.UciCallId);
            HideScreensharingSideBar();
        }

        internal void StartScreenSharing(UccCall uccCall)
        {
            StartScreenSharing(uccCall, false);
        }

        /// <summary>
        /// Same flow as StartVideo but with its own monitor settings, and no monitors means a
        /// silent return. The chosen monitor goes through the same capture-source calls, so
        /// switching between camera and screen replaces the source on the call.
        /// </summary>
        internal void StartScreenSharing(UccCall uccCall, bool forceDialog)
        {
            _serverConnection.PhoneClient.GetCachedScreensharingDevices(out var sipScreensharingDevices);
            if (sipScreensharingDevices.Count == 0)
            {
                return;
            }

            var selectedDevice = sipScreensharingDevices[0];
            var deviceSelectionDone = false;

            if (!forceDialog)
            {
                if (sipScreensharingDevices.Count == 1)
                {
                    deviceSelectionDone = true;
                }
                else if (Properties.Settings.Default.ScreensharingAlwaysUseDefaultMonitor && !string.IsNullOrEmpty(Properties.Settings.Default.ScreensharingDefaultMonitor))
                {
                    foreach (var device in sipScreensharingDevices)
                    {
                        if (device.Name == Properties.Settings.Default.ScreensharingDefaultMonitor)
                        {
                            selectedDevice = device;
                            deviceSelectionDone = true;
                            break;
                        }
                    }
                }
            }

            if (!deviceSelectionDone)
            {
                var frmSelectMonitor = new FormSelectMonitor(sipScreensharingDevices) 
                { 
                    StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen,
                    AlwaysUseSelectedSource = Properties.Settings.Default.ScreensharingAlwaysUseDefaultMonitor
                };
                var topMostOld = TopMost;
                TopMost = false;
                var dialogResult = frmSelectMonitor.ShowDialog();
                TopMost = topMostOld;
                if (dialogResult != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }

                selectedDevice = frmSelectMonitor.SelectedSipVideoDevice;
                Properties.Settings.Default.ScreensharingDefaultMonitor = selectedDevice.Name;
                Properties.Settings.Default.ScreensharingAlwaysUseDefaultMonitor = frmSelectMonitor.AlwaysUseSelectedSource;
            }

            ShowScreensharingSideBar(selectedDevice, uccCall);

            if (uccCall.IsTransmittingVideo)
            {
                _serverConnection.ChangeVideoCaptureDevice(uccCall.UciCallId, selectedDevice);
            }
            else
            {
                _serverConnection.AddVideo(uccCall.UciCallId, selectedDevice);
            }
        }

        /// <summary>
        /// Stops screen sharing exactly as StopVideo does.
        /// </summary>
        internal void StopScreenSharing(UccCall uccCall)
        {
            _serverConnection.ShowStillImageAndPauseVideo(uccCall.UciCallId);
            HideScreensharingSideBar();
        }
        
        /// <summary>
        /// Deletes the value named after the full executable path under AppCompatFlags\Layers in
        /// HKCU, where Windows keeps per-program compatibility modes. A missing key or value is a
        /// no-op; other errors are ignored.
        /// </summary>
        internal static void RemoveAppCompatibilitySettings()
        {
            try
            {
                var programName = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
                var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows NT\\CurrentVersion\\AppCompatFlags\\Layers", true);

                if (key == null)
                {
                    return;
                }

                if (key.GetValue(programName) == null)
                {
                    return;
                }

                key?.DeleteValue(programName);
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// With an event, the group settings and their queues are refreshed first; without one, the
        /// cached queue list is used. More than one queue shows the submenu with one entry per
        /// queue; one queue shows the single check item; none shows it disabled.
        /// </summary>
        private void SetQueueOptions(UccGroupSettingsChangedEvent groupSettingsChangedEvent = null)
        {
            if (!(groupSettingsChangedEvent is null))
            {
                _groupSettings = groupSettingsChangedEvent.GroupSettings;
                _associatedQueueSettings = ServerConnection.IQueue.GetAssociatedQueueSettings(_groupSettings);
            }

            if (_associatedQueueSettings.Count > 1) // multiple queues
            {
                barSubItemIQueue.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                barCheckItemIQueue.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;

                // Enabled is only switched on here, when the soft phone is licensed; these
                // branches never switch it off.
                if (_serverConnection.IsSoftPhoneLicensed)
                {
                    barSubItemIQueue.Enabled = true;
                }

                ShowIQueuesInContextMenu();
            }

            else if (_associatedQueueSettings.Count == 1) // one queue
            {
                barCheckItemIQueue.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                barSubItemIQueue.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;

                // The submenu is hidden but also emptied, so no stale queue entries stay linked.
                barSubItemIQueue.ClearLinks();

                if (_serverConnection.IsSoftPhoneLicensed)
                {
                    barCheckItemIQueue.Enabled = true;
                }
            }

            else // no queues
            {
                barSubItemIQueue.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                barCheckItemIQueue.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                barCheckItemIQueue.Enabled = false;
            }
        }

        /// <summary>
        /// Recomputes the queues from the stored group settings, then reapplies the menu layout.
        /// </summary>
        private void SetAssociatedQueueSettings()
        {
            _associatedQueueSettings = ServerConnection.IQueue.GetAssociatedQueueSettings(_groupSettings);
            SetQueueOptions();            
        }
        
        /// <summary>
        /// Uses group index 0, so rebuilding replaces only the previous submenu items in the
        /// tracking list.
        /// </summary>
        private void ShowIQueuesInContextMenu()
        {
            barSubItemIQueue.ClearLinks();
            barSubItemIQueue.AddItems(GetIQueueBarCheckItems(0).ToArray());
        }

        /// <summary>
        /// Items of the given group index are dropped from the tracking list first, so each menu's
        /// entries are replaced, not accumulated. One check item is created per queue, tagged with
        /// its settings, checked when its widget panel is visible and tracked for later syncing.
        /// </summary>
        internal List<DevExpress.XtraBars.BarItem> GetIQueueBarCheckItems(int groupIndex)
        {
            _iQueueBarCheckItems.RemoveAll(iQueueBarCheckItem => iQueueBarCheckItem.GroupIndex == groupIndex);

            var objectsToAdd = new List<DevExpress.XtraBars.BarItem>();
            foreach (var associatedQueueSetting in _associatedQueueSettings)
            {
                var isWidgetVisible = dockPanelArea.IsPanelWithWidgetVisible(
                    dockPanelArea.GetIQueueWidget(associatedQueueSetting.GroupId));
                var iQueueBarCheckItem = new DevExpress.XtraBars.BarCheckItem(barManager, isWidgetVisible)
                {
                    Tag = associatedQueueSetting, Caption = associatedQueueSetting.Name,
                    GroupIndex = groupIndex
                };
                iQueueBarCheckItem.ItemClick += iQueueButton_ItemClick;
                _iQueueBarCheckItems.Add(iQueueBarCheckItem);
                objectsToAdd.Add(iQueueBarCheckItem);
            }

            return objectsToAdd;
        }

        /// <summary>
        /// After toggling the widget the check state is read back from the panel, so the menu shows
        /// the real visibility rather than a flipped flag.
        /// </summary>
        internal void iQueueButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var groupSetting = e.Item.Tag as UccGroupSetting;
            var groupId = groupSetting.GroupId;
            var title = groupSetting.Name;
            
            OnShowIQueueToggle(groupId, title);

            var isWidgetVisible = dockPanelArea.IsPanelWithWidgetVisible(dockPanelArea.GetIQueueWidget(groupId));

            ((DevExpress.XtraBars.BarCheckItem)e.Item).Checked = isWidgetVisible;
        }

        /// <summary>
        /// Syncs every tracked item for the group across all group indexes; items without a group
        /// setting tag or a group id are skipped, and ids are compared exactly.
        /// </summary>
        private void ToggleAssociatedBarCheckItem(string groupId, bool isWidgetVisible)
        {
            foreach (var barItem in _iQueueBarCheckItems)
            {
                if ((barItem.Tag is UccGroupSetting uccGroupSetting) && uccGroupSetting.GroupId != null && uccGroupSetting.GroupId.Equals(groupId))
                {
                    barItem.Checked = isWidgetVisible;
                }
            }
        }
    }
}
