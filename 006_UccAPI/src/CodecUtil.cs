/*
 * Turns a comma- or semicolon-separated codec list into the set of enabled codecs and the priority
 * values passed to PJSIP. Each constructor and the CodecString setter go through ParseCodecString,
 * which clears the previous state, keeps known tokens in the order given, and falls back to
 * DefaultCodecString when no audio codec survives. The query members then read the dictionary and
 * counters that the parse filled.
 */
using System.Collections.Generic;

namespace UccAPI
{
    internal class CodecUtil
    {
        /// <summary>
        /// Used by the parameterless constructor and as the fallback whenever a parse yields no
        /// known audio codec; it contains audio codecs, so the fallback parse always succeeds.
        /// </summary>
        internal static readonly string DefaultCodecString = "g722,alaw,ulaw,h264";

        /// <summary>
        /// Tokens outside this set are dropped with a warning; the audio and video subsets only
        /// drive the two counters.
        /// </summary>
        private static HashSet<string> m_knownTokenSet = new HashSet<string> { G722, ALaw, ULaw, Opus, H264 };
        private static HashSet<string> m_knownTokenSetAudio = new HashSet<string> { G722, ALaw, ULaw, Opus };
        private static HashSet<string> m_knownTokenSetVideo = new HashSet<string> { H264 };

        private static NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();
        private const string G722 = "g722";
        private const string ALaw = "alaw";
        private const string ULaw = "ulaw";
        private const string Opus = "opus";
        private const string H264 = "h264";

        internal const int PjmediaCodecPrioDisabled = 0;
        internal const int PjmediaCodecPrioNormal = 128;

        private int m_countAudioCodecs = 0;
        private int m_countVideoCodecs = 0;
        private string m_verifiedCodecString = string.Empty;
        private List<string> m_verifiedCodecsList = new List<string>();
        /// <summary>
        /// Maps each accepted token to its position among the accepted tokens, which
        /// GetPjSipCodecPrio turns into a priority.
        /// </summary>
        private Dictionary<string, int> m_verifiedCodecsDictionary = new Dictionary<string, int>();

        internal CodecUtil()
        {
            ParseCodecString(DefaultCodecString);
        }

        internal CodecUtil(string codecString)
        {
            ParseCodecString(codecString);
        }

        internal string CodecString
        {
            // Returns the normalized, lowercase, comma-joined list of accepted tokens, not the raw
            // input; setting it reparses from scratch.
            get => m_verifiedCodecString;
            set => ParseCodecString(value);
        }

        internal bool IsG722Enabled => IsCodecEnabled(G722);
        internal bool IsALawEnabled => IsCodecEnabled(ALaw);
        internal bool IsULawEnabled => IsCodecEnabled(ULaw);
        internal bool IsOpusEnabled => IsCodecEnabled(Opus);
        internal bool IsH264Enabled => IsCodecEnabled(H264);

        internal uint GetPjSipPrioG722 => GetPjSipCodecPrio(G722);
        internal uint GetPjSipPrioALaw => GetPjSipCodecPrio(ALaw);
        internal uint GetPjSipPrioULaw => GetPjSipCodecPrio(ULaw);
        internal uint GetPjSipPrioOpus => GetPjSipCodecPrio(Opus);
        internal uint GetPjSipPrioH264 => GetPjSipCodecPrio(H264);

        internal bool IsVideoEnabled => m_countVideoCodecs > 0;
        internal bool IsAudioEnabled => m_countAudioCodecs > 0;

        /// <summary>
        /// Earlier tokens rank higher: for the default string, g722 gets 128, alaw 127, ulaw 126
        /// and h264 125, and an absent codec gets 0 (disabled).
        /// </summary>
        internal uint GetPjSipCodecPrio(string codec)
        {
            return m_verifiedCodecsDictionary.TryGetValue(codec, out int count) 
                ? (uint) (PjmediaCodecPrioNormal - count) 
                : PjmediaCodecPrioDisabled;
        }

        internal bool IsCodecEnabled(string codec)
        {
            return m_verifiedCodecsDictionary.ContainsKey(codec);
        }

        private void ParseCodecString(string codecString)
        {
            m_logger.Trace($"Parse: {codecString}");
            Reset();

            if (!string.IsNullOrEmpty(codecString))
            {
                // Lowercasing and mapping ';' to ',' make "Opus; G722" parse the same as
                // "opus,g722".
                var codecTokenArray = codecString.ToLower().Replace(';', ',').Split(',');

                if (codecTokenArray != null && codecTokenArray.Length > 0)
                {
                    int i = 0;

                    foreach (var codec in codecTokenArray)
                    {
                        var codecToken = codec.Trim();

                        if (!m_knownTokenSet.Contains(codecToken))
                        {
                            m_logger.Warn($"Unsupported codec token {codecToken}");
                        }
                        else
                        {
                            m_verifiedCodecsList.Add(codecToken);
                            // i counts only accepted tokens, so unknown tokens leave no gaps in
                            // positions; a repeated token is listed twice and keeps the later
                            // position here.
                            m_verifiedCodecsDictionary[codecToken] = i++;

                            if (m_knownTokenSetAudio.Contains(codecToken))
                            {
                                m_countAudioCodecs++;
                            }

                            if (m_knownTokenSetVideo.Contains(codecToken))
                            {
                                m_countVideoCodecs++;
                            }
                        }
                    }

                    // A list with known codecs but none for audio, such as "h264", is rejected
                    // like an empty one and replaced by the default.
                    if (i == 0)
                    {
                        m_logger.Warn($"No known codec found: {codecString}");
                    }
                    else if (m_countAudioCodecs == 0)
                    {
                        m_logger.Warn($"No known audio codec found: {codecString}");
                    }
                    else
                    {
                        // The rebuilt string keeps input order and omits unknown tokens.
                        foreach (var codec in m_verifiedCodecsList)
                        {
                            if (!string.IsNullOrEmpty(m_verifiedCodecString))
                            {
                                m_verifiedCodecString += ",";
                            }

                            m_verifiedCodecString += codec;
                        }

                        return;
                    }
                }
            }

            // Reached for null or empty input, no known token, or no audio codec; the default
            // string always parses, so this recursion goes one level deep.
            ParseCodecString(DefaultCodecString);
        }

        /// <summary>
        /// Clears all parse results first, so every parse replaces the previous configuration
        /// rather than adding to it.
        /// </summary>
        private void Reset()
        {
            m_verifiedCodecString = string.Empty;
            m_verifiedCodecsList.Clear();
            m_verifiedCodecsDictionary.Clear();
            m_countAudioCodecs = 0;
            m_countVideoCodecs = 0;
        }

    }
}
