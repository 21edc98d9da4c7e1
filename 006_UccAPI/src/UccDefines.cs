/*
 * Holds shared string and numeric constants for application naming, event log naming, the redial
 * list size limit and inter-process signalling names.
 */
namespace UccAPI
{
  public class UccDefines
  {
    public const string UCI_APPLICATIONNAME = "CyterenWindows";
    public const string EVENTLOG_NAME = "CYTEREN";
    public const int MAX_REDIALLISTENTRIES = 30;

    public const string UCCLIENT_RUNNINGINSTANCESEMAPHORE = "SfUcClientRunning";
    public const string UCCLIENT_TERMINATION_MSG = "TermSfUcClientReq";
    public const string UCCLIENT_POPUP_MSG = "PopUpSfUcClientReq";

    public const string UCCLIENT_SHORTNAME_GENERIC = "App";
    public const string UCCLIENT_SHORTNAME_LEGACY = "UccClient";

    /// <summary>
    /// The constructor is private, so the class can only be used through its constants.
    /// </summary>
    UccDefines() { } // prevent construtor from being created
  }
}
