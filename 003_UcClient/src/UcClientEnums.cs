namespace UcClient
{
    /// <summary>
    /// The kinds of widget the client shows, in panels, in the call manager and in the quick
    /// access bar. The dock area keeps panels by these names.
    /// </summary>
    public enum WidgetTypes
    {
        WidgetTypeUnknown,
        WidgetAddressbook,
        WidgetBusyLampField,
        WidgetCall,
        WidgetCallButtonBar,
        WidgetCallEgg,
        WidgetCallList,
        WidgetCallManager,
        WidgetChatHistory,
        WidgetChatManager,
        WidgetChatSession,
        WidgetConferences,
        WidgetDial,
        WidgetDoorline,
        WidgetFax,
        WidgetFaxList,
        WidgetFunctionKey,
        WidgetFunctionKeys,
        WidgetIFmc,
        WidgetIQueue,
        WidgetOwnPresence,
        WidgetQabDial,
        WidgetQabLogo,
        WidgetQabRedirectionItem,
        WidgetQabRedirections,
        WidgetRedirections,
        WidgetVoicemailList,
        WidgetWebBrowser
    }

    /// <summary>What a button of the call button bar does.</summary>
    public enum CallButtonAction
    {
        CallButtonNone,
        CallButtonConsult,
        CallButtonTransferConsultationCall,
        CallButtonConference,
        CallButtonConferenceConsultationcall,
        CallButtonForward,
        CallButtonVoicebox,
        CallButtonCcbs,
        CallButtonCollaboration,
        CallButtonFunctions
    }

    /// <summary>What dropping a dragged item on a target does.</summary>
    public enum UccDragDropEffect
    {
        DragDropNone,
        DragDropPlaceCall,
        DragDropTransfer,
        DragDropConsultation,
        DragDropConference,
        DragDropChat,
        DragDropGroupchat
    }

    /// <summary>Where a dragged item comes from.</summary>
    public enum UccDragDropSource
    {
        DragDropSourceBusyLampField,
        DragDropSourceCall,
        DragDropSourceActiveCallControl,
        DragDropSourceChatPeer,
        DragDropSourcePhoneCall,
        DragDropSourceQuickDial
    }

    public enum DragDropMouseState
    {
        MouseStateNone,
        MouseStatePressed,
        MouseStateMoved,
        MouseStateReleased
    }

    /// <summary>How a busy lamp field tile is drawn.</summary>
    public enum BlfVisualizationType
    {
        BlfFavorite,
        BlfChatBubble,
        BlfRegularExpandOverlay,
        BlfRegularExpandOverlayDragDropWithBtOption,
        BlfRegularBlindTransferOverlay
    }

    /// <summary>The pop-up or tooltip a busy lamp field tile shows at the moment.</summary>
    public enum BlfCurrentPopUp
    {
        None,
        TooltipPhoneState,
        TooltipChatPresenceState,
        TooltipDnd,
        PopUpRedirections,
        PopUpCallGrabbing
    }

    /// <summary>The pop-up or tooltip the own presence widget shows at the moment.</summary>
    public enum OwnPresenceCurrentPopUp
    {
        None,
        TooltipPhoneState,
        TooltipChatPresenceState,
        TooltipConfigureChatState,
        TooltipDnd,
        TooltipPrimaryPhone,
        TooltipSettings,
        PopUpRedirections
    }

    /// <summary>Why a contact search runs; it decides what picking a result does.</summary>
    public enum ContactSearchUseCase
    {
        ContactSearchDefault,
        ContactSearchDialWidget,
        ContactSearchCallMenu,
        ContactSearchChoosePhoneNumber,
        ContactSearchChooseFaxNumber
    }

    /// <summary>Where the call button bar sits in the call manager.</summary>
    public enum ButtonBarPosition
    {
        ButtonBarOff,
        ButtonBarTop,
        ButtonBarBottom,
        ButtonBarBelowPrimaryCall,
        ButtonBarBelowReferenceCall
    }

    /// <summary>Where a call's peer video is shown.</summary>
    public enum CallEggPeerVideoMode
    {
        PeerVideoHidden,
        PeerVideoInCallEgg,
        PeerVideoInOwnWindow
    }

    /// <summary>State of the external video meeting application.</summary>
    public enum NeonStatus
    {
        NeonIdle,
        NeonLaunching,
        NeonMeetingIdle,
        NeonMeetingRunning
    }

    /// <summary>The usage events reported by TrackingUtils.</summary>
    public enum TrackedEvent
    {
        StartApp,
        Login,
        ServerVersion
    }

    /// <summary>
    /// XMPP presence priority of the client's chat resource (setting ChatPresencePriority,
    /// default 5): a higher value makes the server route chats to this client first.
    /// </summary>
    public enum ChatPresenceLevels
    {
        PREFER_OTHER_CHATCLIENT = 0,
        NORMAL = 5,
        PREFERRED_CHATCLIENT = 10
    }

    /// <summary>The panel buttons of the quick access bar's windows widget.</summary>
    public enum QabWindowsButtons
    {
        CallManager,
        Addressbook,
        FunctionKeys,
        Redirections,
        IFmc,
        Chat,
        CallList,
        Voicemail,
        FaxList,
        Conferences,
        IQueue,
        VideoMeeting
    }

    /// <summary>The tabs of the fax list, in the order WidgetFaxList adds them.</summary>
    public enum FaxListPages
    {
        Inbox,
        Private,
        Old,
        Sent,
        Outbox
    }

    /// <summary>Ids of the global hotkeys; WM_HOTKEY hands them back in WParam.</summary>
    public enum KeyboardHotkeys
    {
        DialSelectedString = FormMain.HOTKEYID_DIAL_SELECTED_STRING,
        DialNumberFromClipboard = FormMain.HOTKEYID_DIAL_CLIPBOARD_STRING,
        AcceptCall = FormMain.HOTKEYID_CALL_ACCEPT,
        DisconnectCall = FormMain.HOTKEYID_CALL_DISCONNECT,
        SearchString = FormMain.HOTKEYID_SEARCH_BLF,
        SetForegroundWindowOnFakeHotKey = FormMain.HOTKEYID_SETFOREGROUNDWINDOW
    }
}
