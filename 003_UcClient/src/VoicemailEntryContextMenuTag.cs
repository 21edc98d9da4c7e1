/*
 * Holds the voicemail folder that a voicemail entry's context menu acts on.
 */
using UccAPI;

namespace UcClient
{
    class VoicemailEntryContextMenuTag
    {
        internal VoicemailEntryContextMenuTag(UccVoicemailFolder folder)
        {
            VoicemailFolder = folder;
        }

        public UccVoicemailFolder VoicemailFolder { get; set; }
    }
}
