using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using de.cyteren.integration.uci.java.v30.types;
using NLog;
using Logger = NLog.Logger;

namespace UccAPI
{
    /// <summary>
    /// QueueAgent encapsulates all <see cref="QueueAgent"/> data
    /// </summary>
    [DataContract(Name = "QueueAgent")]
    public class QueueAgent : QueueInfos
    {
        /// <summary>
        /// Name of the QueueAgent
        /// </summary>
        [DataMember]
        public string AgentName { get; set; }

        /// <summary>
        /// BusyLampField reference
        /// </summary>
        [DataMember]
        public object BusyLampField { get; set; }

        /// <summary>
        /// <see cref="QueueCall"/> reference
        /// </summary>
        [DataMember]
        public QueueCall QueueCall { get; set; }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="id"></param>
        /// <param name="agentName"></param>
        /// <param name="queue"></param>
        /// <param name="state"></param>
        /// <param name="loggedIn"></param>
        public QueueAgent(string id, string agentName, Queue queue, string state, bool loggedIn)
        {
            Id = id;
            AgentName = agentName;
            Queue = queue;
            State = state;
            LoggedIn = loggedIn;
        }

        /// <summary>
        /// LoggedIn
        /// </summary>
        [DataMember]
        public bool LoggedIn { get; set; }

        /// <summary>
        /// CachedLoggedIn
        /// </summary>
        [DataMember]
        public bool CachedLoggedIn { get; set; }

        /// <summary>
        /// UserMe
        /// </summary>
        [DataMember]
        public bool UserMe { get; set; }

        /// <summary>
        /// Equals
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj) => Equals(obj as QueueAgent);

        /// <summary>
        /// Equals
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        protected bool Equals(QueueAgent other)
        {
            // An obj that is not a QueueAgent arrives here as null, so Equals on any other type is
            // false.
            if (ReferenceEquals(other, null))
                return false;
            // AgentName and Id are dereferenced directly; a null on this side throws instead of
            // comparing false.
            if (!AgentName.Equals(other.AgentName))
                return false;
            if (!Id.Equals(other.Id))
                return false;
            // The queue check is skipped when either side has no Queue, so an agent without a
            // queue equals the same agent in any queue.
            if (Queue != null && other.Queue != null && !Queue.Id.Equals(other.Queue.Id))
                return false;
            // GetHashCode uses only AgentName, which stays consistent because equal agents always
            // share that name.
            return true;
        }

        /// <summary>
        /// GetHashCode
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode() => AgentName == null ? 0 : AgentName.GetHashCode();
    }
}
