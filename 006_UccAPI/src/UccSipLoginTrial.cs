/*
 * Holds a server address, supplied once at construction and exposed read-only afterwards; there is
 * no other state or behaviour.
 */
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using NLog;



namespace UccAPI
{
    internal class UccSipLoginTrial
    {
        internal UccSipLoginTrial(string serverAddress)
        {
            this.ServerAddress = serverAddress;
        }

        internal string ServerAddress { get; }
    }


}
