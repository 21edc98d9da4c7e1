/*
 * Finds, downloads and launches client updates described in an XML file, and reads per-version
 * "what's new" links from a second XML file. UpdateChecker loads the update file on a background
 * task, filters each updateinfo entry by server version range, installed version and an ignored
 * version, and reports the highest remaining one through UpdateAvailable. DownloadUpdateAsync then
 * fetches every download URL of that entry into a temp folder, emptied first, and raises
 * DownloadAvailable or DownloadFailed with the folder path. InstallUpdate starts the launch file
 * from that folder. DownloadsInProgressCount is updated from worker threads through Interlocked.
 */
namespace UcClient
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.IO;
	using System.Threading;
	using System.Threading.Tasks;
	using System.Xml;

	using UccAPI;
	using UccNlog;

	/// <summary>
	/// Immutable pair of language and link text. The language is empty when a releasenote element
	/// has no language attribute.
	/// </summary>
	public class UccReleaseNoteLink
	{
		private string m_language;
		private string m_link;

		internal UccReleaseNoteLink(string language, string link)
		{
			m_language = language;
			m_link = link;
		}

		public string Language
		{
			get
			{
				return m_language;
			}
		}

		public string Link
		{
			get
			{
				return m_link;
			}
		}
	}


	/// <summary>
	/// Immutable snapshot of one accepted updateinfo entry. Its lists are held and returned by
	/// reference, and for instances built by CheckForUpdate, DownloadUrls has at least one element.
	/// </summary>
	public class UccUpdateInfo
	{
		private Version m_currentVersion;
		private Version m_newVersion;
		private string m_updateId;
		private List<string> m_downloadUrls;
		private List<UccReleaseNoteLink> m_releaseNoteLinks;
		private string m_launch;
		private string m_commandLineParameters;

		internal UccUpdateInfo(System.Version currentVersion, System.Version newVersion, string updateId, List<string> downloadUrls, string launch, string commandLineParameters, List<UccReleaseNoteLink> releaseNoteLinks)
		{
			m_currentVersion = currentVersion;
			m_newVersion = newVersion;
			m_updateId = updateId;
			m_downloadUrls = downloadUrls;
			m_launch = launch;
			m_commandLineParameters = commandLineParameters;
			m_releaseNoteLinks = releaseNoteLinks;
		}

		public Version CurrentVersion
		{
			get
			{
				return m_currentVersion;
			}
		}

		public Version NewVersion
		{
			get
			{
				return m_newVersion;
			}
		}

		public string UpdateId
		{
			get
			{
				return m_updateId;
			}
		}

		public List<string> DownloadUrls
		{
			get
			{
				return m_downloadUrls;
			}
		}

		public string Launch
		{
			get
			{
				return m_launch;
			}
		}

		public string CommandLineParameters
		{
			get
			{
				return m_commandLineParameters;
			}
		}

		public List<UccReleaseNoteLink> ReleaseNoteLinks
		{
			get
			{
				return m_releaseNoteLinks;
			}
		}
	}

	class UpdateChecker
	{
		private static NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();

		private string m_updateInfoFileUrl = string.Empty;
		private string m_whatsNewInfoFileUrl = string.Empty;
		private string m_currentVersionString = string.Empty;
		private Version m_parsedCurrentVersion;

		/// <summary>
		/// Set only by CancelDownloads and never reset here, so after a cancel every later
		/// DownloadUpdate stops before its first file.
		/// </summary>
		private bool m_downloadCancelled;
		/// <summary>
		/// Number of files still to fetch across all running downloads: raised by the URL count
		/// when a download starts, lowered per finished file, and the remainder is subtracted when
		/// that download ends.
		/// </summary>
		private long m_downloadsInProgressCount;
		private FormMain m_formMain;

		/// <summary>
		/// These events are raised on the worker task's thread, not the caller's. UpdateAvailable
		/// receives null when no entry qualifies or the file could not be read.
		/// </summary>
		internal delegate void UpdateAvailableHandler(UccUpdateInfo updateInfo, bool wasManualCheck);
		internal event UpdateAvailableHandler UpdateAvailable;
		internal delegate void DownloadAvailableHandler(UccUpdateInfo updateInfo, int countDownloads, string localPath);
		internal event DownloadAvailableHandler DownloadAvailable;
		internal delegate void DownloadFailedHandler(UccUpdateInfo updateInfo, string errorMessage, string localPath);
		internal event DownloadFailedHandler DownloadFailed;

		internal UpdateChecker(string updateInfoFileNameUrl, string whatsNesInfoFileNameUrl, string currentVersionString, FormMain mainForm)
		{
			m_formMain = mainForm;
			m_updateInfoFileUrl = updateInfoFileNameUrl;
			m_whatsNewInfoFileUrl = whatsNesInfoFileNameUrl;
			m_currentVersionString = currentVersionString;
			// Version's constructor throws on a malformed string, so a bad currentVersionString
			// makes construction fail.
			m_parsedCurrentVersion = new Version(m_currentVersionString);
		}

		/// <summary>
		/// Checks for update asynchronously
		/// </summary>
		internal void 
			CheckForUpdateAsync(Version serverVersion, bool manualCheck, Version ignoreVersion)
		{
			if (string.IsNullOrEmpty(m_updateInfoFileUrl))
			{
				return;
			}
			m_logger.Trace("");
			// The task is not awaited. Any exception, including one thrown by an UpdateAvailable
			// handler, is caught and logged here.
			var task = Task.Factory.StartNew(() =>
			{
				try
				{
					this.CheckForUpdate(serverVersion, manualCheck, ignoreVersion);
				}
				catch (Exception e)
				{
					m_logger.ErrorException("CheckForUpdate", e);
				}
			});
		}

		/// <summary>
		/// Checks for update (async execution)
		/// </summary>
		private void 
			CheckForUpdate(Version serverVersion, bool manualCheck, Version ignoreVersion)
		{
			UccUpdateInfo updateAvailable = null;
			try
			{
				if (string.IsNullOrEmpty(m_updateInfoFileUrl))
				{
					return;
				}

				m_logger.Trace("Check: {0}", m_updateInfoFileUrl);

				XmlDocument xmlDoc = new XmlDocument();
				// With no resolver, external DTDs and entities referenced by the file are not
				// fetched.
				xmlDoc.XmlResolver = null;

				xmlDoc.Load(m_updateInfoFileUrl);

				var elementsByTagName = xmlDoc.GetElementsByTagName("updateinfo");

				// Entries are checked in document order, and each one failing a test is skipped. A
				// malformed version attribute, such as "abc", throws and ends the whole loop, and
				// the handler then gets whatever best entry was found before it.
				foreach (XmlNode node in elementsByTagName)
				{
					var attributes = node.Attributes;

					if (attributes == null)
					{
						m_logger.Warn("No attributes");
						continue;
					}

					var versionNode = attributes.GetNamedItem("version");
					if (versionNode == null)
					{
						m_logger.Warn("No version");
						continue;
					}
					Version newVersion = new Version(versionNode.Value);

					var idNode = attributes.GetNamedItem("id");
					if (idNode == null)
					{
						m_logger.Warn("No ID");
						continue;
					}

					// Both bounds are inclusive: with minserver 2.0 and maxserver 3.0, servers 2.0
					// through 3.0 accept the entry.
					XmlNode minserverNode = attributes.GetNamedItem("minserver");
					if (minserverNode != null)
					{
						Version minserverVersion = new Version(minserverNode.Value);
						if (serverVersion < minserverVersion)
						{
							m_logger.Trace("Ignore update {0} due to min server {1}", newVersion, minserverVersion);
							continue;
						}
					}

					XmlNode maxserverNode = attributes.GetNamedItem("maxserver");
					if (maxserverNode != null)
					{
						Version maxserverVersion = new Version(maxserverNode.Value);
						if (serverVersion > maxserverVersion)
						{
							m_logger.Trace("Ignore update {0} due to max server {1}", newVersion, maxserverVersion);
							continue;
						}
					}

					int compareResult = newVersion.CompareTo(m_parsedCurrentVersion);
					if (compareResult == 0)
					{
						m_logger.Trace("Latest version is already installed: Current version: {0}, available version: {1}", m_parsedCurrentVersion, newVersion);
						continue;
					} 
					
					if (compareResult < 0)
					{
						m_logger.Trace("Installed version is newer: Current version: {0}, available version: {1}", m_parsedCurrentVersion, newVersion);
						continue;
					}

					// The ignore bound is inclusive: with ignoreVersion 2.1, entries 2.0 and 2.1
					// are dropped and 2.2 is kept.
					if ((ignoreVersion != null) && (newVersion <= ignoreVersion))
					{
						m_logger.Trace("Update ignored: Current version: {0}, available version: {1}, ignored till version: {2}", m_parsedCurrentVersion, newVersion, ignoreVersion);
						continue;
					}

					var launchNode = attributes.GetNamedItem("launch");
					string launch = string.Empty;
					if (launchNode != null)
					{
						launch = launchNode.Value;
					}
					if (string.IsNullOrEmpty(launch))
					{
						m_logger.Warn("No launch command");
						continue;
					}

					var parameictersNode = attributes.GetNamedItem("parameters");
					string commandLineParameters = string.Empty;
					if (parameictersNode != null)
					{
						commandLineParameters = parameictersNode.Value;
					}

					List<string> downloadUrls = new List<string>();
					List<UccReleaseNoteLink> releaseNoteLinks = new List<UccReleaseNoteLink>();
					if (node.ChildNodes != null)
					{
						// Only direct children named download or releasenote are read. Their inner
						// text is used as-is, and other nodes such as comments are passed over.
						foreach (XmlNode childNode in node.ChildNodes)
						{
							if (childNode.Name == "download")
							{
								downloadUrls.Add(childNode.InnerText);
							}
							else if (childNode.Name == "releasenote")
							{
								var link = childNode.InnerText;
								var lang = string.Empty;
								var langNode = childNode.Attributes.GetNamedItem("language");
								if (langNode != null)
								{
									lang = langNode.Value;
								}

								releaseNoteLinks.Add(new UccReleaseNoteLink(lang, link));
							}
						}
					}
					if (downloadUrls.Count == 0)
					{
						m_logger.Warn("No downloads");
						continue;
					}

					m_logger.Trace("Update available. Current version: {0}, Available version: {1}, id: {2}", m_parsedCurrentVersion, newVersion, idNode.Value);

					var uccUpdateInfo = new UccUpdateInfo(m_parsedCurrentVersion, newVersion, idNode.Value, downloadUrls, launch, commandLineParameters, releaseNoteLinks);

					// Keeps the highest version. The comparison is strict, so for entries 2.1,
					// 2.3, 2.3 the first 2.3 wins.
					if (updateAvailable == null)
					{
						updateAvailable = uccUpdateInfo;
					}
					else
					{
						if (newVersion > updateAvailable.NewVersion)
						{
							m_logger.Trace("{0} > {1} -> prefer this one", newVersion, updateAvailable.NewVersion);
							updateAvailable = uccUpdateInfo;
						}
					}
				}
			}
			catch (FileNotFoundException fileNotFoundException)
			{
				m_logger.Trace("File not found: {0}", fileNotFoundException.FileName);
			}
			catch (System.Exception e)
			{
				m_logger.ErrorException("", e);
			}

			// Copying the delegate first means an unsubscribe between the null check and the call
			// cannot leave a null to invoke.
			UpdateAvailableHandler handler = UpdateAvailable;
			if (handler != null)
			{
				handler(updateAvailable, manualCheck);
			}
		}

		internal void 
			DownloadUpdateAsync(UccUpdateInfo uccUpdateInfo)
		{
			m_logger.Trace("");
			var task = Task.Factory.StartNew(() =>
			{
				try
				{
					// The count is added inside the task before downloading starts, and
					// DownloadUpdate later removes exactly this many again.
					Interlocked.Add(ref m_downloadsInProgressCount, uccUpdateInfo.DownloadUrls.Count);
					this.DownloadUpdate(uccUpdateInfo);
				}
				catch (Exception e)
				{
					m_logger.ErrorException("DownlodUpdate", e);
				}
			});
		}

		internal long DownloadsInProgressCount
		{
			get
			{
				return Interlocked.Read(ref m_downloadsInProgressCount);
			}
		}

		internal void 
			CancelDownloads()
		{
			m_downloadCancelled = true;
		}

		private void 
			DownloadUpdate(UccUpdateInfo uccUpdateInfo)
		{
			m_logger.Trace("");

			// Counts this call's files not yet fetched. Example: with 3 URLs, the shared counter
			// gets +3; if one file succeeds (counter -1, copy 2) and a cancel follows, finally
			// subtracts 2, restoring the counter, and DownloadAvailable reports 3 - 2 = 1 file.
			int copyDownloadCount = uccUpdateInfo.DownloadUrls.Count;
			string localPath = string.Empty;
			try
			{
				// Earlier downloads are removed before fetching, so the folder holds only this
				// update's files once they arrive.
				this.CleanUpdateDownloads();

				UccWebClient webClient = new UccWebClient();

				localPath = this.GetLocalUpdatePath(true);
				// This return passes through finally, so the counter is restored, and neither
				// DownloadAvailable nor DownloadFailed is raised.
				if (string.IsNullOrEmpty(localPath))
				{
					m_logger.Error("No local path for downloading update");
					return;
				}

				foreach (string downloadUrl in uccUpdateInfo.DownloadUrls)
				{
					if (m_downloadCancelled)
					{
						m_logger.Trace("Aborted due to user request");
						break;
					}

					// The local name is the URL's last segment, so two URLs ending in the same
					// file name write to the same local file.
					string fileName = Path.GetFileName(downloadUrl);

					string localFileName = Path.Combine(localPath, fileName);

					m_formMain.AddAddressToSSLCertificateCheckList(downloadUrl, false);

					m_logger.Trace("Download: {0} -> {1}", downloadUrl, localFileName);

					// The download is synchronous on the worker task. A failure skips the
					// remaining files and goes to DownloadFailed.
					webClient.DownloadFile(downloadUrl, localFileName);

					m_logger.Trace("Downloaded: {0} -> {1}", downloadUrl, localFileName);

					copyDownloadCount--;
					Interlocked.Decrement(ref m_downloadsInProgressCount);
				}
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
				DownloadFailedHandler handler = this.DownloadFailed;
				if (handler != null)
				{
					handler(uccUpdateInfo, e.Message, localPath);
				}
				// Returning here means a failed download raises only DownloadFailed, not
				// DownloadAvailable.
				return;

			}
			finally
			{
				Interlocked.Add(ref m_downloadsInProgressCount, 0 - copyDownloadCount);
			}

			DownloadAvailableHandler downloadAvailableHandler = this.DownloadAvailable;
			if (downloadAvailableHandler != null)
			{
				// The count passed is the number of files actually fetched, fewer than the URL
				// count when a cancel stopped the loop.
				downloadAvailableHandler(uccUpdateInfo, (uccUpdateInfo.DownloadUrls.Count - copyDownloadCount), localPath);
			}
		}

		internal bool 
			InstallUpdate(UccUpdateInfo uccUpdateInfo, string localPath)
		{
			m_logger.Trace("{0}", localPath);

			try
			{
				// Path.Combine returns Launch itself when it is rooted, and ".." segments can
				// climb out of the folder, which is why the result is checked against localPath.
				string localFileName = Path.Combine(localPath, uccUpdateInfo.Launch);

				if (!IsInsideFolder(localPath, localFileName))
				{
					m_logger.Warn("Launch file outside update folder: {0}", uccUpdateInfo.Launch);
					return false;
				}

				m_logger.Info("Run: {0}, params: {1}", localFileName, uccUpdateInfo.CommandLineParameters);
				// Process.Start returns null when it starts no new process, and that is reported
				// as false. A missing file throws and also ends in false.
				if (Process.Start(localFileName, uccUpdateInfo.CommandLineParameters) == null)
				{
					return false;
				}
				return true;
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}

			return false;
		}

		private static bool IsInsideFolder(string folder, string path)
		{
			// The trailing separator keeps a sibling such as "Update2/x" from matching folder
			// "Update". An empty folder means the current directory, and the comparison ignores
			// case.
			string fullFolder = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
				.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string fullPath = Path.GetFullPath(path);
			return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Cleans downloaded updates asynchronously
		/// </summary>
		internal void CleanUpdateDownloadsAsync()
		{
			var task = Task.Factory.StartNew(() =>
			{
				try
				{
					this.CleanUpdateDownloads();
				}
				catch (Exception e)
				{
					m_logger.ErrorException("CleanUpdateDownloadsAsync", e);
				}
			});
		}

		private void CleanUpdateDownloads()
		{
			string localPath = GetLocalUpdatePath(false);
			// An empty path from a failed GetLocalUpdatePath also ends here, because
			// Directory.Exists returns false for it.
			if (!Directory.Exists(localPath))
			{
				return;
			}

			try
			{
				// The delete is recursive. A failure, such as a locked file, is logged and
				// swallowed, so callers go on with whatever files remain.
				Directory.Delete(localPath, true);
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		private string
			GetLocalUpdatePath(bool createIfNotExists)
		{

			try
			{
				// Builds temp folder, company name, "ClientUpdate", turns backslashes into forward
				// slashes and trims a trailing one. On any exception, such as a failed create, the
				// method returns an empty string.
				string localUpdatePath = Path.Combine(Path.GetTempPath(), NLogConfigurator.AssemblyCompany, "ClientUpdate").Replace("\\", "/").TrimEnd('/');
				if (createIfNotExists && !Directory.Exists(localUpdatePath))
				{
					Directory.CreateDirectory(localUpdatePath);
				}
				return localUpdatePath;
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
			return string.Empty;
		}

		/// <summary>
		/// Reads the WhatsNew urls
		/// </summary>
		/// <returns>list of WhatsNew urls. If the call fails then the list is empty.</returns>
		public async Task<List<UccReleaseNoteLink>> CheckForWhatsNew(string clientVersion)
		{
			List<UccReleaseNoteLink> whatsNewInfos = new List<UccReleaseNoteLink>();
			// With no URL configured, the method returns an empty list at once without starting
			// any work.
			if (string.IsNullOrEmpty(m_whatsNewInfoFileUrl))
			{
				return whatsNewInfos;
			}

			// Loading and parsing run on the thread pool. The list is filled inside the lambda and
			// returned after the await.
			await Task.Run(() =>
			{
				try
				{
					m_logger.Trace("Check: " + m_whatsNewInfoFileUrl);

					XmlDocument xmlDoc = new XmlDocument();
					xmlDoc.XmlResolver = null;

					xmlDoc.Load(m_whatsNewInfoFileUrl);

					var elementsByTagName = xmlDoc.GetElementsByTagName("whatsnewinfo");

					foreach (XmlNode node in elementsByTagName)
					{
						var attributes = node.Attributes;

						if (attributes == null)
						{
							m_logger.Warn("No attributes");
							continue;
						}

						var versionNode = attributes.GetNamedItem("version");
						if (versionNode == null)
						{
							m_logger.Warn("No version");
							continue;
						}

						// Ordinal exact match against the version attribute: client "2.1" does not
						// match "2.1.0". Every matching whatsnewinfo element contributes its
						// links.
						if (clientVersion.Equals(versionNode.Value))
						{
							foreach (XmlNode childNode in node.ChildNodes)
							{
								if (childNode.Name == "whatsnew")
								{
									XmlNode langNode = childNode.Attributes?.GetNamedItem("language");

									// A whatsnew element without a language attribute is skipped.
									if (langNode != null)
									{
										whatsNewInfos.Add(new UccReleaseNoteLink(langNode.Value, childNode.InnerText));
									}
								}
							}
						}
					}
				}
				catch (FileNotFoundException fileNotFoundException)
				{
					m_logger.Trace("File not found: " + fileNotFoundException.FileName);
				}
				catch (System.Exception e)
				{
					m_logger.ErrorException("", e);
				}
			});

			return whatsNewInfos;
		}
	}
}
