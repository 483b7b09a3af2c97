using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace ObroVik.AddIns.Templates.Scenario
{
	/// <summary>The scenario files of the tool's folder: saving, loading them all.</summary>
	public partial class CommonScenario
	{
		/// <summary>A scenario with a name (one saved or loaded) runs without the wizard's pages.</summary>
		[JsonIgnore]
		public bool IsReadyForRunning { get { return !string.IsNullOrEmpty(Name); } }

		/// <summary>Every scenario file of the tool's folder that loads, by file name.</summary>
		public List<CommonScenario> LoadAllJsonFiles()
		{
			var list = new List<CommonScenario>();
			if (Directory.Exists(Folder))
				foreach (string file in Directory.GetFiles(Folder, "*.json"))
				{
					try { CommonScenario scenario = LoadFromJsonFile(file); if (scenario != null) list.Add(scenario); }
					catch (JsonException) { }
				}
			return list;
		}

		/// <summary>Writes the scenario to its name's file in the tool's folder.</summary>
		public void SaveToJson()
		{
			Directory.CreateDirectory(Folder);
			string name = string.Join("_", Name.Split(Path.GetInvalidFileNameChars()));
			OpenedFilePath = Path.Combine(Folder, name + ".json");
			File.WriteAllText(OpenedFilePath, JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }));
		}
	}
}
