using System;
using System.Runtime.Serialization;

namespace UccAPI
{
    /// <summary>
    /// Event arguments for the UccWavePlaybackStateEvent event.<br />
    /// This event is triggered, whenever a wave player state is changed. It provides information about the play back state.
    /// </summary>
    [DataContract(Name = "UccWavePlaybackStateEvent")]
    public class UccWavePlaybackStateEvent : UccEventBase
    {
        #region UccWavePlaybackStateEvent class implementation
        #region Constructors
        /// <summary>
        /// The times are copied as given. Nothing checks that CurrentTime lies within TotalTime or
        /// that either value is non-negative.
        /// </summary>
        internal UccWavePlaybackStateEvent(UccWavePlaybackState state, TimeSpan totalTime, TimeSpan currentTime, UccRecordingFileType fileType, string entryId)
        {
            State = state;
            TotalTime = totalTime;
            CurrentTime = currentTime;
            FileType = fileType;
            EntryId = entryId;
        }
        #endregion

        #region Data Members
        /// <summary>
        /// The current wave player state.
        /// </summary>
        [DataMember]
        public UccWavePlaybackState State 
        { 
            get;
            set; 
        }

        /// <summary>
        /// The total play back time of the current clip.
        /// </summary>
        [DataMember]
        public TimeSpan TotalTime 
        { 
            get;
            set; 
        }

        /// <summary>
        /// The current play back time.
        /// </summary>
        [DataMember]
        public TimeSpan CurrentTime 
        { 
            get;
            set; 
        }

        /// <summary>
        /// The UccRecordingFileType of the current recording clip.
        /// </summary>
        [DataMember]
        public UccRecordingFileType FileType
        {
            get;
            set;
        }

        /// <summary>
        /// The entry id of the current recording clip.
        /// </summary>
        [DataMember]
        public string EntryId
        {
            get;
            set;
        }

        /// <summary>
        /// The event type.
        /// </summary>
        [DataMember]
        public override UccEventType EventType
        {
            get
            {
                return UccEventType.UccWavePlaybackStateEvent;
            }
            // The value is discarded, so the type cannot be overwritten by deserialization.
            set
            {
                // Do nothing...
            }
        }

        /// <summary>
        /// The event type filter.
        /// </summary>
        [DataMember]
        public override UccEventTypeFilter EventFilter
        {
            get
            {
                return UccEventTypeFilter.UccWavePlayerEvents;
            }
            // Playback events always go under the wave player filter.
            set
            {
                // Do nothing...
            }
        }
        #endregion
        #endregion
    }
}
