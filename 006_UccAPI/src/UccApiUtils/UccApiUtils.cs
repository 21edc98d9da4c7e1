/*
 * Builds per-user WCF endpoint addresses for the local client, either a named-pipe URI or a
 * net.tcp URI on the loopback address. For TCP, GetExcludedPorts can fill a set from the port
 * ranges netsh reports as reserved. FindFreeTcpPort then scans a port range and skips that set,
 * active local connections and active listeners. GetTcpBindingName4CurrentUser turns the chosen
 * port into a URI and returns an empty string when no port was found. IsDirectoryWritable is a
 * separate probe that creates a throwaway file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;

namespace UccApiUtils
{
	public static class UccApiUtils
	{
		#region Private Fields

		private static readonly NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();

		#endregion Private Fields

		#region Internal Methods

		internal static string GetNetPipeName4CurrentUser()
		{
			return GetNetPipeName4User(Environment.UserName);
		}

		/// <summary>
		/// Binding uri naming rules . see: https://msdn.microsoft.com/en-us/library/system.servicemodel.netnameditempolicy.netnameditempolicy(v=vs.110).aspx
		/// </summary>
		internal static string GetNetPipeName4User(string userName)
		{
			return Uri.EscapeUriString("net.pipe://localhost/cyteren/" + CleanWindowsUserNameForBindingUri(userName) + "/ucclient");
		}

		/// <summary>
		/// Lowercases the name and turns each '#' into '+', so "Ann#2" becomes "ann+2". A null name
		/// throws inside the try and gives "unknown".
		/// </summary>
		internal static string CleanWindowsUserNameForBindingUri(string userName)
		{
			try
			{
				return userName.ToLower().Replace("#", "+");
			}
			catch (Exception)
			{
				//for debugging purpose NUnit-Tests called from VSTS have no username
				return "unknown";
			}
		}

		/// <summary>
		/// Returns the first port in the inclusive range startPort..endPort that is not in
		/// excludedPortSet, not the local port of an active TCP connection and not a listener port.
		/// Returns 0 when none is free or on any exception. Example: with range 5000..5002, 5000
		/// excluded and 5001 listening, the result is 5002.
		/// </summary>
		internal static int FindFreeTcpPort(int startPort, int endPort, HashSet<int> excludedPortSet)
		{
			int port = startPort;
			int chosenPort = 0;

			try
			{
				m_logger.Trace(string.Format("{0} - {1}", startPort, endPort));
				var ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();

				// The connection and listener lists are read once before the loop, so a port taken
				// after this snapshot is not seen.
				var tcpConnInfoArray = ipGlobalProperties.GetActiveTcpConnections();
				var tcpListenerIpEndPointArray = ipGlobalProperties.GetActiveTcpListeners();

				// A do-while tests startPort once even when it is greater than endPort.
				do
				{
					bool portIsInUse = excludedPortSet.Contains(port);

					if (!portIsInUse)
					{
						foreach (TcpConnectionInformation tcpInfo in tcpConnInfoArray)
						{
							if (tcpInfo.LocalEndPoint.Port == port)
							{
								m_logger.Trace(string.Format("TCP port {0} is in use.", port));
								portIsInUse = true;
								break;
							}
						}
					}

					if (!portIsInUse)
					{
						foreach (IPEndPoint tcpDef in tcpListenerIpEndPointArray)
						{
							if (tcpDef.Port == port)
							{
								m_logger.Trace(string.Format("TCP port {0} is in use for listening.", port));
								portIsInUse = true;
								break;
							}
						}
					}

					if (!portIsInUse)
					{
						m_logger.Trace(string.Format("TCP port {0} is available.", port));

						chosenPort = port;
						break;
					}

					port++;
				}
				while (port <= endPort);
			}
			catch (Exception ex)
			{
				m_logger.ErrorException("", ex);
			}

			return chosenPort;
		}

		/// <summary>
		/// chosenPort is also handed back through the out parameter; 0 means no free port and gives
		/// String.Empty.
		/// </summary>
		internal static string GetTcpBindingName4CurrentUser(int startPort, int endPort, HashSet<int> excludedPortSet, out int chosenPort)
		{
			chosenPort = FindFreeTcpPort(startPort, endPort, excludedPortSet);

			if (chosenPort == 0)
			{
				return String.Empty;
			}
			else
			{
				return GetTcpBindingName4User(Environment.UserName, chosenPort);
			}
		}

		internal static string GetTcpBindingName4User(string userName, int chosenPort)
		{
			//https://msdn.microsoft.com/library/system.uri.hostnametype.aspx
			return Uri.EscapeUriString($"net.tcp://{IPAddress.Loopback}:{chosenPort}/cyteren/{CleanWindowsUserNameForBindingUri(userName)}/ucclient");
		}

		/// <summary>
		/// Adds every port of each excluded range that netsh lists for the protocol into
		/// excludedPortSet, without clearing what the set already holds. Failures are logged and
		/// leave the set as it was up to that point.
		/// </summary>
		internal static void GetExcludedPorts(string protocol, HashSet<int> excludedPortSet)
		{
			m_logger.Trace(protocol != null ? protocol : "");

			// The protocol is appended to the netsh command line, so only letters and digits are
			// let through; null or empty skips this check.
			if (!string.IsNullOrEmpty(protocol) &&
				!System.Text.RegularExpressions.Regex.IsMatch(protocol, "^[A-Za-z0-9]+$"))
			{
				m_logger.Error("Invalid protocol for excluded port lookup.");
				return;
			}

			try
			{
				var p = new Process()
				{
					StartInfo = new ProcessStartInfo
					{
						FileName = "netsh.exe",
						Arguments = "interface ipv4 show excludedportrange protocol=" + protocol,
						UseShellExecute = false,
						RedirectStandardOutput = true,
						CreateNoWindow = true
					}
				};

				p.Start();

				// ReadToEnd blocks until netsh closes its output.
				string output = p.StandardOutput.ReadToEnd();

				m_logger.Trace(output);

				foreach (string line in System.Text.RegularExpressions.Regex.Split(output, "\r\n|\r|\n"))
				{
					if (!string.IsNullOrEmpty(line))
					{
						//*   Startport      Endport
						//-------------------
						//	57040       57139
						//	57140       57239
						//	57890       57989
						//	58980       59079
						//	59080       59179

						var m = System.Text.RegularExpressions.Regex.Match(line, @"\s+(?<begin>\d+)\s+(?<end>\d+)");

						// Lines without two numbers, such as the header and the dashes, fail the
						// match; the named groups then have empty values, TryParse fails and the
						// line is skipped. "57040       57139" adds the 100 ports 57040 through
						// 57139.
						var begingGroup = m.Groups["begin"];
						var endGroup = m.Groups["end"];

						int begin;
						int end;

						if (begingGroup != null && endGroup != null &&
							Int32.TryParse(begingGroup.Value, out begin) &&
							Int32.TryParse(endGroup.Value, out end)
							)
						{
							//make sure it is correct
							int min = Math.Min(begin, end);
							// Min and max make the loop work even when a range is listed with its
							// bounds reversed.
							int max = Math.Max(begin, end);

							m_logger.Trace(string.Format("{0} - {1}", min, max));

							for (int port = min; port <= max; port++)
							{
								excludedPortSet.Add(port);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				m_logger.ErrorException("", ex);
			}
		}

		#endregion Internal Methods

		/// <summary>
		/// Creates a randomly named file in dirPath and lets DeleteOnClose remove it when the
		/// stream is disposed. Any exception, including one from a null path or a missing
		/// directory, gives false.
		/// </summary>
		public static bool IsDirectoryWritable(string dirPath)
		{
			try
			{
				using (FileStream fs = File.Create(
					Path.Combine(dirPath, Path.GetRandomFileName()),
					1,
					FileOptions.DeleteOnClose)) { }

				return true;
			}
			catch (Exception)
			{
			}

			return false;
		}
	}
}
