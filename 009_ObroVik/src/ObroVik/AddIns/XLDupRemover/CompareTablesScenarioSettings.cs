/*
 * Loads every saved compare-tables scenario from the Documents subfolder named by
 * CompareTablesScenario's CompanyFolder and AddinFolder. A missing folder gives an empty list.
 * Each file that fails to load is logged and skipped, so one bad file does not stop the rest from
 * loading.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using Newtonsoft.Json;

namespace ObroVik.AddIns.XLDupRemover
{
    [System.SerializableAttribute()]
    [ComVisible(false)]
    [XmlRoot("Settings")]
    class CompareTablesScenarioSettings
    {
        /// <summary>
        /// These have the same values as the fields on CommonScenario; only the search pattern is
        /// used here.
        /// </summary>
        internal static string JsonFileExtension = ".json";
        internal static string JsonFileSearchPattern = "*.json";


        public static List<CommonScenario> LoadAllJsonFiles()
        {
            // This instance is created only to read the folder names.
            var scenario = new CompareTablesScenario();

            var pathToLoad = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), scenario.CompanyFolder, scenario.AddinFolder);
            var results = new List<CommonScenario>();
            if (Directory.Exists(pathToLoad))
            {
                // Files are taken in the order GetFiles returns them, with no sorting.
                foreach (var filePath in Directory.GetFiles(pathToLoad, JsonFileSearchPattern).ToList())
                {
                    try
                    {
                        var loadedScenario = CompareTablesScenario.LoadFromJsonFile(filePath);
                        // Null results are left out of the list.
                        if (loadedScenario != null)
                        {
                            results.Add(loadedScenario);
                        }
                    }
                    catch (Exception ex)
                    {
                        AddinManager.Logger.AddException("LoadAllJsonFiles", ex);
                        ObroVik.AddIns.Common.adxUtils.WriteLine("@@@ LoadAllJsonFiles: " + ex.Message, null);
                    }

                }

            }
            return results;
        }
    }
}
