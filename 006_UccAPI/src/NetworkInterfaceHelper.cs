using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Net;
using System.Net.Sockets;

namespace UccAPI
{
    /// <summary>
    /// Picks the local IPv4 address to announce for a given server: the adapter the system would
    /// use to reach it, then the adapter address sharing the longest leading text with the next hop
    /// or, without one, the server address.
    /// </summary>
    class NetworkInterfaceHelper
    {
        private static NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Accepts a literal IP or a host name. A name is resolved and only the first returned
        /// IPv4 address is used, or the first address if none is IPv4. Every failure, including a failed lookup, yields an empty string rather
        /// than an exception.
        /// </summary>
        internal static string GetBestOwnIp(string destinationAddressString)
        {
            IPAddress destinationAddress;
            if (IPAddress.TryParse(destinationAddressString, out destinationAddress))
            {
                return GetBestOwnIp(destinationAddress);
            }
            else
            {
                // If server address is FQDN, resolve it to IP address
                try
                {
                    m_logger.Info("Resolve: " + destinationAddressString);
                    IPHostEntry hostInfo = Dns.GetHostEntry(destinationAddressString);
                    if (hostInfo.AddressList != null && hostInfo.AddressList.Length > 0)
                    {
                        // The resolver may return IPv6 addresses first, so the first IPv4 address is taken.
                        return GetBestOwnIp(Array.Find(hostInfo.AddressList, a => a.AddressFamily == AddressFamily.InterNetwork) ?? hostInfo.AddressList[0]);
                    }
                    else
                    {
                        m_logger.Warn("Could not resolve host address " + destinationAddressString + ".");
                    }
                }
                catch (Exception Ex)
                {
                    m_logger.Warn(string.Format("Could not resolve host address {0}. Exception: {1}", destinationAddressString, Ex));
                }
            }
            return string.Empty;
        }

