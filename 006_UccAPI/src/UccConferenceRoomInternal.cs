/*
 * Groups the conference calls of one room. A list keeps them in insertion order and a dictionary
 * indexes them by UCI call ID. Both collections are updated together, and the properties hand out
 * the live collections rather than copies.
 */
using System.Collections.Generic;

namespace UccAPI
{
  internal class UccConferenceRoomInternal
  {
    private List<UccConferenceCallInternal> m_confCalls;
    private Dictionary<string, UccConferenceCallInternal> m_dictionaryConfCalls;
    private string m_roomId;

    internal UccConferenceRoomInternal(string roomId)
    {
      m_roomId = roomId;
      m_confCalls = new List<UccConferenceCallInternal>();
      m_dictionaryConfCalls = new Dictionary<string, UccConferenceCallInternal>();
    }

    /// <summary>
    /// A call whose ID is already present is silently ignored, so neither collection ever holds two
    /// entries for one ID.
    /// </summary>
    internal void AddConferenceCall(UccConferenceCallInternal confCall)
    {
      if (!m_dictionaryConfCalls.ContainsKey(confCall.UciCallId))
      {
        m_confCalls.Add(confCall);
        m_dictionaryConfCalls[confCall.UciCallId] = confCall;
      }
    }

    /// <summary>
    /// Removes the call from both collections. An unknown ID does nothing.
    /// </summary>
    internal void RemoveConferenceCall(string uciCallId)
    {
      if (m_dictionaryConfCalls.ContainsKey(uciCallId))
      {
        var conferenceCallInfo = m_confCalls.Find((item) => item.UciCallId == uciCallId);
        if(conferenceCallInfo != null)
        {
          m_confCalls.Remove(conferenceCallInfo);
        }
        m_dictionaryConfCalls.Remove(uciCallId);
      }
    }

    internal bool HasCalls { get { return m_confCalls.Count > 0; } }
    internal string RoomId { get { return m_roomId; } }
    /// <summary>
    /// Callers that change these collections directly bypass the pairing kept by the add and remove
    /// methods.
    /// </summary>
    internal List<UccConferenceCallInternal> ConferenceCalls { get { return m_confCalls; } }
    internal Dictionary<string, UccConferenceCallInternal> DictionaryConfCalls { get { return m_dictionaryConfCalls; } }
  }
}
