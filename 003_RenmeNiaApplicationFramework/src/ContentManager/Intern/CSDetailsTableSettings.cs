/*
 * Keeps four string settings in memory and persists each to its own file,
 * ChangesetDetailsSettings0.xml to ChangesetDetailsSettings3.xml, located through
 * ConfigFile.GetPath. Get and Set take a slot index from 0 to 3; Load fills the slots once and
 * Save writes them back.
 */
using System.IO;
using System.Globalization;
using RenmeNia.Util.ConfigurationFile;
using RenmeNia.Util.Public;

namespace RenmeNia.ApplicationFramework.ContentManager.Intern
{
	internal class CSDetailsTableSettings
	{
		private const int SETTINGS_COUNT = 4;
		private const string ConfigFileBaseName = "ChangesetDetailsSettings";

		private static readonly string[] _settings = new string[SETTINGS_COUNT];

		private static bool _isLoaded;

		internal static string Get(int idx)
		{
			return _settings[idx];
		}

		internal static void Set(int idx, string value)
		{
			_settings[idx] = value;
		}

		internal static void Load()
		{
			if (_isLoaded)
			{
				return;
			}
			// The flag is set before reading, so a failed or partial load is not retried. A
			// missing file leaves its slot null, and an error on one file is logged without
			// stopping the others.
			_isLoaded = true;
			for (int i = 0; i < SETTINGS_COUNT; i++)
			{
				//Load the Settings File.
				try
				{
					string strFilePath = ConfigFile.GetPath(ConfigFileBaseName + i.ToString(CultureInfo.InvariantCulture) + ".xml");
					if (File.Exists(strFilePath))
					{
						TextReader txtRead = new StreamReader(strFilePath);
						_settings[i] = txtRead.ReadToEnd();
						txtRead.Close();
					}
				}
				catch (System.Exception caught) 
				{
					Logger.ExceptionOut(caught);
				}
			}
		}
		
		internal static void Save()
		{
			for (int i = 0; i < SETTINGS_COUNT; i++)
			{
				try
				{
					string strFilePath = ConfigFile.GetPath(ConfigFileBaseName + i.ToString(CultureInfo.InvariantCulture) + ".xml");
					// Null or empty slots are skipped, so their existing files stay as they were;
					// other slots overwrite their file.
					if (!string.IsNullOrEmpty(_settings[i]))
					{
						StreamWriter txtWrt = new StreamWriter(strFilePath, false);
						txtWrt.Write(_settings[i]);
						txtWrt.Close();
					}
				}
				catch (System.Exception caught)
				{
					Logger.ExceptionOut(caught);
				}
			}
		}
	}
}