        private static string GetBestOwnIp(IPAddress destinationAddress)
        {
            try
            {
                m_logger.Info("Destination: {0}", destinationAddress.ToString());

                // Get network interface depending on destination IP address
                uint bestInterface;
                // GetAddressBytes is in network order, and ToUInt32 reads them in machine order,
                // so on little-endian hosts the resulting value keeps the bytes in wire order as
                // the native call expects. For IPv6 only the first four of the sixteen bytes are
                // read.
                int returnValue = IPHelperInvoke.GetBestInterface(BitConverter.ToUInt32(destinationAddress.GetAddressBytes(), 0), out bestInterface);
                if (returnValue != 0) // != NO_ERROR
                {
                    m_logger.Error("Did not find best interface for destination {0}, error: {1}", destinationAddress.ToString(), returnValue);
                    return string.Empty;
                }

                MyAdapterInfo bestAdapterInfo;
                // The adapter cache is filled once in the static constructor, so an adapter added
                // after that is not found here and this returns empty.
                if (!MyAdapterInfoCache.GetIndexedAdapterInfo((int)bestInterface, out bestAdapterInfo))
                {
                    m_logger.Error("Did not find interface with index {0}", bestInterface);
                    return string.Empty;
                }

                m_logger.Info("Best interface: Adapter {0}, {1}", bestAdapterInfo.AdapterName, bestAdapterInfo.AdapterDescription);

                // An adapter with zero addresses goes to the matching branch, finds no match,
                // skips the fallback, and ends with an empty string.
                if (bestAdapterInfo.AddressList.Count == 1)
                {
                    // Only one address for this interface
                    string firstAdapterAddress = bestAdapterInfo.AddressList[0];
                    m_logger.Info("Adapter {0}, {1} has one single IP address {2} -> take it as own IP address", bestAdapterInfo.AdapterName, bestAdapterInfo.AdapterDescription, firstAdapterAddress);
                    return firstAdapterAddress;
                }
                else
                {
                    // Multiple addresses for best interface, find the one which best matches local route:
                    m_logger.Info("Adapter {0}, {1} has multiple IP addresses: {2}", bestAdapterInfo.AdapterName, bestAdapterInfo.AdapterDescription, bestAdapterInfo.AddressList.Count);
                    foreach (var availableAddress in bestAdapterInfo.AddressList)
                    {
                        m_logger.Info("Available IP address: {0}", availableAddress);
                    }
                    m_logger.Info("-> look for best route");

                    string nextHop = GetBestRoute(destinationAddress);
                    string candidateString;
                    if (!MyAdapterInfoCache.IsNullIpAddress(nextHop))
                    {
                        candidateString = nextHop;
                        m_logger.Info("Find best matching own IP with next hop: " + candidateString);
                    }
                    else
                    {
                        candidateString = destinationAddress.ToString();
                        m_logger.Info("Find best matching own IP with destination address: " + candidateString);
                    }
                    string bestMatch = string.Empty;
                    // Starting at zero means a candidate must share at least its first character
                    // to win. On equal lengths the earlier address in the list is kept, because
                    // the comparison is strictly greater.
                    int iBestMatch = 0;
                    foreach (var ownAddress in bestAdapterInfo.AddressList)
                    {
                        int matchLength = 0;
                        for (int i = 0; i < candidateString.Length; ++i)
                        {
                            if (i < ownAddress.Length && ownAddress[i] == candidateString[i])
                            {
                                ++matchLength;
                            }
                            else
                            {
                                break;
                            }
                        }
                        if (matchLength > iBestMatch)
                        {
                            iBestMatch = matchLength;
                            bestMatch = ownAddress;
                        }
                    }
                    if (!string.IsNullOrEmpty(bestMatch))
                    {
                        m_logger.Info("Longest match: {0}", bestMatch);
                        return bestMatch;
                    }
                    else if (bestAdapterInfo.AddressList.Count > 0)
                    {
                        m_logger.Info("Fallback to first address of best interface: {0}", bestAdapterInfo.AddressList[0]);
                        return bestAdapterInfo.AddressList[0];
                    }
                }
            }
            catch (Exception Ex)
            {
                // Any failure, for instance from a null address, is logged and turns into an empty
                // result.
                m_logger.ErrorException("", Ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Get the next hop address for the given destination
        /// </summary>
        /// <param name="destination"></param>
        /// <returns></returns>
        private static string GetBestRoute(IPAddress destination)
        {
            try
            {
                m_logger.Info(string.Format("Destination: {0}", destination));
                if (destination.AddressFamily != AddressFamily.InterNetwork)
                {
                    m_logger.Error("Destination IP is not IP4");
                    return string.Empty;
                }
                IPHelperInvoke.MIB_IPFORWARDROW row;
                int returnValue;
                // A source address of zero lets the system choose the route without restricting it
                // to one local address.
                returnValue = IPHelperInvoke.GetBestRoute(BitConverter.ToUInt32(destination.GetAddressBytes(), 0), 0, out row);
                if (returnValue != 0) // != NO_ERROR
                {
                    m_logger.Error(string.Format("Could not get best route to destination {0}, error {1}", destination, returnValue));
                    return string.Empty;
                }

                IPAddress nextHop = IpAddressFromInt(row.dwForwardNextHop);
                if (nextHop.Equals(IPAddress.None))
                {
	                m_logger.Error(string.Format("Could not get best route to destination {0}. 'row.dwForwardNextHop' out of range: {1}", destination, row.dwForwardNextHop));
                    return string.Empty;
                }

                m_logger.Info(string.Format("Best route to {0}: next hop {1}", destination, nextHop));

                return nextHop.ToString();
            }
            catch(Exception Ex)
            {
                m_logger.ErrorException("", Ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// The int is reinterpreted as unsigned before widening, so a next hop whose top bit is
        /// set stays within the range the long overload accepts.
        /// </summary>
        private static IPAddress IpAddressFromInt(int p)
        {
            // forward to function with long parameter to avoid recursive call with IPAddress.
            return IpAddressFromInt((long)(uint)p);
        }

        /// <summary>
        /// Only 0 through 4294967295 is accepted, the range the IPAddress(long) constructor allows.
        /// Anything outside it, or any exception, gives IPAddress.None.
        /// </summary>
        private static IPAddress IpAddressFromInt(long p2)
        {
            try
            {
                if (p2 < 0) return IPAddress.None;
                if (p2 > 4294967295) return IPAddress.None;
                return new IPAddress(p2);
            }
            catch (Exception Ex)
            {
                m_logger.ErrorException("", Ex);
            }
            return System.Net.IPAddress.None;
        }

    }

    /// <summary>
    /// Immutable snapshot of one adapter: its index, name, description, and the non-zero IPv4
    /// address strings in the order the system listed them.
    /// </summary>
    class MyAdapterInfo
    {
        public MyAdapterInfo(Int32 index, string adapterName, string adapterDescription, List<string> addressList)
        {
            this.m_index = index;
            this.m_adapterName = adapterName;
            this.m_adapterDescription = adapterDescription;
            this.m_addresslist = addressList;
        }

        private Int32 m_index;
        private string m_adapterName;
        private string m_adapterDescription;
        private List<string> m_addresslist;

        internal int Index
        {
            get { return m_index; }
        }

        internal string AdapterName
        {
            get { return m_adapterName; }
        }

        internal string AdapterDescription
        {
            get { return m_adapterDescription; }
        }

        internal List<string> AddressList
        {
            get { return m_addresslist; }
        }
    }

    /// <summary>
    /// Static map from adapter index to adapter info. It is built in the type initializer, so the
    /// first use pays for the native enumeration.
    /// </summary>
    class MyAdapterInfoCache
    {
        static private NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();
        static ConcurrentDictionary<Int32, MyAdapterInfo> m_indexedIpAdapterInfos;

        /// <summary>
        /// If refreshing throws, the error is logged and the map is simply left empty; the type
        /// initializer itself does not fail.
        /// </summary>
        static MyAdapterInfoCache()
        {
            m_indexedIpAdapterInfos = new ConcurrentDictionary<int,MyAdapterInfo>();
            RefreshAdapterInfos();
        }

        internal static bool GetIndexedAdapterInfo(Int32 index, out MyAdapterInfo adapterInfo)
        {
            return m_indexedIpAdapterInfos.TryGetValue(index, out adapterInfo);
        }

        internal static bool IsNullIpAddress(string candidate)
        {
            if (string.IsNullOrEmpty(candidate)) return true;
            if (candidate == "0.0.0.0") return true;
            return false;
        }

        /// <summary>
        /// Adds or overwrites entries by index and never removes them, so adapters that have gone
        /// away stay in the map.
        /// </summary>
        internal static void RefreshAdapterInfos()
        {
            try
            {
                try
                {
                    // The first call is sized for a single adapter. With more adapters the system
                    // reports ERROR_BUFFER_OVERFLOW and the needed size, and the buffer is grown
                    // to that size once.
                    long bufferSize = Marshal.SizeOf(typeof(IPHelperInvoke.IP_ADAPTER_INFO));
                    IntPtr p = Marshal.AllocHGlobal((IntPtr)bufferSize); // may fail with OutOfMemory
                    int returnValue;
                    returnValue = IPHelperInvoke.GetAdaptersInfo(p, ref bufferSize);
                    if (returnValue == IPHelperInvoke.ERROR_BUFFER_OVERFLOW)
                    {
                        p = Marshal.ReAllocHGlobal(p, (IntPtr)bufferSize); // may fail with OutOfMemory
                        returnValue = IPHelperInvoke.GetAdaptersInfo(p, ref bufferSize);
                    }

                    // Any error other than the overflow, including one from the retry, leaves the
                    // map unchanged.
                    if (returnValue == 0)
                    {
                        // The adapter records form a linked list inside the same buffer through
                        // Next, so the buffer must not be freed until the walk is done.
                        IntPtr pn = p;
                        do
                        {
                            IPHelperInvoke.IP_ADAPTER_INFO adapterInfo = (IPHelperInvoke.IP_ADAPTER_INFO)Marshal.PtrToStructure(pn, typeof(IPHelperInvoke.IP_ADAPTER_INFO));
                            m_logger.Info("Adapter {0}: {1}, {2}", adapterInfo.Index, adapterInfo.AdapterName, adapterInfo.AdapterDescription);
                            List<string> addressList = new List<string>();
                            // A failure while reading addresses still stores the adapter with
                            // whatever addresses were collected so far.
                            try
                            {
                                IPHelperInvoke.IP_ADDR_STRING ipAddrString = adapterInfo.IpAddressList;
                                // The first address record is embedded in the adapter struct, and
                                // any further ones are reached through Next.
                                while (true)
                                {
                                    string ipAddrStr = ipAddrString.IpAddress.Address;

                                    if (!IsNullIpAddress(ipAddrStr))
                                    {
                                        addressList.Add(ipAddrStr);
                                        m_logger.Info("Available IP address: {0}", ipAddrStr);
                                    }

                                    if (ipAddrString.Next == IntPtr.Zero) break;
                                    ipAddrString = (IPHelperInvoke.IP_ADDR_STRING)Marshal.PtrToStructure(ipAddrString.Next, typeof(IPHelperInvoke.IP_ADDR_STRING));
                                }
                            }
                            catch (Exception Ex)
                            {
                                m_logger.ErrorException("", Ex);
                            }
                            m_indexedIpAdapterInfos[adapterInfo.Index] = new MyAdapterInfo(adapterInfo.Index, adapterInfo.AdapterName, adapterInfo.AdapterDescription, addressList);
                            pn = adapterInfo.Next;
                        }
                        while (pn != IntPtr.Zero);
                        Marshal.FreeHGlobal(p);  //free the memory
                    }
                    else
                    {
                        Marshal.FreeHGlobal(p);  //release the memory
                    }
                }
                catch (Exception Ex)
                {
                    m_logger.ErrorException("", Ex);
                }
            }
            catch (Exception Ex)
            {
                m_logger.ErrorException("", Ex);
            }
        }
    }

    public class IPHelperInvoke
    {
        /* MIB_IPFORWARDROW define the format of a row in the IP routing table
           dwForwardDest - The destination IP address for this route
           dwForwardMask - The subnet mask for this route
           dwForwardPolicy - Conditions for multi-path routing
	       dwForwardNextHop - The next hop for this route
	       dwForwardIfIndex - Index of the local interface for this route
	       dwForwardType - Route type
	       dwForwardProto - Routing mechanism for this route
	       dwForwardAge - Age of this route
	       dwForwardNextHopAS - Autonomous System number for the next hop
	       dwForwardMetric1 - Primary routing metric for this route
	       dwForwardMetric2 - Secondary routing metric for this route
	       dwForwardMetric3 - Alternative routing metric for this route
	       dwForwardMetric4 - Alternative routing metric for this route
	       dwForwardMetric5 - Alternative routing metric for this route
        */
        
        public struct MIB_IPFORWARDROW
        {
            /// <summary>
            /// The destination IP address for this route.
            /// </summary>
            internal Int32 dwForwardDest;
            /// <summary>
            /// The subnet mask for this route.
            /// </summary>
            internal Int32 dwForwardMask;
            /// <summary>
            /// Conditions for multi-path routing.
            /// </summary>
            internal Int32 dwForwardPolicy;
            /// <summary>
            /// The next hop for this route.
            /// </summary>
            internal Int32 dwForwardNextHop;
            /// <summary>
            /// Index of the local interface for this route.
            /// </summary>
            internal Int32 dwForwardIfIndex;
            /// <summary>
            /// Route type.
            /// </summary>
            internal Int32 dwForwardType;
            /// <summary>
            /// Routing mechanism for this route.
            /// </summary>
            internal Int32 dwForwardProto;
            /// <summary>
            /// Age of this route.
            /// </summary>
            internal Int32 dwForwardAge;
            /// <summary>
            /// Autonomous System number for the next hop.
            /// </summary>
            internal Int32 dwForwardNextHopAS;
            /// <summary>
            /// Primary routing metric for this route.
            /// </summary>
            internal Int32 dwForwardMetric1;
            /// <summary>
            /// Secondary routing metric for this route.
            /// </summary>
            internal Int32 dwForwardMetric2;
            /// <summary>
            /// Alternative routing metric for this route.
            /// </summary>
            internal Int32 dwForwardMetric3;
            /// <summary>
            /// Alternative routing metric for this route.
            /// </summary>
            internal Int32 dwForwardMetric4;
            /// <summary>
            /// Alternative routing metric for this route.
            /// </summary>
            internal Int32 dwForwardMetric5;
        }

        public const int MAX_ADAPTER_ADDRESS_LENGTH = 8;
        public const int MAX_ADAPTER_DESCRIPTION_LENGTH = 128;
        public const int MAX_ADAPTER_NAME_LENGTH = 256;
        public const int ERROR_BUFFER_OVERFLOW = 111; // The data area passed to a system call is too small. 

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct IP_ADDRESS_STRING
        {
            /// <summary>
            /// 16 characters fit the longest dotted IPv4 string plus its terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string Address;
        }

        public struct IP_ADDR_STRING
        {
            public IntPtr Next;
            public IP_ADDRESS_STRING IpAddress;
            public IP_ADDRESS_STRING IpMask;
            public Int32 Context;
        }

        /// <summary>
        /// The field order and sizes must match the native adapter record exactly, since the
        /// records are read straight from native memory. The extra 4 in each name and description
        /// size is part of that layout.
        /// </summary>
        public struct IP_ADAPTER_INFO
        {
            public IntPtr Next;
            public Int32 ComboIndex;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_ADAPTER_NAME_LENGTH + 4)]
            public String AdapterName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_ADAPTER_DESCRIPTION_LENGTH + 4)]
            public String AdapterDescription;
            public UInt32 AddressLength;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_ADAPTER_ADDRESS_LENGTH)]
            public byte[] Address;
            public Int32 Index;
            public UInt32 Type;
            public UInt32 DhcpEnabled;
            public IntPtr CurrentIpAddress;
            public IP_ADDR_STRING IpAddressList;
            public IP_ADDR_STRING GatewayList;
            public IP_ADDR_STRING DhcpServer;
            public bool HaveWins;
            public IP_ADDR_STRING PrimaryWinsServer;
            public IP_ADDR_STRING SecondaryWinsServer;
            public Int32 LeaseObtained;
            public Int32 LeaseExpires;
        };

        /// <summary>
        /// Uses a 64-bit size for the native size argument, and CharSet.Ansi so that names and
        /// addresses come back as ANSI strings.
        /// </summary>
        [DllImport("iphlpapi.dll", CharSet = CharSet.Ansi)]
        extern public static int GetAdaptersInfo(IntPtr pAdapterInfo, ref Int64 pBufOutLen);
                
        [DllImport("iphlpapi.dll", SetLastError = true)]
        public extern static int GetBestInterface(UInt32 DestAddr, out UInt32 BestIfIndex);

        [DllImport("iphlpapi.dll", SetLastError = true)]
        public extern static int GetBestRoute(UInt32 dwDestAddr, UInt32 dwSourceAddr, System.IntPtr pBestRoute);

        /// <summary>
        /// Fills the row directly through an out parameter, so no native buffer has to be managed.
        /// </summary>
        [DllImport("iphlpapi.dll", SetLastError = true)]
        public extern static int GetBestRoute(UInt32 dwDestAddr, UInt32 dwSourceAddr, out MIB_IPFORWARDROW pBestRoute);

        [DllImport("iphlpapi.dll", SetLastError = true)]
        extern public static int GetBestInterfaceEx(byte[] socketAddress,out int pdwBestIfIndex);
    }
}
