/*
 * Gathers diagnostic files from several per-user, machine-wide, temp and installation folders into
 * a staging folder under the temp path, optionally adds a comment file, then zips that folder into
 * the first usable support folder and deletes the staging copy. CreateSupportPackage drives the
 * run, mapping each source to a staging subfolder and calling Copy, or CopyFile for the single log
 * file. CopyAll walks each tree recursively and filters out binaries, images and older memory
 * dumps. A by-ref cancel flag, fed through the OnCopyFile callback, is shared across the whole
 * walk, so one cancel request stops every recursion level and makes the package return an empty
 * path.
 */
using System;
using Microsoft.VisualBasic.FileIO;
using NLog;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using UccApiUtils;
using FileSystem = System.IO.File;

namespace UccAPI
{
	public class UccSupportUtils
	{
		private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// The callback receives a localized progress message; setting cancel to true asks the copy
		/// to stop.
		/// </summary>
		public delegate void OnCopyFile(string source, ref bool cancel);

		/// <summary>
		/// A missing source directory makes this a silent no-op, so optional sources can be listed
		/// without checking them first; CopyAll creates the target.
		/// </summary>
		public static void Copy(
			string sourceDirectory, string targetDirectory, string latestMemoryDumpFile, ref bool shouldCancel, OnCopyFile callback)
		{
			if (!Directory.Exists(sourceDirectory))
			{
				return;
			}
			var source = new DirectoryInfo(sourceDirectory);
			var target = new DirectoryInfo(targetDirectory);
			CopyAll(source, target, latestMemoryDumpFile, ref shouldCancel, callback);
		}

		/// <summary>
		/// Copies one file without overwriting. A missing source or an existing destination ends
		/// the call quietly, and any exception is swallowed, so the caller never learns whether the
		/// copy happened. The target directory is created before the file name is checked.
		/// </summary>
		public static void CopyFile(string sourceFileNameFullPath, string targetDirectory)
		{
			try
			{
				if (!FileSystem.Exists(sourceFileNameFullPath))
				{
					return;
				}
				Directory.CreateDirectory(targetDirectory);
				string fileName = Path.GetFileName(sourceFileNameFullPath);
				if (string.IsNullOrEmpty(fileName))
				{
					return;
				}
				string destFileNameFullPath = Path.Combine(targetDirectory, fileName);
				if (FileSystem.Exists(destFileNameFullPath))
				{
					return;
				}
				FileSystem.Copy(sourceFileNameFullPath, destFileNameFullPath);
			}
			catch (Exception)
			{ /* ignored */
			}
		}

		/// <summary>
		/// Copies the files of source into target, overwriting existing files, then recurses into
		/// each subdirectory. shouldCancel is passed by reference through every level, so a cancel
		/// raised deep in the tree also stops the callers above it.
		/// </summary>
		public static void CopyAll(
			DirectoryInfo source, DirectoryInfo target, string latestMemoryDumpFile, ref bool shouldCancel, OnCopyFile callback)
		{
			Directory.CreateDirectory(target.FullName);
			// Copy each file into it's new directory.
			foreach (FileInfo fileInfo in source.GetFiles())
			{
				string extension = fileInfo.Extension.ToLower();
				string name = fileInfo.Name.ToLower();
				var excludedExtensions = new HashSet<string>
				{
					".jpg", ".bmp", ".png", ".dat", ".dll", ".exe", ".reg", ".pdb", ".ico", ".lnk", ".tlb", ".txt", ".cat", ".inf",
					".hlp", ".ntf", ".pdf", ".ppd", ".pak", ".bin", ".svg"
				};
				// The extension is lowercased but the name comparison is exact and uses the bare
				// file name. For example, "a.MDMP" is skipped when latestMemoryDumpFile is
				// "b.mdmp", and a null latestMemoryDumpFile skips every dump.
				if (extension == ".mdmp" && fileInfo.Name != latestMemoryDumpFile)
				{
					continue;
				}
				if (excludedExtensions.Contains(extension))
				{
					continue;
				}
				// The name was lowercased, so "Ringing.WAV" is excluded too.
				if (name == "ringing.wav" || name == "contactcache.xml")
				{
					continue;
				}

				if (callback != null)
				{
					string msg = string.Format(UccUtils.GetString("MessageProgressCopyingFile"), fileInfo.Name);
					// Each callback call gets a fresh flag, and a true answer is latched into
					// shouldCancel. This method only ever sets that flag, so one cancel ends the
					// rest of the walk.
					bool isCanceling = false;
					callback.Invoke(msg, ref isCanceling);
					if (isCanceling)
					{
						shouldCancel = true;
					}
				}
				// Checked after the callback, so the file whose progress message triggered the
				// cancel is not copied.
				if (shouldCancel)
				{
					return;
				}
				try
				{
					// A locked or unreadable file is skipped without notice, and the loop
					// continues with the next file.
					fileInfo.CopyTo(Path.Combine(target.FullName, fileInfo.Name), true);
				}
				catch (Exception)
				{ /* ignored */
				}
			}

			// Copy each subdirectory using recursion.
			foreach (DirectoryInfo sourceSubDirectory in source.GetDirectories())
			{
				if (shouldCancel)
				{
					return;
				}
				// Subfolders named exactly "neonapp" (case-sensitive) are left out together with
				// everything below them.
				if (sourceSubDirectory.Name == "neonapp")
				{
					continue;
				}
				DirectoryInfo targetSubDirectory = target.CreateSubdirectory(sourceSubDirectory.Name);
				CopyAll(sourceSubDirectory, targetSubDirectory, latestMemoryDumpFile, ref shouldCancel, callback);
			}
		}

