using System;
using System.IO;
using Newtonsoft.Json;

namespace ObroVik.AddIns.Templates.Scenario
{
	/// <summary>A saved set of a wizard's settings, one JSON file under the tool's scenario folder.</summary>
	public partial class CommonScenario
	{
		[JsonProperty("name", Order = 0)]
		public string Name { get; set; }

		[JsonIgnore]
		public string OpenedFilePath { get; set; }

		/// <summary>The tool's folder under %AppData%\Ixnenex\Scenarios.</summary>
		[JsonIgnore]
		public virtual string AddinFolder { get { return string.Empty; } }

		[JsonIgnore]
		public string Folder { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Ixnenex", "Scenarios", AddinFolder); } }

		public virtual CommonScenario LoadFromJsonFile(string filePath)
		{
			var res = (CommonScenario)JsonConvert.DeserializeObject(File.ReadAllText(filePath), GetType());
			if (res != null) res.OpenedFilePath = filePath;
			return res;
		}

		public virtual void Clear() { }

		/// <summary>What is missing of the workbooks and sheets the scenario names; empty when nothing.</summary>
		public virtual string CheckFilesAndSheets() { return string.Empty; }

		/// <summary>Removes the scenario's file.</summary>
		public void Delete()
		{
			if (!string.IsNullOrEmpty(OpenedFilePath) && File.Exists(OpenedFilePath)) File.Delete(OpenedFilePath);
			OpenedFilePath = null;
		}
	}
}
