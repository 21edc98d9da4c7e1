using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using de.cyteren.integration.uci.java.v30.types;
using NLog;

namespace UccAPI
{
    /// <summary>
    /// Queue encapsulates all <see cref="Queue"/> data
    /// </summary>
    [DataContract(Name = "QueueInfos")]
    [SuppressMessage("ReSharper", "ConstantNullCoalescingCondition")]
    [KnownType(typeof(Queue))]
    [KnownType(typeof(QueueCall))]
    [KnownType(typeof(QueueAgent))]
    public abstract class QueueInfos
    {
        /// <summary>
        /// ID of this Queue
        /// </summary>
        [DataMember]
        public string Id { get; set; }

        /// <summary>
        /// state
        /// </summary>
        [DataMember]
        public string State { get; set; }

        /// <summary>
        /// Reference to the Queue
        /// </summary>
        [DataMember]
        public Queue Queue { get; set; }

        /// <summary>
        /// ctor.
        /// </summary>
        protected QueueInfos()
        {
        }
    }
}