		/// <summary>
		/// Returns the zip path, or an empty string when the user cancels or a copy step throws.
		/// zipFileParentPath is assigned before any copying starts.
		/// </summary>
		public string CreateSupportPackage(
			string supportCaseId, string comment, string latestMemoryDumpFile, out string zipFileParentPath, OnCopyFile callback)
		{
			string tempPath = Path.GetTempPath();
			var now = DateTime.Now;
			// Fields are not zero-padded: month 3, day 5 at 9:07:03 gives "-3-5 9-7-3". Two
			// packages made in the same second share one staging folder.
			string timestamp = $"{now.Year}-{now.Month}-{now.Day} {now.Hour}-{now.Minute}-{now.Second}";
			string subPath = timestamp;
			string ucSystemName = "CYTEREN";
			string zipFileName = $"{ucSystemName} Call #{supportCaseId} - {timestamp}";
			string targetDirectory = Path.Combine(tempPath, subPath);
			string targetLogs = Path.Combine(targetDirectory, "Logs");
			string targetConfig = Path.Combine(targetDirectory, "Config");
			string targetInstalled = Path.Combine(targetDirectory, "Installed");

			string sourceTemp = Path.Combine(tempPath, "CYTEREN GmbH");
			string sourceRoaming = Path.Combine(
				Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
				"CYTEREN GmbH");
			string sourceLocalApp = Path.Combine(
				Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
				"CYTEREN GmbH");
			string sourceAddInExpress = Path.Combine(
				Environment.GetFolderPath(Environment.SpecialFolder.Personal),
				"Add-in Express");
			string sourceOutlookConnector = Path.Combine(tempPath, "OutlookConnector");
			string sourceAdxLoaderLog = Path.Combine(tempPath, "adxloader.log");

			string targetAddInExpressBackup = Path.Combine(targetDirectory, "Logs", "AddInExpress");
			string targetAddInExpressBackupOld = Path.Combine(targetDirectory, "Logs", "AddInExpress.old");

			// A trailing "UC Client/" is cut off, so the parent folder of the installation is
			// traced and copied.
			string sourceInstalled = UccUtils.ApplicationPath();
			// C:\Program Files (x86)\CYTEREN\UC Client\ => C:\Program Files (x86)\CYTEREN\
			if (sourceInstalled.EndsWith("UC Client/"))
			{
				sourceInstalled = sourceInstalled.Substring(0,
					sourceInstalled.Length - "UC Client/".Length);
			}

			// Stays the temp path when none of the candidate folders can be used.
			string parentPath = Path.GetTempPath();
			var targetDirectories = new List<string>();
			targetDirectories.Add(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
			targetDirectories.Add(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
			targetDirectories.Add(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
			// Tries Desktop, Documents and roaming AppData in that order. The first support folder
			// that can be created, or that exists and is writable, wins, and exceptions move on to
			// the next candidate.
			foreach (string tempFilePath in targetDirectories)
			{
				string supportDirectoryPath = Path.Combine(tempFilePath, "CYTEREN Support");
				try
				{
					if (!Directory.Exists(supportDirectoryPath))
					{
						Directory.CreateDirectory(supportDirectoryPath);
					}
					else
					{
						if (!UccApiUtils.UccApiUtils.IsDirectoryWritable(supportDirectoryPath))
						{
							continue;
						}
					}

					parentPath = supportDirectoryPath;
					break;
				}
				catch (Exception)
				{ /* ignored */
				}
			}
			zipFileParentPath = parentPath;

			TraceFileList(sourceInstalled);

			string zip = Path.Combine(zipFileParentPath, $"{zipFileName}") + ".zip";
			m_logger.Trace("Support package path: {0}", targetDirectory);

			bool isCanceling = false;
			// Dictionary.Add throws on a duplicate key, and this block is outside any try, so two
			// sources resolving to the same path abort before copying. Several sources share one
			// target, so their trees merge and files with the same name can overwrite each other.
			var sourceAndTargetDirectories = new Dictionary<string, string>();
			sourceAndTargetDirectories.Add(sourceTemp, targetLogs);
			sourceAndTargetDirectories.Add(sourceLocalApp, targetLogs);
			sourceAndTargetDirectories.Add(sourceRoaming, targetConfig);
			sourceAndTargetDirectories.Add(sourceAddInExpress, targetAddInExpressBackupOld);
			sourceAndTargetDirectories.Add(sourceOutlookConnector, targetAddInExpressBackup);
			sourceAndTargetDirectories.Add(sourceAdxLoaderLog, targetAddInExpressBackup);
			sourceAndTargetDirectories.Add(sourceInstalled, targetInstalled);
			foreach (var keyValuePair in sourceAndTargetDirectories)
			{
				try
				{
					// The loader log is a single file, so it takes the non-overwriting CopyFile
					// path; every other entry is treated as a directory.
					if (keyValuePair.Key.Contains("adxloader.log"))
					{
						CopyFile(keyValuePair.Key, keyValuePair.Value);
					}
					else
					{
						Copy(keyValuePair.Key, keyValuePair.Value, latestMemoryDumpFile, ref isCanceling, callback);
						if (isCanceling)
						{
							return string.Empty;
						}
					}
				}
				catch (Exception e)
				{
					// Any exception from a copy abandons the whole package.
					m_logger.ErrorException("", e);
					return string.Empty;
				}
			}

			if (!string.IsNullOrEmpty(comment))
			{
				try
				{
					// Written at the staging root, so it ends up at the top level of the zip; a
					// write failure is ignored.
					FileSystem.WriteAllText(Path.Combine(targetDirectory, "Comment.txt"), comment);
				}
				catch (Exception)
				{ /* ignored */
				}
			}
			try
			{
				bool isCanceling2 = false;
				string msg = string.Format(UccUtils.GetString("MessageProgressCreatingZipFile"), zipFileName);
				if (callback != null)
				{
					// The zip step runs whatever flag the callback sets here.
					callback.Invoke(msg, ref isCanceling2);
				}
				// The staging folder is deleted only after the zip succeeds. On failure the error
				// is logged and the zip path is still returned.
				ZipFile.CreateFromDirectory(targetDirectory, zip);
				Microsoft.VisualBasic.FileIO.FileSystem.DeleteDirectory(targetDirectory, DeleteDirectoryOption.DeleteAllContents);
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
			return zip;
		}

		/// <summary>
		/// Does nothing when the directory does not exist.
		/// </summary>
		public static void TraceFileList(string sourceDirectory)
		{
			if (!Directory.Exists(sourceDirectory))
			{
				return;
			}
			var directoryInfo = new DirectoryInfo(sourceDirectory);
			TraceFileList(directoryInfo);
		}

		/// <summary>
		/// Logs every file with its size, plus its version where FileVersionInfo has one, and
		/// returns the byte total of the whole tree. For example, files of 100 and 50 bytes plus a
		/// subfolder totalling 200 log 150 and then 350. An exception logs the error and returns
		/// the partial total gathered so far.
		/// </summary>
		public static long TraceFileList(DirectoryInfo source)
		{
			long totalSize = 0;
			try
			{
				FileInfo[] fileInfos = source.GetFiles();
				m_logger.Info("----------");
				m_logger.Info(string.Format("Name: {0}, file count: {1}", source.FullName, fileInfos.Length));

				foreach (FileInfo fileInfo in fileInfos)
				{
					var versionInfo = FileVersionInfo.GetVersionInfo(fileInfo.FullName);
					if (string.IsNullOrEmpty(versionInfo.FileVersion))
					{
						m_logger.Info(string.Format("{0}, size: {1}", fileInfo.FullName, fileInfo.Length));
					}
					else
					{
						m_logger.Info(string.Format("{0}, size: {1}, version: {2}", fileInfo.FullName, fileInfo.Length,
							versionInfo.FileVersion));
					}
					totalSize += fileInfo.Length;
				}
				m_logger.Info(string.Format("Total size of files in directory {0}: {1}", source.FullName, totalSize));

				// Trace each subdirectory using recursion.
				foreach (DirectoryInfo sourceSubDirectory in source.GetDirectories())
				{
					totalSize += TraceFileList(sourceSubDirectory);
				}
				m_logger.Info(string.Format("Total size including subdirectories: {0}: {1}", source.FullName, totalSize));
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
			return totalSize;
		}
	}
}
