/*
 * Keeps a WCF connection to a locally running UC client, forwards its call, call-list, line-config
 * and settings events to subscribers, and sends it the Outlook calendar busy state. A watcher
 * reports whether the client runs and gives its TCP or named-pipe address. Connect builds every
 * service proxy on that binding, registers this object for duplex callbacks and pulls dialing,
 * culture and log settings. A 10-second timer and the watcher's change event both run a keep-alive
 * check, which reconnects under a shared lock. Server callbacks and outgoing requests go through
 * the inherited sequential action queue, while a one-shot timer re-reads the default calendar and
 * reports busy-state changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using NLog;
using Microsoft.Office.Interop.Outlook;
using System.Threading;
using System.Net.Security;

using UccWrapper;
using UccWrapper.UccServiceReference;
using UccAPI;
using System.Timers;
using UccNlog;
using Exception = System.Exception;
using Action = System.Action;

namespace OutlookConnector
{
    /// <summary>
    /// Serves as callback target for the duplex channels: Connect wraps this object in an
    /// InstanceContext for the server-connection and contact-resolver proxies, so pushed server
    /// events arrive here through OnUccEvent.
    /// </summary>
    public class CallController : UccSequentialActionProcessor, UccServerConnectionCallback, UccContactResolverCallback
    {
        private static readonly NLog.Logger m_logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Ticks every 10 seconds, as set in the constructor, on a thread-pool thread; each tick
        /// runs the keep-alive or reconnect path.
        /// </summary>
        private readonly System.Timers.Timer m_keepAliveTimer = new System.Timers.Timer();
        private readonly UccClientWatcher m_watcher;
        /// <summary>
        /// Serializes connection setup and keep-alive. Connect takes it again when called from
        /// HandleOnUccClientTimerElapsed, which already holds it; Monitor locks are re-entrant on
        /// the same thread, so this does not block.
        /// </summary>
        private readonly object m_lock = new object();
        private InstanceContext m_ctx;
        /// <summary>
        /// Binding and address chosen by the last Connect; the retry loops reuse them to rebuild a
        /// single proxy without a full reconnect.
        /// </summary>
        private Binding m_binding;
        private EndpointAddress m_endpointAddress;
        /// <summary>
        /// Proxies for the client's services, all built on the same binding and address; only the
        /// server-connection and contact-resolver proxies are duplex and take m_ctx.
        /// </summary>
        private UccServerConnectionClient m_uccServerConnection;
        private UccCallRequestsClient m_uccCallRequestsClient;
        private UccSoftPhoneClient m_uccSoftPhoneClient;
        private UccCallListRequestsClient m_uccCallListRequestsClient;
        private UccContactResolverClient m_uccContactResolverClient;
        private UccFunctionKeyRequestsClient m_uccFunctionKeyRequestsClient;
        private UccAddressbookRequestsClient m_uccAddressbookRequestsClient;
        /// <summary>
        /// True once Connect has registered both callbacks, and stays true only while KeepAlive
        /// finds both still registered; it says nothing about server login, which m_connectionState
        /// tracks.
        /// </summary>
        private bool m_connectedToUcClient;
        /// <summary>
        /// Result of the last IsClientInterestedInCalendarState query; while false,
        /// CheckFreeBusyCondition reads no calendar data.
        /// </summary>
        private bool m_isClientInterestedInCalendarStatus;
        /// <summary>
        /// Last flag passed to ResolverReady from OnPhoneNumberCacheInitialized.
        /// </summary>
        private bool m_isResolverReady;
        private readonly List<Items> m_subscribedItemCollections = new List<Items>();
        /// <summary>
        /// Dialing parameters read from the soft-phone service in Connect and replaced by each
        /// line-config event; before either they are empty strings and an internal number length of
        /// 3.
        /// </summary>
        internal String CountryCode { get; private set; } = String.Empty;
        internal String AreaCode { get; private set; } = String.Empty;
        internal Int32 InternalNumberLength { get; private set; } = 3;
        /// <summary>
        /// Null until the first line-config event; afterwards always a list, empty unless the event
        /// marks a global line config that carries ranges.
        /// </summary>
        internal List<UccLineConfigNumberRange> NumberRanges { get; private set; }

        private readonly PhoneNumberCache m_phoneNumberCache;

        /// <summary>
        /// Call and call-list events are raised from HandleUccEvent on the queued action path;
        /// ConnectionStateChanged can also come from Connect or the keep-alive timer thread, so
        /// handlers run on more than one thread.
        /// </summary>
        public event Action<UccCall> NewCall;
        public event Action<UccCall> CallStateChanged;
        public event Action<String> CallRemoved;
        public event Action<String, String> CallIdChanged;
        public event Action<Boolean> ConnectionStateChanged;
        public event Action<List<UccCallListEntry>, Boolean> NewCdrEntries;
        public event Action<UccCallListEntry> NewCdrEntry;
        public event Action<IEnumerable<String>> DeletedCdrEntries;
        public event Action LineConfigChanged;
        public event Action ClientSettingsChanged;

        /// <summary>
        /// Last server state seen, from Connect, a connection-state event, or LoggedOut forced by a
        /// failed keep-alive; IsConnected needs it to be LoggedIn.
        /// </summary>
        private UccServerConnectionState m_connectionState;
        private Folder m_calendarFolder;
        /// <summary>
        /// Busy status last accepted by CheckFreeBusyCondition, starting at olFree; each new
        /// reading is compared with it so only changes are sent to the client.
        /// </summary>
        private OlBusyStatus m_currentBusyStatus;
        /// <summary>
        /// One-shot timer (period Infinite on every Change) that runs CheckFreeBusyCondition; each
        /// Change call replaces any pending due time.
        /// </summary>
        private readonly System.Threading.Timer m_checkBusyStatusTimer;

        /// <summary>
        /// Handlers on the cache and watcher are attached before the first Connect attempt. If the
        /// client is not running yet, Connect returns at once and the watcher event or keep-alive
        /// timer retries later; the calendar is observed afterwards and the first busy check is due
        /// 30 seconds later.
        /// </summary>
        internal CallController(PhoneNumberCache phoneNumberCache)
        {
            m_logger.Info("CallController()");

            // Created without a due time, so it stays idle until the Change call at the end of the
            // constructor.
            m_checkBusyStatusTimer = new System.Threading.Timer(OnCheckBusyStatusTimerElapsed);
            m_phoneNumberCache = phoneNumberCache;
            m_phoneNumberCache.PhoneNumberCacheInitialized += OnPhoneNumberCacheInitialized;

            m_watcher = new UccClientWatcher(true);
            m_watcher.UccClientRunningStateChanged += OnUccClientRunningStateChanged;
            Connect();

            m_keepAliveTimer.Interval = 10000;
            m_keepAliveTimer.Elapsed += KeepAliveTimerElapsed;
            m_keepAliveTimer.Start();

            ObserveCalendarFolder();
            // First calendar check after 30 seconds; Timeout.Infinite makes it fire once, and
            // CheckFreeBusyCondition rearms it.
            m_checkBusyStatusTimer.Change(30000, Timeout.Infinite);
        }

        /// <summary>
        /// The default calendar is read for the busy state; its changes trigger a new check. The
        /// Items object is kept so its events stay connected.
        /// </summary>
        private void ObserveCalendarFolder()
        {
            try
            {
                // A missing add-in instance or Outlook application makes the null-conditional
                // chain yield null, and the calendar then stays unobserved.
                m_calendarFolder = AddinModule.CurrentInstance?.OutlookApp?.Session.GetDefaultFolder(OlDefaultFolders.olFolderCalendar) as Folder;
                if(m_calendarFolder == null)
                {
                    return;
                }

                Items items = m_calendarFolder.Items;
                items.ItemAdd += Items_ItemAddOrChange;
                items.ItemChange += Items_ItemAddOrChange;
                items.ItemRemove += Items_ItemRemove;
                m_subscribedItemCollections.Add(items);
            }
            catch(Exception exc)
            {
                m_logger.ErrorException("Cannot observe the calendar", exc);
            }
        }

        /// <summary>
        /// The endpoint arguments are ignored; the handler runs the same keep-alive-or-connect path
        /// as the timer, and Connect reads the addresses from the watcher itself.
        /// </summary>
        private void OnUccClientRunningStateChanged(Boolean isRunning, EndpointAddress tcpEndpointAddress, EndpointAddress namedPipeEndpointAddress)
        {
            HandleOnUccClientTimerElapsed();
        }

        private void OnCheckBusyStatusTimerElapsed(Object sender)
        {
            CheckFreeBusyCondition();
        }
        /// <summary>
        /// Reads the calendar only when connected to the client, the resolver proxy exists and the
        /// client wants calendar state. On these early returns the timer is not rearmed, so the
        /// next check comes from a calendar change or
        /// DetermineIfClientIsInterestedInCalendarStateAndTriggerRefresh.
        /// </summary>
        private void CheckFreeBusyCondition()
        {
            try
            {
                if(!m_connectedToUcClient)
                {
                    return;
                }

                if(m_uccContactResolverClient == null)
                {
                    return;
                }

                if(!m_isClientInterestedInCalendarStatus)
                {
                    return;
                }

                // Starts from free and zero so the scan can only raise the status; an empty
                // calendar yields free with no remaining time, which schedules the next check in
                // 30 minutes.
                OlBusyStatus currentBusyStatus = OlBusyStatus.olFree;
                TimeSpan remainingDuration = TimeSpan.Zero;
                // A failure to read the calendar also returns before the timer is rearmed.
                if(!GetFreeBusyInfoForDefaultCalendar(ref currentBusyStatus, ref remainingDuration))
                {
                    return;   
                }

                if(currentBusyStatus != OlBusyStatus.olFree && remainingDuration.TotalMinutes > 0)
                {
                    m_logger.Info("Retrieved Outlook busy state: {0} for remaining duration: {1}", currentBusyStatus, remainingDuration);
                }

                // Next check in 30 minutes by default, or 5 seconds after the current state ends
                // if that is sooner. Example: a remainingDuration of 12 min 30 s gives 750 + 5 =
                // 755 seconds, logged as 12:35.
                Int32 waitInSecondsBeforeNextCheck = 30 * 60;
                if(remainingDuration.TotalMinutes > 0 && remainingDuration.TotalMinutes < 30)
                {
                    waitInSecondsBeforeNextCheck = (Int32)remainingDuration.TotalSeconds + 5;
                }

                m_logger.Trace("Re-evaluate Outlook busy state in {0}:{1} minutes.", waitInSecondsBeforeNextCheck / 60, waitInSecondsBeforeNextCheck % 60);
                m_checkBusyStatusTimer?.Change(waitInSecondsBeforeNextCheck * 1000, Timeout.Infinite);

                // An unchanged status sends nothing to the client.
                if(currentBusyStatus == m_currentBusyStatus)
                {
                    return;
                }

                m_logger.Info("Current Outlook busy state changed: {0} -> {1}", m_currentBusyStatus, currentBusyStatus);

                // The old state is converted before the field is overwritten, because the resolver
                // call needs both the old and the new state.
                var oldCalendarState = ConvertCalendarState(m_currentBusyStatus);

                // The field is updated even when the IsConnected check below fails, so that change
                // is not sent later; a following check with the same status returns above.
                m_currentBusyStatus = currentBusyStatus;

                if(!IsConnected())
                {
                    return;
                }

                if(m_uccContactResolverClient == null)
                {
                    return;
                }

                // synchronize calendar state changes with other UXC instances.
                m_uccContactResolverClient.OfficeCalendarStateChanged(oldCalendarState, ConvertCalendarState(currentBusyStatus), "OutlookConnector");
            }
            catch(CommunicationException exc)
            {
                m_logger.ErrorException("OfficeCalendarStateChanged threw an exception.", exc);
            }
            catch(Exception exc)
            {
                m_logger.ErrorException("OfficeCalendarStateChanged threw an exception.", exc);
            }
        }

        /// <summary>
        /// Scans timed appointments from midnight five days ago up to midnight tomorrow, in start
        /// order, and raises maxBusyStatus to the highest status of an appointment covering the
        /// current instant. remainingDuration becomes the time until that appointment ends or, if
        /// shorter, until the first later-starting appointment whose status exceeds the maximum so
        /// far. Returns true whenever the calendar Items could be read, even if iteration stopped
        /// midway; false when there is no folder or an exception escapes.
        /// </summary>
        private bool GetFreeBusyInfoForDefaultCalendar(ref OlBusyStatus maxBusyStatus, ref TimeSpan remainingDuration, bool filterAllDay = false)
        {
            if(m_calendarFolder == null)
            {
                return false;
            }

            try
            {
                Items calendar = m_calendarFolder?.Items;
                if(calendar != null)
                {
                    // Makes recurring series appear as their individual occurrences in the
                    // restricted result.
                    calendar.IncludeRecurrences = true;

                    DateTime startTime = DateTime.Now;
                    DateTime utcStartTime = startTime.ToUniversalTime();

                    // Start of range: midnight 5 days back for timed items, 30 days back when
                    // filterAllDay is true, so appointments that started earlier but still run now
                    // are included. Example: now Wednesday 10:00 gives the previous Friday 00:00.
                    DateTime rangeStart = startTime.Date.Subtract(new TimeSpan(filterAllDay ? 30 : 5, 0, 0, 0));
                    DateTime rangeEnd = startTime.Date.Add(new TimeSpan(1, 0, 0, 0)); // tomorrow midnight
                    string filterAllDayAsString = filterAllDay ? "True" : "False";
                    // Dates use the current culture's general short date and time pattern ("g");
                    // the AllDayEvent clause keeps only all-day items when filterAllDay is true,
                    // only timed ones otherwise.
                    string filter = "[Start] >= '" + rangeStart.ToString("g") + "' AND [Start] <= '" + rangeEnd.ToString("g") + "' AND [AllDayEvent] = " + filterAllDayAsString;

                    Items restrictedCalendar = calendar.Restrict(filter);
                    // Start order lets the loop stop at the first appointment that begins after
                    // now.
                    restrictedCalendar.Sort("[Start]");

                    Int32 counter = 0;
                    try
                    {
                        foreach(AppointmentItem appointment in restrictedCalendar)
                        {
                            counter++;

                            DateTime appointmentStart;
                            try
                            {
                                OlBusyStatus busyStatus = appointment.BusyStatus;
                                // Appointments that cannot raise the current maximum are released
                                // and skipped before their times are read. OlBusyStatus is
                                // compared numerically, so a tentative item never replaces busy;
                                // skipped items also never reach the next-appointment break below.
                                if (busyStatus <= maxBusyStatus)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(appointment);
                                    continue;
                                }

                                appointmentStart = appointment.StartUTC;
                                DateTime appointmentEnd = appointment.EndUTC;

                                if (busyStatus > maxBusyStatus)
                                {
                                    // Only an appointment covering the current UTC instant raises
                                    // the status. Example: now 10:00 and busy from 09:30 to 11:00
                                    // gives olBusy with 1 hour remaining.
                                    if (utcStartTime >= appointmentStart && utcStartTime <= appointmentEnd)
                                    {
                                        maxBusyStatus = busyStatus;
                                        remainingDuration = appointmentEnd - utcStartTime;
                                        m_logger.Info("Outlook appointment with status: {0}, remaining duration: {1}", maxBusyStatus, remainingDuration);
                                    }
                                 }

                                System.Runtime.InteropServices.Marshal.ReleaseComObject(appointment);
                            }
                            catch (Exception exc)
                            {
                                // An unreadable item ends the scan; what was found so far is still
                                // returned with true.
                                m_logger.ErrorException("Accessing calendar entry failed", exc);
                                break;
                            }

                            // Out of office is treated as the final status, so no later
                            // appointment is examined.
                            if (maxBusyStatus == OlBusyStatus.olOutOfOffice)
                            {
                                break;
                            }

                            // With items in start order, the first one starting after now ends the
                            // scan; its start shortens remainingDuration when nothing is current
                            // or when it begins before the current one ends. Example: now 10:00,
                            // free, a busy item at 10:20 gives 20 minutes, so the next check runs
                            // at about 10:20:05.
                            if (appointmentStart > utcStartTime)
                            {
                                TimeSpan remainingDurationTillNextAppointment = appointmentStart - utcStartTime;
                                m_logger.Info("Remaining duration till next Outlook appointment: {0}", remainingDurationTillNextAppointment);

                                if (remainingDuration.TotalMilliseconds == 0 || remainingDurationTillNextAppointment < remainingDuration)
                                {
                                    remainingDuration = remainingDurationTillNextAppointment;
                                }

                                break;
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        m_logger.ErrorException("Caught exception in iteration", exc);
                    }

                    // Releases the COM wrappers for the restricted and full Items collections
                    // obtained in this call; each appointment was already released inside the
                    // loop.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(restrictedCalendar);
                    restrictedCalendar = null;
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(calendar);
                    calendar = null;
                    
                    m_logger.Trace($"Count accessed items: {counter}");
                    return true;
                }
            }
            catch (Exception exc)
            {
                m_logger.ErrorException(String.Empty, exc);
            }

            return false;
        }
        private void Items_ItemRemove()
        {
            CheckFreeBusyConditionDelayed();
        }

        private void Items_ItemAddOrChange(object item)
        {
            CheckFreeBusyConditionDelayed();
        }

        /// <summary>
        /// Debounces calendar edits: each call moves the one-shot timer to 5 seconds from now, so a
        /// burst of add, change or remove events yields a single check 5 seconds after the last.
        /// </summary>
        private void CheckFreeBusyConditionDelayed()
        {
            m_logger.Trace(string.Empty);
            m_checkBusyStatusTimer?.Change(5*1000, Timeout.Infinite);
        }
        /// <summary>
        /// Forwards the cache's initialized flag to the client only while logged in; otherwise
        /// nothing is sent here.
        /// </summary>
        private void OnPhoneNumberCacheInitialized(Boolean initialized, Boolean synchronized, String statusText, String tooltip)
        {
            if(!IsConnected())
            {
                return;
            }

            if(m_uccContactResolverClient == null)
            {
                return;
            }

            try
            {
                m_isResolverReady = initialized;
                m_uccContactResolverClient.ResolverReady(initialized);
            }
            catch(CommunicationException exc)
            {
                m_logger.ErrorException("ResolverReady threw an exception.", exc);
            }
            catch(Exception exc)
            {
                m_logger.ErrorException("ResolverReady threw an exception.", exc);
            }
        }

        private void KeepAliveTimerElapsed(Object sender, ElapsedEventArgs e)
        {
            HandleOnUccClientTimerElapsed();
        }

        /// <summary>
        /// Runs under m_lock for both the keep-alive timer and the watcher callback. When
        /// connected, a passing KeepAlive returns; a failing one reports LoggedOut and falls
        /// through to Connect, which also runs on every tick while disconnected and returns at once
        /// if the client is not running.
        /// </summary>
        private void HandleOnUccClientTimerElapsed()
        {
            lock(m_lock)
            {
                if(m_connectedToUcClient == true)
                {
                    m_connectedToUcClient = KeepAlive();
                    if(m_connectedToUcClient)
                    {
                        return;
                    }

                    m_logger.Info("Connection to UC Client lost");
                    // Forces the logged-out state so IsConnected turns false and
                    // ConnectionStateChanged(false) is raised before reconnecting.
                    ReceiveConnectionState(UccServerConnectionState.ConnectionStateLoggedOut);
                }

                Connect();
            }
        }

        /// <summary>
        /// Rebuilds every proxy from the watcher's current address, registers both callbacks, then
        /// reads settings and pushes state. m_connectedToUcClient turns true only after both
        /// registrations; any exception, including from the later settings calls, sets it back to
        /// false, and the next keep-alive tick retries.
        /// </summary>
        internal void Connect()
        {
            lock(m_lock)
            {
                try
                {
                    // Nothing happens while the client is not running; the watcher event or
                    // keep-alive timer calls again later.
                    if(m_watcher.IsUccClientRunning == false)
                    {
                        return;
                    }

                    // TCP is preferred when both addresses exist; it uses transport security with
                    // Windows credentials, while the pipe uses transport security with encryption
                    // and signing.
                    if(m_watcher.TcpEndpointAddress != null)
                    {
                        m_endpointAddress = m_watcher.TcpEndpointAddress;

                        NetTcpBinding netTcpBinding = new NetTcpBinding();
                        netTcpBinding.Security.Mode = SecurityMode.Transport;
                        netTcpBinding.Security.Transport.ClientCredentialType = TcpClientCredentialType.Windows;

                        m_binding = netTcpBinding;
                    }
                    else if(m_watcher.NamedPipeEndpointAddress != null)
                    {
                        m_endpointAddress = m_watcher.NamedPipeEndpointAddress;
                        NetNamedPipeBinding netNamedPipeBinding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.Transport);
                        netNamedPipeBinding.Security.Transport.ProtectionLevel = ProtectionLevel.EncryptAndSign;
                        m_binding = netNamedPipeBinding;
                    }

                    // One InstanceContext wraps this object and is shared by both duplex proxies,
                    // so callbacks from either land in this class.
                    m_ctx = new InstanceContext(this);

                    m_logger.Trace("Create UccServerConnectionClient");
                    m_uccServerConnection = new UccServerConnectionClient(m_ctx, m_binding, m_endpointAddress);

                    m_logger.Trace("Create UccCallRequestsClient");
                    m_uccCallRequestsClient = new UccCallRequestsClient(m_binding, m_endpointAddress);

                    m_logger.Trace("Create UccSoftPhoneClient");
                    m_uccSoftPhoneClient = new UccSoftPhoneClient(m_binding, m_endpointAddress);
                    // These soft-phone calls run before callback registration; a failure here
                    // leaves the connection flag false.
                    CountryCode = m_uccSoftPhoneClient.GetCountryCode();
                    AreaCode = m_uccSoftPhoneClient.GetAreaCode();
                    InternalNumberLength = m_uccSoftPhoneClient.GetInternalNumberLength();
                    m_logger.Trace("Country code: {0}, area code: {1}, internal number lenght: {2}", CountryCode, AreaCode, InternalNumberLength);

                    m_uccCallListRequestsClient = new UccCallListRequestsClient(m_binding, m_endpointAddress);

                    m_logger.Trace("Create UccContactResolverClient");
                    m_uccContactResolverClient = new UccContactResolverClient(m_ctx, m_binding, m_endpointAddress);

                    m_logger.Trace("Register event callback");
                    // Registers for server events, which then arrive through OnUccEvent.
                    m_uccServerConnection.RegisterCallback(4126);

                    m_logger.Trace("Register resolver callback");
                    m_uccContactResolverClient.RegisterResolverCallback("OutlookConnector");

                    m_uccFunctionKeyRequestsClient = new UccFunctionKeyRequestsClient(m_binding, m_endpointAddress);

                    m_uccAddressbookRequestsClient = new UccAddressbookRequestsClient(m_binding, m_endpointAddress);

                    // Set before the remaining calls; if one of them throws, the catch clears it
                    // again.
                    m_connectedToUcClient = true;

                    String uiCulture = m_uccSoftPhoneClient.GetUiCulture();
                    m_logger.Trace("Client culture: {0}", uiCulture);

                    if(!String.IsNullOrEmpty(uiCulture))
                    {
                        m_logger.Trace("Save client culture");
                        // The culture name is stored in the add-in settings before it is applied,
                        // so it is kept even if CultureInfo rejects it; only applying it is
                        // guarded by the inner try.
                        AddinModule.CurrentInstance.Settings.UiCulture = uiCulture;
                        try
                        {
                            m_logger.Trace("Apply client culture");
                            OutlookConnectorStrings.Culture = new System.Globalization.CultureInfo(uiCulture);
                            // Affects only the thread running Connect;
                            // OutlookConnectorStrings.Culture is set separately for resource
                            // lookups.
                            System.Threading.Thread.CurrentThread.CurrentUICulture = OutlookConnectorStrings.Culture;

                            m_logger.Info("Changed Culture: {0}", OutlookConnectorStrings.Culture.TwoLetterISOLanguageName);
                        }
                        catch(Exception exc)
                        {
                            m_logger.ErrorException(String.Empty, exc);
                        }
                    }

                    m_logger.Trace("Get connection state");
                    UccServerConnectionState connectionState = m_uccServerConnection.ConnectionState();
                    m_logger.Trace("Connection state: {0}", connectionState);
                    // Pushing the current state through ReceiveConnectionState raises
                    // ConnectionStateChanged and, when logged in, starts the calendar refresh.
                    ReceiveConnectionState(connectionState);

                    m_logger.Trace("Get log configuration");
                    Int32 logLevel = m_uccSoftPhoneClient.GetLogLevel();
                    // Log level and archive count come from the client and are persisted with
                    // StoreSettings.
                    NLogConfigurator.SetLogLevel(logLevel);

                    Int32 maxCountArchiveFiles = m_uccSoftPhoneClient.GetMaxCountArchiveFiles();

                    m_logger.Trace("Apply log configuration");
                    AddinModule.CurrentInstance.Settings.MaxCountArchiveFiles = maxCountArchiveFiles;
                    AddinModule.CurrentInstance.Settings.LogLevel = logLevel;
                    AddinModule.CurrentInstance.StoreSettings();

                    // Covers a cache that finished initializing while disconnected, when
                    // OnPhoneNumberCacheInitialized returned early.
                    if(this.m_phoneNumberCache.IsInitialized)
                    {
                        m_uccContactResolverClient.ResolverReady(true);
                    }

                    // When logged in, this repeats the call made inside ReceiveConnectionState;
                    // both only reset the same 5-second timer or send a free state.
                    DetermineIfClientIsInterestedInCalendarStateAndTriggerRefresh();
                }
                catch(EndpointNotFoundException e)
                {
                    m_connectedToUcClient = false;
                    m_logger.Warn("Endpoint not found.");
                    if(e.InnerException != null)
                    {
                        m_logger.WarnException("Inner exception", e.InnerException);
                    }
                }
                catch(Exception e)
                {
                    m_logger.ErrorException("Connect failed", e);
                    m_connectedToUcClient = false;
                    if(e.InnerException != null)
                    {
                        m_logger.InfoException("Inner exception", e.InnerException);
                    }
                }
            }
        }

        /// <summary>
        /// Checks the server callback first and the resolver callback only if that passed; any
        /// exception counts as a lost connection. It writes m_connectedToUcClient itself and also
        /// returns it for the caller's assignment.
        /// </summary>
        private Boolean KeepAlive()
        {
            try
            {
                m_connectedToUcClient = m_uccServerConnection.IsCallbackRegistered();
            }
            catch(FaultException exc)
            {
                m_logger.Error("Connection to client lost. " + exc.Message);
                m_connectedToUcClient = false;
            }
            catch(Exception exc)
            {
                m_logger.ErrorException("Keep alive failed for connection callback", exc);
                m_connectedToUcClient = false;
            }

            if(!m_connectedToUcClient)
            {
                return false;
            }

            try
            {
                m_connectedToUcClient = m_uccContactResolverClient != null && m_uccContactResolverClient.IsResolverCallbackRegistered();
            }
            catch(Exception exc)
            {
                m_logger.ErrorException("Keep alive failed for resolver callback", exc);
                m_connectedToUcClient = false;
            }

            return m_connectedToUcClient;
        }

        /// <summary>
        /// Requires both registered callbacks and a logged-in server; PlaceCall, EndCall,
        /// GetCallList and both searches check this first.
        /// </summary>
        internal Boolean IsConnected()
        {
            return m_connectedToUcClient && m_connectionState == UccServerConnectionState.ConnectionStateLoggedIn;
        }

        /// <summary>
        /// Only queues PlaceCall on the inherited sequential action queue, tagged with this
        /// method's name; the call itself happens later.
        /// </summary>
        internal void PlaceCallAsync(String number)
        {
            EnqueueSequentialAction(() => PlaceCall(number), nameof(PlaceCallAsync));
        }

        /// <summary>
        /// Up to three attempts: the first uses the existing soft-phone proxy, the second builds a
        /// new one on the stored binding and address, the third runs a full Connect first. A
        /// success breaks out; after three failures the method returns having only logged. Any
        /// exception, not just communication errors, moves on to the next attempt.
        /// </summary>
        internal void PlaceCall(String number)
        {
            m_logger.Info("Place call to {0}", number);

            if(!IsConnected())
            {
                m_logger.Error("PlaceCall failed - not connected");
                return;
            }

            for(Int32 retryCount = 0; retryCount < 3; retryCount++)
            {
                try
                {
                    if(retryCount == 1)
                    {
                        m_logger.Info("Create UccSoftPhoneClient");
                        m_uccSoftPhoneClient = new UccSoftPhoneClient(m_binding, m_endpointAddress);
                    }
                    else if(retryCount == 2)
                    {
                        m_logger.Warn("Communication error. Try reconnect");
                        Connect();
                    }

                    m_uccSoftPhoneClient.PlaceCallEx(number, UccPhoneNumberSource.ClickToDial, true);
                    break;
                }
                catch(CommunicationException comExc)
                {
                    // The first communication failure is logged only at Trace, since the next
                    // attempt rebuilds the proxy; later ones are logged as errors.
                    if(retryCount == 0)
                    {
                        m_logger.Trace("WCF connection timed out. Reconnect interface.");
                    }
                    else
                    {
                        m_logger.ErrorException("AcceptCall threw an exception.", comExc);
                    }
                }
                catch(Exception exc)
                {
                    m_logger.ErrorException("AcceptCall threw an exception.", exc);
                }
            }
        }

        internal void EndCallAsync(String callId)
        {
            EnqueueSequentialAction(() => EndCall(callId), nameof(EndCallAsync));
        }


        /// <summary>
        /// Same three-attempt pattern as PlaceCall, rebuilding the call-requests proxy on the
        /// second attempt.
        /// </summary>
        private void EndCall(String callId)
        {
            m_logger.Info("EndCall {0} ", callId);

            if(!IsConnected())
            {
                m_logger.Error("HangUpCall failed - not connected");
                return;
            }

            for(Int32 retryCount = 0; retryCount < 3; retryCount++)
            {
                try
                {
                    if(retryCount == 1)
                    {
                        m_logger.Info("Create UccCallRequestsClient");
                        m_uccCallRequestsClient = new UccCallRequestsClient(m_binding, m_endpointAddress);
                    }
                    else if(retryCount == 2)
                    {
                        m_logger.Warn("Communication error. Try reconnect");
                        Connect();
                    }

                    m_uccCallRequestsClient.HangupCall(callId);
                    break;
                }
                catch(CommunicationException comExc)
                {
                    if(retryCount == 0)
                    {
                        m_logger.Trace("WCF connection timed out. Reconnect interface.");
                    }
                    else
                    {
                        m_logger.ErrorException("HangupCall threw an exception.", comExc);
                    }
                }
                catch(Exception exc)
                {
                    m_logger.ErrorException("HangupCall threw an exception.", exc);
                }
            }
        }

        internal void GetCallListAsync(Int32 maxCount, Boolean showGroupCalls, Boolean isManualRequest)
        {
            EnqueueSequentialAction(() => GetCallList(maxCount, showGroupCalls, isManualRequest), nameof(GetCallListAsync));
        }

        /// <summary>
        /// Requests call-list entries without returning them, with the same three-attempt retry;
        /// each request carries a fresh GUID string. Entries reach subscribers only through
        /// NewCdrEntries, which this class raises for UccRedialListChangedEvent.
        /// </summary>
        private void GetCallList(Int32 maxCount, Boolean showGroupCalls, Boolean isManualRequest)
        {
            m_logger.Info("GetCallList");

            if(!IsConnected())
            {
                m_logger.Trace("GetCallList failed - not connected");
                return;
            }

            for(Int32 retryCount = 0; retryCount < 3; retryCount++)
            {
                m_logger.Trace("Try {0}", retryCount);

                try
                {
                    switch(retryCount)
                    {
                        case 1:
                            m_logger.Info("Create UccCallListRequestsClient");
                            m_uccCallListRequestsClient = new UccCallListRequestsClient(m_binding, m_endpointAddress);
                            break;

                        case 2:
                            m_logger.Warn("Communication error. Try reconnect");
                            Connect();
                            break;
                    }

                    m_uccCallListRequestsClient.RequestCallProtocolAsync(maxCount, showGroupCalls, true, Guid.NewGuid().ToString(), isManualRequest);
                    break;
                }
                catch(CommunicationException comExc)
                {
                    if(retryCount == 0)
                    {
                        m_logger.Trace("WCF connection timed out. Reconnect interface.");
                    }
                    else
                    {
                        m_logger.ErrorException("GetCachedCallList threw an exception.", comExc);
                    }
                }
                catch(Exception exc)
                {
                    m_logger.ErrorException("GetCachedCallList threw an exception.", exc);
                }
            }
        }

        #region UccServerConnectionCallback Members

        /// <summary>
        /// Called by WCF on the duplex channel; it only enqueues HandleUccEvent, so the callback
        /// returns without running subscriber code.
        /// </summary>
        public void OnUccEvent(UccEventBase uccEvent)
        {
            EnqueueSequentialAction(() => HandleUccEvent(uccEvent), nameof(OnUccEvent));
        }

        /// <summary>
        /// Dispatches on EventType and casts to the matching event class. Most cases use direct
        /// casts, so an event whose type disagrees with its EventType throws InvalidCastException;
        /// the call-list and redial cases check with as or is instead.
        /// </summary>
        private void HandleUccEvent(UccEventBase uccEvent)
        {
            UccEventType eventType = uccEvent.EventType;
            switch(eventType)
            {
                case UccEventType.UccServerConnectionStateEvent:
                {
                    var serverConnectionStateEvent = (UccServerConnectionStateEvent)uccEvent;
                    ReceiveConnectionState(serverConnectionStateEvent.ConnectionState);
                    break;
                }

                case UccEventType.UccNewCallEvent:
                {
                    var idleEvent = (UccNewCallEvent)uccEvent;
                    OnNewCall(idleEvent.CallEventParams);
                    break;
                }

                case UccEventType.UccCallRemovedEvent:
                {
                    var callRemovedEvent = (UccCallRemovedEvent)uccEvent;
                    OnCallRemoved(callRemovedEvent.CallId);
                    break;
                }

                case UccEventType.UccCallStateChangedEvent:
                {
                    var callStateChangedEvent = (UccCallStateChangedEvent)uccEvent;
                    OnCallStateChanged(callStateChangedEvent.CallEventParams);
                    break;
                }

                case UccEventType.UccCallIdChangedEvent:
                {
                    var callIdChanged = (UccCallIdChangedEvent)uccEvent;
                    OnCallIdChanged(callIdChanged.OldCallId, callIdChanged.NewCallId);
                    break;
                }

                case UccEventType.UccCdrListChangedEvent:
                {
                    var cdrListChanged = uccEvent as UccCdrListChangedEvent;
                    // One event can carry both a new entry and deleted ids; each present part is
                    // forwarded.
                    if(cdrListChanged?.NewEntry != null)
                    {
                        OnNewCallListEntry(cdrListChanged.NewEntry);
                    }
                    if(cdrListChanged?.DeletedEntryIds != null)
                    {
                        OnCallListEntriesDeleted(cdrListChanged.DeletedEntryIds);
                    }

                    break;
                }

                case UccEventType.UccRedialListChangedEvent:
                {
                    if(!(uccEvent is UccRedialListChangedEvent redialListChanged))
                    {
                        break;
                    }
                    // ToList copies the entries; MoreDataAvailable is passed along with them.
                    OnReceivedCallProtocol(redialListChanged.CallListEntries.ToList(), redialListChanged.MoreDataAvailable);
                    break;
                }

                case UccEventType.UccClientSettingsChangedEvent:
                {
                    OnClientSettingsChanged();
                    break;
                }

                case UccEventType.UccLineConfigChangedEvent:
            {
                    var lineConfigChangedEvent = uccEvent as UccLineConfigChangedEvent;
                    ReceiveLineConfigChanged(lineConfigChangedEvent);
                        break;
            }

                // Other event types are ignored.
                default:
                {
                    break;
                }
            }

            #endregion
        }

        /// <summary>
        /// Stores the state and tells subscribers only whether it is LoggedIn. Only LoggedIn
        /// re-queries calendar interest, since CheckFreeBusyCondition sends nothing unless logged
        /// in.
        /// </summary>
        private void ReceiveConnectionState(UccServerConnectionState connectionState)
        {
            m_logger.Info($"Connection state: {connectionState}");
            m_connectionState = connectionState;
            ConnectionStateChanged?.Invoke(connectionState == UccServerConnectionState.ConnectionStateLoggedIn);

            if(connectionState != UccServerConnectionState.ConnectionStateLoggedIn)
            {
                return;
            }

            DetermineIfClientIsInterestedInCalendarStateAndTriggerRefresh();
        }

        /// <summary>
        /// Replaces dialing parameters and number ranges together, then raises LineConfigChanged.
        /// Ranges are copied only for a global line config; otherwise NumberRanges becomes an empty
        /// list. Example: a non-global config with two ranges still yields zero ranges.
        /// </summary>
        private void ReceiveLineConfigChanged(UccLineConfigChangedEvent lineConfigChangedEvent)
        {
            CountryCode = lineConfigChangedEvent.CountryCode;
            AreaCode = lineConfigChangedEvent.AreaCode;
            InternalNumberLength = lineConfigChangedEvent.InternalNumberLength;

            var numberRanges = new List<UccLineConfigNumberRange>();
            if(lineConfigChangedEvent.IsGlobalLineConfig && lineConfigChangedEvent.NumberRanges != null)
            {
                foreach(UccLineConfigNumberRange numberRange in lineConfigChangedEvent.NumberRanges)
                {
                    numberRanges.Add(numberRange);
                }
            }

            NumberRanges = numberRanges;
            OnLineConfigChanged();
        }

        private void OnLineConfigChanged()
        {
            LineConfigChanged?.Invoke();
        }
        private void OnNewCall(UccCall args)
        {
            m_logger.Info("");
            NewCall?.Invoke(args);
        }

        private void OnCallStateChanged(UccCall args)
        {
            CallStateChanged?.Invoke(args);
        }

        private void OnCallRemoved(String args)
        {
            m_logger.Trace("");
            CallRemoved?.Invoke(args);
        }

        private void OnCallIdChanged(String oldId, String newId)
        {
            m_logger.Trace("");
            CallIdChanged?.Invoke(oldId, newId);
        }

        private void OnNewCallListEntry(UccCallListEntry callListEntry)
        {
            m_logger.Trace("");
            NewCdrEntry?.Invoke(callListEntry);
        }

        private void OnCallListEntriesDeleted(IEnumerable<String> deletedEntryIds)
        {
            m_logger.Trace("");
            DeletedCdrEntries?.Invoke(deletedEntryIds);
        }

        private void OnReceivedCallProtocol(List<UccCallListEntry> callListEntries, Boolean moreDataAvailable)
        {
            m_logger.Trace("");
            NewCdrEntries?.Invoke(callListEntries, moreDataAvailable);
        }

        /// <summary>
        /// Runs only when Dispose was not called, because Dispose suppresses finalization; it stops
        /// the action processor.
        /// </summary>
        ~CallController()
        {
            m_logger.Info("~CallController");
            UnInitializeActionProcessor();
        }

        /// <summary>
        /// Hides the base Dispose with new: the base part is disposed first, then the watcher, the
        /// action processor and both timers. A call through a base-class reference runs only the
        /// base version.
        /// </summary>
        public new void Dispose()
        {
            m_logger.Info("");
            base.Dispose();
            m_watcher.Dispose();
            UnInitializeActionProcessor();
            m_keepAliveTimer.Dispose();
            m_checkBusyStatusTimer.Dispose();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Re-reads log level, archive count and UI culture from the soft-phone service, stores
        /// them, raises ClientSettingsChanged and re-checks calendar interest, with the same
        /// three-attempt retry as PlaceCall. An attempt that fails midway may already have applied
        /// the log level; the next attempt sets it again.
        /// </summary>
        private void OnClientSettingsChanged()
        {
            m_logger.Trace("");

            for(Int32 retryCount = 0; retryCount < 3; retryCount++)
            {
                try
                {
                    if(retryCount == 1)
                    {
                        m_logger.Info("Create UccSoftPhoneClient");
                        m_uccSoftPhoneClient = new UccSoftPhoneClient(m_binding, m_endpointAddress);
                    }
                    else if(retryCount == 2)
                    {
                        m_logger.Warn("Communication error. Try reconnect");
                        Connect();
                    }

            Int32 logLevel = m_uccSoftPhoneClient.GetLogLevel();
            NLogConfigurator.SetLogLevel(logLevel);
            AddinModule.CurrentInstance.Settings.LogLevel = logLevel;

                    Int32 maxCountArchiveFiles = m_uccSoftPhoneClient.GetMaxCountArchiveFiles();
                    AddinModule.CurrentInstance.Settings.MaxCountArchiveFiles = maxCountArchiveFiles;

                    String uiCulture = m_uccSoftPhoneClient.GetUiCulture();
                    m_logger.Trace("Client culture: {0}", uiCulture);

                    if(!String.IsNullOrEmpty(uiCulture))
                    {
                        AddinModule.CurrentInstance.Settings.UiCulture = uiCulture;

                        try
                        {
                            OutlookConnectorStrings.Culture = new System.Globalization.CultureInfo(uiCulture);
                            System.Threading.Thread.CurrentThread.CurrentUICulture = OutlookConnectorStrings.Culture;

                            m_logger.Info("Change Culture: {0}", OutlookConnectorStrings.Culture.TwoLetterISOLanguageName);
                        }
                        catch(Exception exc)
                        {
                            m_logger.ErrorException(String.Empty, exc);
                        }
                    }

                    AddinModule.CurrentInstance.StoreSettings();

                    ClientSettingsChanged?.Invoke();

                    DetermineIfClientIsInterestedInCalendarStateAndTriggerRefresh();
                    break;
                }
                catch(CommunicationException comExc)
                {
                    if(retryCount == 0)
                    {
                        m_logger.Trace("WCF connection timed out. Reconnect interface.");
                    }
                    else
                    {
                        m_logger.ErrorException(String.Empty, comExc);
                    }
                }
                catch(Exception exc)
                {
                    m_logger.ErrorException(String.Empty, exc);
                }
            }


        }

        /// <summary>
        /// Asks the resolver whether the client wants calendar state; a missing resolver proxy
        /// counts as no. If yes, a check is scheduled in 5 seconds. If no and the cached status is
        /// not free, it is reset to olFree and a free state is reported; a cached free status sends
        /// nothing.
        /// </summary>
        private void DetermineIfClientIsInterestedInCalendarStateAndTriggerRefresh()
        {
            try
            {
                m_isClientInterestedInCalendarStatus = m_uccContactResolverClient != null && m_uccContactResolverClient.IsClientInterestedInCalendarState();
                if(!m_isClientInterestedInCalendarStatus)
                {
                    if(m_currentBusyStatus == OlBusyStatus.olFree)
                    {
                        return;
                    }

                    m_currentBusyStatus = OlBusyStatus.olFree;
                    m_uccContactResolverClient?.OfficeCalendarStateChanged(UccOfficeCalendarState.UccOfficeCalendarStateFree, ConvertCalendarState(m_currentBusyStatus), "OutlookConnector");
                    return;
                }

                CheckFreeBusyConditionDelayed();
            }
            catch(Exception exc)
            {
                m_logger.ErrorException("GetLogLevel threw an exception.", exc);
            }
        }

        #region API for FlyOutForm

        /// <summary>
        /// Resolution happens entirely in the local phone number cache, not over the WCF
        /// connection.
        /// </summary>
        public Boolean ResolveNumberToName(out String resolvedName, out UccResolvedContact resolvedContact, String number)
        {
            return m_phoneNumberCache.GetContactForNumber(number, null, out resolvedName, out resolvedContact, true);
        }

        public Boolean FindContactsByName(out UccResolvedContact[] resolvedContacts, String searchString)
        {
            return m_phoneNumberCache.GetContactsForSearchString(out resolvedContacts, searchString);
        }

        /// <summary>
        /// Reports the cache's own IsInitialized flag.
        /// </summary>
        public Boolean IsResolverReady()
        {
            return m_phoneNumberCache.IsInitialized;
        }

        #endregion
        #region Office calendar stuff
        /// <summary>
        /// Only busy and out-of-office map to their own states; free, tentative and any other
        /// status, such as working elsewhere, map to free.
        /// </summary>
        private UccOfficeCalendarState ConvertCalendarState(OlBusyStatus olBusyStatus)
        {
            switch(olBusyStatus)
            {
                case OlBusyStatus.olBusy:
                {
                    return UccOfficeCalendarState.UccOfficeCalendarStateBusy;
                }

                case OlBusyStatus.olOutOfOffice:
                {
                    return UccOfficeCalendarState.UccOfficeCalendarStateOutOfOffice;
                }
                default:
                {
                    return UccOfficeCalendarState.UccOfficeCalendarStateFree;
                }
            }
        }

        /// <summary>
        /// Returns the cached status from the last check without reading the calendar.
        /// </summary>
        public UccOfficeCalendarState GetOfficeCalendarState()
        {
            return ConvertCalendarState(m_currentBusyStatus);
        }

        #endregion

        /// <summary>
        /// Searches function keys through the function-key service with the same three-attempt
        /// retry, returning a new list. A null result or null key array ends the search with an
        /// empty list and no retry; after the keys are copied, the server-side search is ended with
        /// TerminateSearchRequest. The outer catch makes any escaping failure yield the list as it
        /// stands.
        /// </summary>
        internal List<UccFunctionKey> SearchInBusyLampFieldsFunctionKeys(String searchString)
        {
            var retval = new List<UccFunctionKey>();

            try
            {

                if(!IsConnected())
                {
                    m_logger.Trace("Search in BLFs failed - not connected");
                    return retval;
                }

                for(Int32 retryCount = 0; retryCount < 3; retryCount++)
                {
                    m_logger.Trace("Try {0}", retryCount);
                    try
                    {
                        if(retryCount == 1)
                        {
                            m_logger.Info("Create UccFunctionKeyRequestsClient");
                            m_uccFunctionKeyRequestsClient = new UccFunctionKeyRequestsClient(m_binding, m_endpointAddress);
                        }
                        else if(retryCount == 2)
                        {
                            m_logger.Warn("Communication error. Try reconnect");
                            Connect();
                        }

                        UccFunctionKeySearchResult searchResult = m_uccFunctionKeyRequestsClient.SearchFunctionKeys(searchString, String.Empty, false);
                        if(searchResult == null)
                        {
                            break;
                        }

                        if(searchResult.FunctionKeys == null)
                        {
                            break;
                        }

                        foreach(UccFunctionKey functionKey in searchResult.FunctionKeys)
                        {
                            retval.Add(functionKey);
                        }

                        m_uccFunctionKeyRequestsClient.TerminateSearchRequest(searchResult.SearchId);
                        return retval;
                    }
                    catch(CommunicationException comExc)
                    {
                        if(retryCount == 0)
                        {
                            m_logger.Trace("WCF connection timed out. Reconnect interface.");
                        }
                        else
                        {
                            m_logger.ErrorException("SearchFunctionKeys threw an exception.", comExc);
                        }
                    }
                    catch(Exception exc)
                    {
                        m_logger.ErrorException("SearchFunctionKeys threw an exception.", exc);
                    }
                }
            }
            catch
            {
            }
            return retval;
        }

        /// <summary>
        /// Queries the address book service and turns each row into a Contact with typed numbers,
        /// using the same three-attempt retry. Rows with no phone numbers, fewer than two summary
        /// values, or only empty numbers are dropped. Returns an empty list when disconnected or
        /// when all attempts fail.
        /// </summary>
        internal List<Contact> SearchInAddressbook(String searchString)
        {
            var retval = new List<Contact>();
            try
            {
                if(!IsConnected())
                {
                    m_logger.Trace("Search in addressbook failed - not connected");
                    return retval;
                }

                for(Int32 retryCount = 0; retryCount < 3; retryCount++)
                {
                    m_logger.Trace("Try {0}", retryCount);
                    try
                    {
                        if(retryCount == 1)
                        {
                            m_logger.Info("Create UccFunctionKeyRequestsClient");
                            m_uccAddressbookRequestsClient = new UccAddressbookRequestsClient(m_binding, m_endpointAddress);
                        }
                        else if(retryCount == 2)
                        {
                            m_logger.Warn("Communication error. Try reconnect");
                            Connect();
                        }

                        // Passes an empty first string, the search text and the fixed values 0,
                        // 50, "familyname" and true; the returned columns are matched to each
                        // row's phone numbers by position below.
                        m_uccAddressbookRequestsClient.GetSummaryTable(out _, out var columns, out var rows, String.Empty, searchString, 0, 50, "familyname", true);
                        if(rows != null)
                        {
                            foreach(UccAddressbookEntrySummary row in rows)
                            {
                                if(row.PhoneNumbers == null || row.PhoneNumbers.Count == 0 || row.SummaryValues.Count < 2)
                                {
                                    continue;
                                }

                                // Summary values are read by position: last name, first name, then
                                // an optional company name.
                                var lastName = row.SummaryValues[0];
                                var firstName = row.SummaryValues[1];

                                var companyName = string.Empty;
                                if(row.SummaryValues.Count > 2)
                                {
                                    companyName = row.SummaryValues[2];
                                }

                                var displayName = UccUtils.MakeDisplayName(firstName, lastName, String.Empty, companyName);
                                // i advances for every phone entry, including empty ones, so each
                                // number stays paired with the column at the same index.
                                Int32 i = 0;
                                Boolean hasNumbers = false;

                                var phoneNumbers = new List<ContactPhoneNumber>();
                                // internal column is not included in rows
                                if(!String.IsNullOrEmpty(row.InternalNumber))
                                {
                                    phoneNumbers.Add(new ContactPhoneNumber()
                                    {
                                        NumberValue = row.InternalNumber,
                                        NumberType = "BusinessTelephoneNumber",
                                    });
                                }

                                foreach(String phoneNumber in row.PhoneNumbers)
                                {
                                    String numberType = String.Empty;
                                    // Numbers beyond the column count get an empty type, which the
                                    // switch maps to business.
                                    if(i < columns.Length)
                                    {
                                        numberType = columns[i].DisplayKeyValue;
                                    }

                                    i++;
                                    if(String.IsNullOrEmpty(phoneNumber))
                                    {
                                        continue;
                                    }

                                    hasNumbers = true;
                                    var type = String.Empty;
                                    // Maps column keys to Outlook-style number type names, with
                                    // unknown keys becoming business. Example: columns
                                    // PRIVATEPHONENUMBER, OFFICEPHONENUMBER, MOBILEPHONENUMBER and
                                    // numbers "", "123", "456" skip the first, then give 123 as
                                    // business and 456 as mobile.
                                    switch(numberType)
                                    {
                                        case "PRIVATEPHONENUMBER":
                                        {
                                            type = "HomeTelephoneNumber";
                                            break;
                                        }
                                        case "OFFICEPHONENUMBER":
                                        {
                                            type = "BusinessTelephoneNumber";
                                            break;
                                        }
                                        case "MOBILEPHONENUMBER":
                                        {
                                            type = "MobileTelephoneNumber";
                                            break;
                                        }
                                        default:
                                        {
                                            type = "BusinessTelephoneNumber";
                                            break;
                                        }

                                    }

                                    phoneNumbers.Add(new ContactPhoneNumber()
                                    {
                                        NumberValue = phoneNumber,
                                        NumberType = type,
                                    });
                                }

                                // hasNumbers is set only from row.PhoneNumbers, so a row whose
                                // only number is the internal one is dropped.
                                if(!hasNumbers)
                                {
                                    continue;
                                }

                                Contact currentContact = new Contact()
                                {
                                    FirstName = firstName,
                                    LastName = lastName,
                                    CompanyName = companyName,
                                    FullName = displayName,
                                    Numbers = phoneNumbers,
                                };

                                retval.Add(currentContact);
                            }
                        }

                        return retval;
                    }
                    catch(CommunicationException comExc)
                    {
                        if(retryCount == 0)
                        {
                            m_logger.Trace("WCF connection timed out. Reconnect interface.");
                        }
                        else
                        {
                            m_logger.ErrorException("GetSummaryTable threw an exception.", comExc);
                        }
                    }
                    catch(Exception exc)
                    {
                        m_logger.ErrorException("GetSummaryTable threw an exception.", exc);
                    }
                }
            }
            catch
            {
            }
            return retval;
        }
    }
}
