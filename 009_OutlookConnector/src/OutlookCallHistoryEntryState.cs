namespace OutlookConnector
{
    /// <summary>What a row of the call history shows; MoreDataAvailable is the "load more" row.</summary>
    public enum OutlookCallHistoryEntryState
    {
        Incoming,
        Outgoing,
        MissedIncomingCall,
        MissedOutgoingCall,
        MoreDataAvailable
    }
}
