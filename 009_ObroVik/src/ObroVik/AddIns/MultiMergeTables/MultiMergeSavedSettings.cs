/*
 * Keeps a list of saved merge scenarios and reads and writes it on disk. The whole list can go to
 * one XML file, or each scenario can go to its own file in a folder under the user's documents.
 * Per-scenario saves name each file from the scenario's FileName plus the extension. Folder loads
 * scan by extension and log and skip any file that fails. JSON loads keep only scenarios of the
 * requested type, while the XML folder load keeps every scenario it reads.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;
using ObroVik.XL;
using Microsoft.Office.Interop.Excel;
using ObroVik.MSO;
using System.Linq;
using ObroVik.AddIns.Common;
using System.IO;
using Newtonsoft.Json;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;

namespace ObroVik.AddIns.MultiMergeTables
{
	[Serializable()]
	[System.Runtime.InteropServices.ComVisible(false)]
	[XmlRoot("Settings")]
	public class MultiMergeSavedSettings
	{
		internal static string CompanyFolder = "Ixnenex";
		internal static string AddinFolder = "Merge Tables";
		/// <summary>
		/// Resolves to Ixnenex\Merge Tables under SpecialFolder.Personal. All per-scenario saves
		/// and folder scans use this folder.
		/// </summary>
		internal static string DefaultScenariousPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), CompanyFolder, AddinFolder);
		internal static string XMLFileExtension = ".xml";
		internal static string JsonFileExtension = ".json";
		internal static string JsonFileSearchPattern = "*.json";
		internal static string XMLFileSearchPattern = "*.xml";
		internal static string DefaultXMLFilePath = Path.Combine(DefaultScenariousPath, "scenarios" + XMLFileExtension);
		internal static string DefaultJsonFilePath = Path.Combine(DefaultScenariousPath, "scenarios" + JsonFileExtension);

		public List<Scenario> Scenarios = new List<Scenario>();

		#region Save
		// Save all scenarios
		public void SaveSettingsToJsonFiles()
        {
			SaveEachScenarioToJson();
        }

		public void SaveToXML(string filePath)
		{
			ReadWriteSerializeHelper.SaveToFile(filePath, true, this);
		} 

		/// <summary>
		/// The path comes only from FileName, so two scenarios sharing a FileName write the same
		/// file, and the later one in the list wins.
		/// </summary>
		public void SaveEachScenarioToJson()
        {
			foreach (Scenario scenario in Scenarios)
            {
				scenario.SaveToJson(Path.Combine(DefaultScenariousPath, scenario.FileName + JsonFileExtension));
			}
		}

		public void SaveEachScenarioToXML()
		{
			foreach (Scenario scenario in Scenarios)
			{
				SaveToXML(scenario, Path.Combine(DefaultScenariousPath, scenario.FileName + XMLFileExtension));
			}
		}


		// Save a particular scenario
		private void SaveToXML(Scenario scenario, string filePath)
		{
			ReadWriteSerializeHelper.SaveToFile(filePath, true, scenario);
		}
		#endregion Save

		#region Load
		public static MultiMergeSavedSettings LoadFromJsonFiles(ScenarioType scenarioType)
        {
			return LoadAllJsonFiles(scenarioType);
        }

		/// <summary>
		/// A missing folder gives an empty list, not null. Files are read in whatever order
		/// Directory.GetFiles returns, and a failure on one file is logged so the rest still load.
		/// </summary>
		public static MultiMergeSavedSettings LoadAllXMLFiles()
		{
			var savedSettings = new MultiMergeSavedSettings();

			if (!Directory.Exists(DefaultScenariousPath))
				return savedSettings;

			var allFiles = Directory.GetFiles(DefaultScenariousPath, XMLFileSearchPattern).ToList();
			foreach (var filePath in allFiles)
			{
				try
				{
					var addScenario = ReadWriteSerializeHelper.GetFromFile(filePath, typeof(Scenario)) as Scenario;
					if (addScenario != null)
						savedSettings.Scenarios.Add(addScenario);
				}
				catch (Exception ex)
				{
					AddinManager.Logger.AddException("LoadAllXMLFiles", ex);
					adxUtils.WriteLine("@@@ LoadAllXMLFiles Error: " + ex.Message);
				}
			}    

			return savedSettings;
		}

		public static MultiMergeSavedSettings LoadAllJsonFiles(ScenarioType scenarioType)
		{
			var savedSettings = new MultiMergeSavedSettings();

			if (Directory.Exists(DefaultScenariousPath))
			{
				var allFiles = Directory.GetFiles(DefaultScenariousPath, JsonFileSearchPattern).ToList();
				foreach (var filePath in allFiles)
				{
					try
					{
						var scenario = Scenario.LoadFromJsonFile(filePath);
						if (scenario != null)
						{
							// Files of another type are read and then dropped. For example, asking
							// for MergeMasterFromMultipleLookupTables ignores saved
							// MergeSeveralTablesFromSingleLookupTable scenarios.
							if (scenario.ScenarioType == scenarioType)
								savedSettings.Scenarios.Add(scenario);
						}
					}
					catch (Exception ex)
					{
						AddinManager.Logger.AddException("LoadAllJsonFiles", ex);
						adxUtils.WriteLine("@@@ LoadAllJsonFiles Error: " + ex.Message);
					}
				}
			}

			return savedSettings;
		}

		/// <summary>
		/// Reads the single-file form written by SaveToXML(string). The as-cast returns null if the
		/// helper yields another type.
		/// </summary>
		public static MultiMergeSavedSettings LoadFromXMLFile(string filePath)
		{
			return ReadWriteSerializeHelper.GetFromFile(filePath, typeof(MultiMergeSavedSettings)) as MultiMergeSavedSettings;
		}
		
		#endregion Load
	}
}
