/*
 * Loads every saved duplicate remover scenario from the Documents folder built from
 * DuplicateRemoverScenario's company and add-in folder names, the same place FilePathToSave writes
 * to. It returns an empty list when the folder does not exist.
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
    class DuplicateRemoverScenarioSettings
    {
        public static List<CommonScenario> LoadAllJsonFiles()
        {
            // A throwaway instance supplies CompanyFolder and AddinFolder, and its constructor
            // also runs Clear.
            var scenario = new DuplicateRemoverScenario();
            var pathToLoad = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), scenario.CompanyFolder, scenario.AddinFolder);
            var results = new List<CommonScenario>();
            if (Directory.Exists(pathToLoad))
            {
                foreach (var filePath in Directory.GetFiles(pathToLoad, CommonScenario.JsonFileSearchPattern).ToList())
                {
                    // A file that cannot be read or parsed is reported both to the add-in logger
                    // and through WriteLine, then skipped.
                    try
                    {
                        var loadedScenario = DuplicateRemoverScenario.LoadFromJsonFile(filePath);
                        // Files that deserialize to null are dropped.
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
