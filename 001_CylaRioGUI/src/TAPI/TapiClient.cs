/*
 * Opens its own TAPI manager on construction and lists its line names; Close shuts that manager
 * down.
 */
using System.Collections.Generic;
using System.Linq;
using Tapi;

namespace CylaRio.TAPI
{
    /// <summary>Lists the TAPI lines of this machine.</summary>
    public class TapiClient
    {
        private readonly TapiManager manager = new TapiManager("CylaRio");

        public List<string> GetLines()
        {
            return manager.Lines.Select(line => line.Name).ToList();
        }

        public void Close()
        {
            manager.Shutdown();
        }
    }
}
