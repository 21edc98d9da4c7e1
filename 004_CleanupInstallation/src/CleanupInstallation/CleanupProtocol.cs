/*
 * Keeps one shared log writer in static fields: Initialize creates a timestamped file in the temp
 * folder, WriteProtocolEntry appends and flushes each line, Close flushes and closes the file, and
 * ShowLog opens it. Entries written before Initialize are dropped without notice.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace CleanupInstallation
{
    class CleanupProtocol
    {
        static       string                             m_logFileName                               = String.Empty;
        static       TextWriter                         m_textWriter                                = null;

        internal static void Initialize()
        {
            DateTime                                    currentTime                                 = DateTime.Now;
            // The file name uses local time fields without zero padding, so two runs started in
            // the same second share a name, and append mode then adds to the existing file.
            m_logFileName = Path.Combine( Path.GetTempPath(), $"UCC Cleanup {currentTime.Year}-{currentTime.Month}-{currentTime.Day}_{currentTime.Hour}-{currentTime.Minute}-{currentTime.Second}.log" );
            m_textWriter = new StreamWriter( m_logFileName, true, Encoding.UTF8 );
        }

        internal static void Close()
        {
            if ( m_textWriter == null )
            {
                return;
            }

            m_textWriter.Flush();
            m_textWriter.Close();
        }

        internal static void ShowLog()
        {
            if ( String.IsNullOrEmpty( m_logFileName ) )
            {
                return;
            }

            Process.Start( m_logFileName );
        }

        internal static void WriteProtocolEntry( String protocolLine )
        {
            if ( m_textWriter == null )
            {
                return;
            }

            m_textWriter.WriteLine( protocolLine );
            m_textWriter.Flush();
        }
    }
}
