using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json.Linq;

namespace UcClient
{
    /// <summary>
    /// Cuts a stream of JSON objects that arrives in arbitrary chunks (the video meeting app's
    /// IPC link) into whole objects: text is buffered until an object's closing brace arrives;
    /// braces inside strings do not count.
    /// </summary>
    public class SequentialJsonParser
    {
        private readonly StringBuilder m_buffer = new StringBuilder();

        public void ClearBuffer()
        {
            m_buffer.Clear();
        }

        /// <summary>The objects the received text completes, in order; an incomplete rest stays buffered.</summary>
        public IEnumerable<JObject> OnMessageReceived(string received)
        {
            m_buffer.Append(received);
            var objects = new List<JObject>();
            int depth = 0, start = 0;
            bool inString = false, escaped = false;
            for (int i = 0; i < m_buffer.Length; i++)
            {
                char c = m_buffer[i];
                if (inString)
                {
                    if (escaped)
                        escaped = false;
                    else if (c == '\\')
                        escaped = true;
                    else if (c == '"')
                        inString = false;
                    continue;
                }
                if (c == '"' && depth > 0)
                    inString = true;
                else if (c == '{' && depth++ == 0)
                    start = i;
                else if (c == '}' && depth > 0 && --depth == 0)
                {
                    objects.Add(JObject.Parse(m_buffer.ToString(start, i - start + 1)));
                }
            }
            // Complete objects and the separators between them are dropped; an open object stays.
            m_buffer.Remove(0, depth > 0 ? start : m_buffer.Length);
            return objects;
        }
    }
}
