/*
 * Sets up NLog in code when no configuration has been loaded: one file target in a per-project
 * logs folder, archived daily into a bak subfolder, and one rule that sends every logger at Trace
 * and above to it. SetLogLevel and GetLogLevel convert between an integer scale from 0 (Fatal) to
 * 5 (Trace) and NLog's global threshold, which does the real filtering. The path helpers build
 * <special folder>/<company>/<project>, with logs appended for logging. They use forward slashes
 * and fall back to this library's assembly name when no project is given. The settings loader uses
 * the roaming helper for its own folder.
 */
using NLog;
using NLog.Config;
using System;
using System.IO;
using System.Reflection;

namespace UccNlog
{
	public static class NLogConfigurator
	{
		#region Public Methods

		/// <summary>
		/// Once a configuration exists, from a config file or an earlier call, later calls change
		/// nothing, so the project name and archive count of the first call remain in effect.
		/// </summary>
		public static void Configure(string projectName, bool logToUsersTemp, int maxCountArchiveFiles)
		{
			//nlog should be already initialized and see nlog.config

			if (LogManager.Configuration != null)
			{
				return;
			}

			var config = new NLog.Config.LoggingConfiguration();

			ConfigureFileLogging(config, projectName, logToUsersTemp, maxCountArchiveFiles);

			LogManager.Configuration = config;
		}

		/// <summary>
		/// Sets NLog's global threshold, so events below that level are dropped for all loggers.
		/// Example: 3 gives Info. Any value outside 0..4, negative ones included, gives Trace. Does
		/// nothing while no configuration is set.
		/// </summary>
		public static void SetLogLevel(int logLevel)
		{
			if (LogManager.Configuration == null)
			{
				return;
			}

			var toLevel = LogLevel.Debug;

			switch (logLevel)
			{
				case 0:
					{
						toLevel = LogLevel.Fatal;
						break;
					}
				case 1:
					{
						toLevel = LogLevel.Error;
						break;
					}
				case 2:
					{
						toLevel = LogLevel.Warn;
						break;
					}
				case 3:
					{
						toLevel = LogLevel.Info;
						break;
					}
				case 4:
					{
						toLevel = LogLevel.Debug;
						break;
					}
				case 5:
				default:
					{
						toLevel = LogLevel.Trace;
						break;
					}
			};

			LogManager.GlobalThreshold = toLevel;
		}

		/// <summary>
		/// Inverse of SetLogLevel, based on NLog ordinals from Trace=0 to Fatal=5. Both Fatal and
		/// Off end in the default branch and give 0. Round trip: SetLogLevel(2) sets Warn, ordinal
		/// 3, which gives back 2.
		/// </summary>
		internal static int GetLogLevel()
		{
			switch (LogManager.GlobalThreshold.Ordinal)
			{
				case 0:
					return 5; //trace
				case 1:
					return 4; //debug
				case 2:
					return 3; //Info
				case 3:
					return 2; //Warn
				case 4:
					return 1; //Error
				default:
					return 0; //Fatal
			}
		}

		/// <summary>
		/// Moves the whole project folder, not only its logs subfolder. Nothing happens when the
		/// target already exists or the source does not. Move failures are swallowed.
		/// </summary>
		public static void RenameLoggingDirectory(string oldProjectName, string newProjectName, bool logToUsersTemp)
		{
			string oldFullDirName = GetLoggingBase(oldProjectName, logToUsersTemp);
			string newFullDirName = GetLoggingBase(newProjectName, logToUsersTemp);

			if (Directory.Exists(newFullDirName))
			{
				//target exists
				return;
			}
			else if (!Directory.Exists(oldFullDirName))
			{
				//source not exists
				return;
			}

			try
			{
				// GetLoggingBase always ends in "/logs", so cutting 5 characters turns
				// ".../Old/logs" into ".../Old".
				oldFullDirName = oldFullDirName.Substring(0, oldFullDirName.Length - 5); //logs => to old project name
				newFullDirName = newFullDirName.Substring(0, newFullDirName.Length - 5);

				Directory.Move(oldFullDirName, newFullDirName);
			}
			catch (Exception)
			{
				//log is done outside
			}
		}

		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// An empty project name gives trace.log, while GetLoggingBase puts it in the folder named
		/// after this assembly, for example .../&lt;assembly&gt;/logs/trace.log.
		/// </summary>
		private static void ConfigureFileLogging(LoggingConfiguration config, string projectName, bool logToUsersTemp, int maxCountArchiveFiles)
		{
			string loggingBase = GetLoggingBase(projectName, logToUsersTemp);

			string logFileName;

			if (string.IsNullOrEmpty(projectName))
			{
				logFileName = "trace.log";
			}
			else
			{
				logFileName = projectName + ".log";
			}

			//filetarget
			NLog.Targets.FileTarget fileTarget = new NLog.Targets.FileTarget()
			{
				Name = "applicationTraceLogFileTarget",
				FileName = loggingBase + "/" + logFileName
			};

			// The UciCallId column is filled only by the LogWithUciCallId extensions, which cut
			// the id to 8 characters to match this padding. Other events leave it blank.
			fileTarget.Layout = @"${date:format=yy-MM-dd HH\:mm\:ss.fff} | ${threadid:padding=3} | ${level:uppercase=true:fixedLength=True:padding=5:padCharacter= } | ${event-properties:item=UciCallId:uppercase=true:fixedLength=True:padding=8:padCharacter= } | ${logger:fixedLength=True:padding=-20:padCharacter= } | ${callsite:className=false:fileName=false:includeSourcePath=false:methodName=true:includeNamespace=false:cleanNamesOfAnonymousDelegates=true:fixedLength=true:padding=-30:padCharacter= } | ${message} ${onexception: | EXCEPTION\:${newline}${newline}${newline}${exception:format=tostring:maxInnerExceptionLevel=20}${newline}${newline}}";

			fileTarget.ArchiveEvery = NLog.Targets.FileArchivePeriod.Day;

			// NLog fills the {#####} placeholder according to the Date numbering mode set below.
			fileTarget.ArchiveFileName = loggingBase + "/bak/{#####}.log";

			fileTarget.ArchiveNumbering = NLog.Targets.ArchiveNumberingMode.Date;

			// NLog deletes the oldest archives beyond this count.
			fileTarget.MaxArchiveFiles = maxCountArchiveFiles;

			config.AddTarget("tracelogfile", fileTarget);

			// Trace is the lowest level, so this rule passes everything; SetLogLevel does the
			// filtering through GlobalThreshold.
			var rule = new LoggingRule("*", LogLevel.Trace, fileTarget);

			config.LoggingRules.Add(rule);
		}

