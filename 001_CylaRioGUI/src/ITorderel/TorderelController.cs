/*
 * Builds one tab-separated line from a call, sends it to a fixed local port and waits for a
 * one-line reply. Any reply other than "OK", and any socket or stream failure, surfaces as
 * TorderelConnectionException.
 */
using System;
using System.IO;
using System.Net.Sockets;
using CylaRio.Domain;

namespace CylaRio.ITorderel
{
    /// <summary>
    /// Hands call details to the TORDEREL workstation's telephony interface on this computer: one
    /// tab-separated record per call, acknowledged with "OK".
    /// </summary>
    public static class TorderelController
    {
        /// <summary>The local port of the workstation's telephony interface.</summary>
        public static int Port = 50100;

        public static void SendCallInfo(Call call)
        {
            // The fields go in a fixed order. A missing contact gives an empty field, and line
            // breaks in the note become spaces so the record stays on one line. Times use the
            // sortable yyyy-MM-ddTHH:mm:ss form.
            string record = String.Join("\t", call.Id, call.Direction, call.Number, call.Contact?.Name,
                call.Start.ToString("s"), call.End.ToString("s"), call.Success, (call.Note ?? "").Replace("\r\n", " ").Replace("\n", " "));
            try
            {
                using (var client = new TcpClient("127.0.0.1", Port))
                using (var reader = new StreamReader(client.GetStream()))
                using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true })
                {
                    writer.WriteLine(record);
                    // ReadLine blocks until the peer answers or closes the connection; a closed
                    // stream returns null, which also counts as refused.
                    if (reader.ReadLine() != "OK")
                        throw new TorderelConnectionException("TORDEREL hat die Anrufdaten nicht angenommen.");
                }
            }
            catch (Exception e) when (e is SocketException || e is IOException)
            {
                // The rejection thrown above is of neither type, so it passes through unwrapped.
                throw new TorderelConnectionException("TORDEREL ist nicht erreichbar.", e);
            }
        }
    }

    public class TorderelConnectionException : Exception
    {
        public TorderelConnectionException(string msg) : base(msg) { }

        public TorderelConnectionException(string msg, Exception e) : base(msg, e) { }
    }
}
