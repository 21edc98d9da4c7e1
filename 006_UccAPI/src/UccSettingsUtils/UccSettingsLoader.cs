/*
 * Saves and loads ApplicationSettingsBase values as an XML file in the project's roaming app-data
 * folder, named "user.config" by default. Saving turns each property value into a UccPropValue
 * holding name, full type name and text, sorts these by name and serializes them as a
 * UccPropCollection. Loading deserializes that collection, turns each text back into a value with
 * ParseSerializedValue based on the stored type name and assigns it through the settings indexer.
 * Failures are logged and reported as false rather than thrown.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using UccNlog;

namespace UccSettingsUtils
{
	public static class UccSettingsLoader
	{
		#region Private Fields

		private static Logger m_logger = LogManager.GetCurrentClassLogger();

		#endregion Private Fields

		#region Private Methods

		/// <summary>
		/// An empty filename becomes "user.config". The directory is created only when
		/// createDirectory is set, as it is for saving. If creating it fails, the path is still
		/// returned and the later write fails and is logged there.
		/// </summary>
		private static string GetSettingsFileFullPath(string projectName, string filename, bool createDirectory)
		{
			if (String.IsNullOrEmpty(filename))
			{
				filename = "user.config";
			}

			string directoryName = GetSettingsDirectory(projectName);

			string fullPath = Path.Combine(directoryName, filename);

			if (createDirectory && !Directory.Exists(directoryName))
			{
				try
				{
					Directory.CreateDirectory(directoryName);
				}
				catch (Exception ex)
				{
					m_logger.ErrorException("Could not create directory: " + fullPath, ex);
				}
			}

			return fullPath;
		}

		#endregion Private Methods

		#region Public Methods

		/// <summary>
		/// Moves the whole roaming folder of the old project name. Returns false when the target
		/// exists, the source is missing or the move throws.
		/// </summary>
		public static bool RenameSettingsDirectory(string oldProjectName, string newProjectName)
		{
			string oldFullDirName = NLogConfigurator.GetApplicationRoamingAppDataBase(oldProjectName);
			string newFullDirName = NLogConfigurator.GetApplicationRoamingAppDataBase(newProjectName);

			if (Directory.Exists(newFullDirName))
			{
				//target exists
				return false;
			}

			if (!Directory.Exists(oldFullDirName))
			{
				//source not exists
				return false;
			}

			try
			{
				Directory.Move(oldFullDirName, newFullDirName);

				return true;
			}
			catch (Exception)
			{
				//log is done outside
			}

			return false;
		}

		public static string GetSettingsDirectory(string projectName)
		{
			string dir = NLogConfigurator.GetApplicationRoamingAppDataBase(projectName);

			return dir;
		}

		/// <summary>
		/// Checks only; the directory is not created.
		/// </summary>
		public static bool ExistsSettingsFile(string projectName, string filename)
		{
			string fullPath = GetSettingsFileFullPath(projectName, filename, false);
			return File.Exists(fullPath);
		}

		public static bool SaveSettings(ApplicationSettingsBase settings
			, string projectName
			, string filename
			)
		{
			string fullPath = GetSettingsFileFullPath(projectName, filename, true);

			bool res = SaveSettingsToXmlFile(settings, fullPath);

			return res;
		}

		public static bool LoadSettings(ApplicationSettingsBase settings
			, string projectName
			, string filename
			)
		{
			string fullPath = GetSettingsFileFullPath(projectName, filename, false);

			bool res = LoadSettingsFromXmlFile(settings, fullPath);

			return res;
		}

		/// <summary>
		/// Reads from any given path, not only the settings directory, in the same format.
		/// </summary>
		public static bool ImportSettings(ApplicationSettingsBase settings, string fullPath)
		{
			bool res = LoadSettingsFromXmlFile(settings, fullPath);

			return res;
		}

		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// Returns true only after the file is written. An empty path, null PropertyValues or any
		/// exception gives false, and the existing file is overwritten only when writing starts.
		/// </summary>
		private static bool SaveSettingsToXmlFile(ApplicationSettingsBase settings, string fullPath)
		{
			try
			{
				m_logger.Info("{0}", fullPath);

				if (!String.IsNullOrEmpty(fullPath))
				{
					if (settings.PropertyValues != null)
					{
						UccPropCollection propColl = new UccPropCollection();
						propColl.Props = new List<UccPropValue>();

						foreach (SettingsPropertyValue propValue in settings.PropertyValues)
						{
							UccPropValue uccpropval = new UccPropValue();
							uccpropval.PropertyName = propValue.Name;

							// ToString gives the full type name, such as "System.Int32", which is
							// the key ParseSerializedValue matches on.
							uccpropval.PropertyType = propValue.Property.PropertyType.ToString();

							// Mono fills a value not yet read from its default only when PropertyValue is read, and leaves
							// SerializedValue empty for a value never set; the type's converter gives the text then.
							object value = propValue.PropertyValue;
							// Convert.ToString(null) returns an empty string, so the Length check
							// below cannot meet null.
							uccpropval.PropertyValue = Convert.ToString(propValue.SerializedValue);
							if (uccpropval.PropertyValue.Length == 0 && value != null)
								uccpropval.PropertyValue = System.ComponentModel.TypeDescriptor.GetConverter(propValue.Property.PropertyType).ConvertToInvariantString(value);

							propColl.Props.Add(uccpropval);
						}

						//order by name
						propColl.Props.Sort(new UccPropValueComparer());

						try
						{
							XmlSerializer x = new XmlSerializer(typeof(UccPropCollection));
							// false means overwrite. Encoding.UTF8 writes a byte-order mark at the
							// start.
							using (TextWriter writer = new StreamWriter(fullPath, false, Encoding.UTF8))
							{
								x.Serialize(writer, propColl);
							}
						}
						catch (Exception ex)
						{
							m_logger.ErrorException("Could not writing settings to XML file: " + fullPath, ex);
							return false;
						}

						return true;
					}
				}
			}
			catch (Exception ex)
			{
				m_logger.ErrorException("", ex);
			}

			return false;
		}

		/// <summary>
		/// Returns true once a collection with a Props list was read, even when single properties
		/// could not be applied. A missing file, a read error or a null list gives false.
		/// </summary>
		private static bool LoadSettingsFromXmlFile(ApplicationSettingsBase settings, string fullPath)
		{
			try
			{
				m_logger.Info("{0}", fullPath);

				if (!String.IsNullOrEmpty(fullPath) &&
					File.Exists(fullPath))
				{
					XmlSerializer x = new XmlSerializer(typeof(UccPropCollection));

					UccPropCollection propColl = null;

					try
					{
						using (TextReader reader = new StreamReader(fullPath, Encoding.UTF8))
						{
							propColl = (UccPropCollection)x.Deserialize(reader);
						}
					}
					catch (Exception ex)
					{
						m_logger.ErrorException("Could not read settings XML file: " + fullPath, ex);
					}

					if (propColl != null &&
						propColl.Props != null)
					{
						foreach (UccPropValue uccpropval in propColl.Props)
						{
							if (!String.IsNullOrEmpty(uccpropval.PropertyName))
							{
								// Only an unknown type name gives null here; such a property is
								// logged both in ParseSerializedValue and below.
								object parsedValue = ParseSerializedValue(uccpropval.PropertyValue, uccpropval.PropertyType);

								if (parsedValue != null)
								{
									try
									{
										settings[uccpropval.PropertyName] = parsedValue;
									}
									catch (SettingsPropertyNotFoundException)
									{
										//nop - old obsolete
									}
									catch (Exception ex)
									{
										m_logger.ErrorException("Updating property: " + uccpropval.PropertyName, ex);
									}
								}
								else
								{
									m_logger.Error("Unsupported serialized type {0} for property {1}", uccpropval.PropertyType, uccpropval.PropertyName);
								}
							}
						}

						return true;
					}
				}
			}
			catch (Exception ex)
			{
				m_logger.ErrorException("", ex);
			}

			return false;
		}

		public static object ParseSerializedValue(string serializedValue, Type propertyType)
		{
			return ParseSerializedValue(serializedValue, propertyType.ToString());
		}

		/// <summary>
		/// Matches the full type name. Bad text never throws for the value types: a bool becomes
		/// false and an Int32 becomes 0. Point and Size need exactly two comma-separated parts.
		/// "10, 20" gives (10,20), since TryParse accepts leading spaces, while "10" or "1,2,3"
		/// gives the default (0,0) and a part that is not a number becomes 0. Strings are returned
		/// unchanged.
		/// </summary>
		public static object ParseSerializedValue(string serializedValue, string propertyType)
		{
			if (propertyType == "System.Boolean")
			{
				bool value = false;
				Boolean.TryParse(serializedValue, out value);

				return value;
			}
			else if (propertyType == "System.String")
			{
				return serializedValue;
			}
			else if (propertyType == "System.Drawing.Point")
			{
				string[] values = serializedValue.Split(new char[] { ',' });

				if (values == null)
				{
					return default(Point);
				}
				else if (values.Length != 2)
				{
					return default(Point);
				}

				int x = 0;
				int y = 0;

				Int32.TryParse(values[0], out x);
				Int32.TryParse(values[1], out y);

				return new Point(x, y);
			}
			else if (propertyType == "System.Int32")
			{
				int value = 0;
				Int32.TryParse(serializedValue, out value);

				return value;
			}
			else if (propertyType == "System.Drawing.Size")
			{
				string[] values = serializedValue.Split(new char[] { ',' });

				if (values == null)
				{
					return default(Size);
				}
				else if (values.Length != 2)
				{
					return default(Size);
				}

				int width = 0;
				int height = 0;

				Int32.TryParse(values[0], out width);
				Int32.TryParse(values[1], out height);

				return new Size(width, height);
			}

			//unknown
			m_logger.Error("Unsupported serialized type {0}", propertyType);

			return null;
		}

		#endregion Private Methods
	}

	/// <summary>
	/// Orders entries by PropertyName for the save step.
	/// </summary>
	internal class UccPropValueComparer : IComparer<UccPropValue>
	{
		#region Public Methods

		public int Compare(UccPropValue x, UccPropValue y)
		{
			return x.PropertyName.CompareTo(y.PropertyName);
		}

		#endregion Public Methods
	}

	public class UccPropCollection
	{
		#region Public Properties

		/// <summary>
		/// XmlElement on the list writes each entry as its own Props element straight under the
		/// root, with no wrapping element.
		/// </summary>
		[XmlElement]
		public List<UccPropValue> Props { get; set; }

		#endregion Public Properties
	}

	/// <summary>
	/// One settings entry; all three parts are stored as XML attributes and the value is always
	/// text.
	/// </summary>
	public class UccPropValue
	{
		#region Public Properties

		[XmlAttribute("PropertyName")]
		public string PropertyName { get; set; }

		[XmlAttribute("PropertyType")]
		public string PropertyType { get; set; }

		[XmlAttribute("PropertyValue")]
		public string PropertyValue { get; set; }

		#endregion Public Properties
	}
}