		/// <summary>
		/// Combines CommonApplicationData, or the user's temp path when logToUsersTemp is set, with
		/// company, project and "logs". It then replaces backslashes with slashes and trims a
		/// trailing slash. Example: "C:\ProgramData" with project "App" gives
		/// "C:/ProgramData/&lt;company&gt;/App/logs". GetExecutingAssembly is the assembly holding
		/// this code, not the host application.
		/// </summary>
		public static string GetLoggingBase(string projectName, bool logToUsersTemp)
		{
			string assemblyCompany = AssemblyCompany;

			if (String.IsNullOrEmpty(projectName))
			{
				projectName = Assembly.GetExecutingAssembly().GetName().Name;
			}

			string commonAppDataBase = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

			if (logToUsersTemp)
			{
				commonAppDataBase = Path.GetTempPath();
			}

			string appDataBase = Path.Combine(commonAppDataBase, assemblyCompany, projectName, "logs").Replace("\\", "/").TrimEnd('/');

			return appDataBase;
		}

		/// <summary>
		/// Same layout as GetLoggingBase, always under CommonApplicationData and without "logs".
		/// </summary>
		public static string GetApplicationCommonAppDataBase(string projectName)
		{
			string assemblyCompany = AssemblyCompany;

			if (String.IsNullOrEmpty(projectName))
			{
				projectName = Assembly.GetExecutingAssembly().GetName().Name;
			}

			string commonAppDataBase = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
			string appDataBase = Path.Combine(commonAppDataBase, assemblyCompany, projectName)
				.Replace("\\", "/").TrimEnd('/');

			return appDataBase;
		}

		/// <summary>
		/// Same as the common variant but under the roaming ApplicationData folder;
		/// UccSettingsLoader keeps its settings files here.
		/// </summary>
		public static string GetApplicationRoamingAppDataBase(string projectName)
		{
			string assemblyCompany = AssemblyCompany;

			if (string.IsNullOrEmpty(projectName))
			{
				projectName = Assembly.GetExecutingAssembly().GetName().Name;
			}

			string commonAppDataBase = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			string appDataBase = Path.Combine(commonAppDataBase, assemblyCompany, projectName)
				.Replace("\\", "/").TrimEnd('/');

			return appDataBase;
		}

		/// <summary>
		/// Same pattern under LocalApplicationData.
		/// </summary>
		public static string GetApplicationLocalAppDataBase(string projectName)
		{
			string assemblyCompany = AssemblyCompany;

			if (string.IsNullOrEmpty(projectName))
			{
				projectName = Assembly.GetExecutingAssembly().GetName().Name;
			}

			string commonAppDataBase = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			string appDataBase = Path.Combine(commonAppDataBase, assemblyCompany, projectName)
				.Replace("\\", "/").TrimEnd('/');

			return appDataBase;
		}

		/// <summary>
		/// Falls back to "CYTEREN" when the assembly carries no company attribute.
		/// </summary>
		public static string AssemblyCompany
		{
			get
			{
				// Reads the attribute from the assembly holding this code, not from the calling
				// application.
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);

				if (attributes.Length == 0)
				{
					return "CYTEREN";
				}

				return ((AssemblyCompanyAttribute)attributes[0]).Company;
			}
		}

		#endregion Private Methods
	}
}
