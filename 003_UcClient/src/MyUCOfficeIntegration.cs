/*
 * Exposes a COM-visible implementation of the Office UC integration interface that gives Office
 * two objects, a client object and an automation object, both built in the constructor around one
 * server connection. The automation object shares the client's contact manager. Server events
 * passed to OnUccEvent go straight to the client object, and the main form's shutdown event is
 * forwarded to it as well.
 */
namespace UcClient
{
	using System;
	using System.Runtime.InteropServices;
	using Office = Microsoft.Office.Uc;
	using NLog;
	using UccAPI;
	using UccApiUtils;


	[ComSourceInterfaces(typeof(Office._IUCOfficeIntegrationEvents))]
	[Guid(ClassId)]
	[ComVisible(true)]
	public class MyUCOfficeIntegration : Office.UCOfficeIntegration
	{
		internal const string ClassId = "42ADB043-9002-4F88-9A22-6B069870C494";
		internal const string AppId = "eff617e1-f8df-4434-966e-1c0b93d823fc";
		FormMain m_mainForm;
		UcLyncClient m_imClient;
		UcOfficeAutomation m_imAutomation;

		private static NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();

		public MyUCOfficeIntegration(FormMain mainForm, UccServerConnection serverConnection)
		{
			m_mainForm = mainForm;
			m_mainForm.ClientShuttingDown += new EventHandler(m_mainForm_ClientShuttingDown);

			m_imClient = new UcLyncClient(m_mainForm, serverConnection);
			// If the client's contact manager is not a UcOfficeContactManager, the as cast yields
			// null and that null is what the automation object receives.
			UcOfficeContactManager contactManager = m_imClient.ContactManager as UcOfficeContactManager;
			m_imAutomation = new UcOfficeAutomation(contactManager, serverConnection);
		}

		/// <summary>
		/// shutting downs the im integration
		/// </summary>
		private void m_mainForm_ClientShuttingDown(object sender, EventArgs e)
		{
			// The handler is attached before m_imClient is assigned, so a missing client object is
			// skipped rather than dereferenced.
			if (m_imClient == null)
			{
				return;
			}

			m_imClient.OnClientShuttindDown();
		}

		internal void OnUccEvent(UccEventBase uccEvent)
		{
			m_imClient.OnUccEvent(uccEvent);
		}

		/// <summary>
		/// described by Communicator SDK documentation
		/// </summary>
		public string GetAuthenticationInfo(string _version)
		{
			const string OfficeVersion2013 = "15.0.0.0";

			m_logger.Info("Office version: {0}", _version);

			if (_version != OfficeVersion2013)
			{
				return "";
			}

			return "<authenticationinfo>";
		}

		public object GetInterface(string _version, Office.OIInterface _interface)
		{
			// Any interface code other than the two handled here throws, so Office gets an
			// exception rather than a null object.
			switch (_interface)
			{
				case (Office.OIInterface)1:
					return m_imClient;

				case (Office.OIInterface)2:
					return m_imAutomation;

				default:
					throw new NotImplementedException();
			}
		}

		public Office.OIFeature GetSupportedFeatures(string _version)
		{
			return (Office.OIFeature)3206;
		}


		public event Office._IUCOfficeIntegrationEvents_OnShuttingDownEventHandler OnShuttingDown;
	}
}
