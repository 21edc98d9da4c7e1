/*
 * Links the program's telephone-system interface to a FRITZ!Box: outgoing calls go through the
 * box's SOAP service, and incoming calls arrive through a TCP call monitor. PrepareConnection must
 * run before OpenConnection or Dial, because it stores the host, password and own number. The
 * handlers must also be registered first, since OpenConnection and CloseConnection call
 * ConnectionState without a null check. OpenConnection connects synchronously and then runs Listen
 * on a new thread, which reports ringing calls for the own number.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using CylaRio.Domain;
using Fritz.Services;
using PhoneNumbers;

namespace CylaRio.FritzBox
{
	public class FritzBoxController : IPbxController
	{
		private PbxCallEventHandler CallEvent;
		private PbxConnectionStateHandler ConnectionState;
		private TcpClientAsync client;

		private string mytel = string.Empty;
		private string url = string.Empty;
		private string password = string.Empty;

		public FritzBoxController()
		{
		}
		public void PrepareConnection(string _mytel, string _countryCode, string _url, string _password)
		{
			mytel = _mytel;
			url = _url;
			password = _password;
			var d = PhoneNumberUtil.GetInstance();
			try
			{
				// With number "030 1234567" and region "DE", E.164 gives "+49301234567" and then
				// "0301234567". This matches the local form the monitor sends. If parsing fails,
				// the raw input is kept unchanged.
				var p = d.Parse(_mytel, _countryCode);
				mytel = d.Format(p, PhoneNumberFormat.E164).Replace("+49", "0");
			}
			catch { }
		}
		void IPbxController.AddCallEventHandler(PbxCallEventHandler handler)
		{
			CallEvent = handler;
		}

		void IPbxController.AddCallIdChangedEventHandler(PbxCallIdChangedEventHandler handler)
		{
		}

		void IPbxController.AddConnectionStateHandler(PbxConnectionStateHandler handler)
		{
			ConnectionState = handler;
		}

		void IPbxController.Dial(string number, string callId)
		{
			// A new SOAP client is built for each call, on port 49000 of the stored host, logging
			// in as "admin".
			var d = new Voip("http://"+ url + ":49000")
			{
				SoapHttpClientProtocol = { Credentials = new NetworkCredential(@"admin", password) }
			};
			d.DialNumber(number);
		}

		void IPbxController.Drop(string callId)
		{
		}


		void IPbxController.OpenConnection()
		{
			try
			{

				// The constructor connects before the thread exists, so a failed connect throws
				// FritzBoxException here and connected is never reported.
				client = new TcpClientAsync(CallEvent, ConnectionState, mytel, url);
				var th = new System.Threading.Thread(client.Listen);
				th.Start();
			}
			catch
			{
				throw new FritzBoxException();
			}
			ConnectionState(this, new ConnectionEventArgs(true));
		}

		void IPbxController.CloseConnection()
		{
			// client is null if OpenConnection never succeeded; the error is swallowed and
			// disconnected is still reported.
			try { client.CloseClient(); }
			catch { }
			ConnectionState(this, new ConnectionEventArgs(false));
		}

		public class TcpClientAsync
		{
			public static int port = 1012; // the call-monitor port, a setting: 1012 on a real box
			private TcpClient client;
			private NetworkStream stream;
			private static string response = string.Empty;
			private bool running;
			private PbxCallEventHandler CallEvent;
			private PbxConnectionStateHandler ConnectionState;
			private string mytel;
			private string host;


			public TcpClientAsync(PbxCallEventHandler callEvent, PbxConnectionStateHandler connectionState, string _mytel, string url)
			{
				mytel = _mytel;
				host = url;
				CallEvent = callEvent;
				ConnectionState = connectionState;
				running = true;
				StartClient();
			}

			private void StartClient()
			{
				try
				{
					client = new TcpClient();
					var result = client.BeginConnect(host, port, null, null);
					// Waits at most one second; a timeout is turned into FritzBoxException.
					if (!result.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(1)))
					{
						throw new Exception();
					}
					client.EndConnect(result);
				}
				catch
				{
					throw new FritzBoxException();
				}
			}

			public void CloseClient()
			{
				// running is cleared before closing, so the read that then fails is not reported
				// as a lost connection by Listen.
				running = false;
				try
				{
					stream.Close();
					client.Close();
				}
				catch { }
			}

			public void Listen()
			{
				while (running)
				{
					try
					{
						if (stream == null)
						{
							stream = client.GetStream();
						}

						var data = new Byte[2048];
						// Each read of up to 2048 bytes is handled as one message.
						var bytes = stream.Read(data, 0, data.Length);
						if (bytes == 0)
						{
							if (running)
							{
								ConnectionState?.Invoke(this, new ConnectionEventArgs(false));
							}
							running = false;
							break;
						}
						response = Encoding.ASCII.GetString(data, 0, bytes);
						var stringArr = new char[] { ';' };
						var fields = response.Split(stringArr);
						// A message such as "t;RING;0;0301111;0302222;SIP0;" with mytel "0302222"
						// raises Alerting from caller 0301111. Messages with too few fields throw,
						// and the bare catch ignores them.
						if (fields[1] == "RING")
						{
							var callDetails = fields[0] + fields[2] + fields[3] + fields[4];
							var calleeInbound = fields[4];
							var callerInbound = fields[3];
							if (calleeInbound == mytel)
							{
								CallEvent.Invoke(this, new CallEvent(callDetails, CallEventState.Alerting.ToString(), DateTime.Now, calleeInbound, "", callerInbound, ""));
							}
						}
					}
					catch (Exception e) when (running && (e is System.IO.IOException || e is ObjectDisposedException || e is InvalidOperationException))
					{
						// A failed read (or a stream that cannot be had) ends the monitor like the end of the stream.
						running = false;
						ConnectionState?.Invoke(this, new ConnectionEventArgs(false));
					}
					catch { }
				}
			}
		}
	}

	/// <summary>
	/// Thrown when connecting to the box fails or times out.
	/// </summary>
	public class FritzBoxException : Exception
	{
		public FritzBoxException()
		{
		}
		public FritzBoxException(string msg) : base(msg)
		{
		}
		public FritzBoxException(string msg, Exception e) : base(msg, e)
		{
		}
	}
}
