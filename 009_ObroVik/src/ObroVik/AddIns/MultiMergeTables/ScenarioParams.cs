/*
 * Carries the merge options a scenario saves: two shared flags, step 2 and step 3 settings for
 * merging a master with several lookup tables, and a backup flag. Json.NET writes each property
 * under the readable name in its JsonProperty attribute.
 */
using System;
using Newtonsoft.Json;
using System.Drawing;

namespace ObroVik.AddIns.MultiMergeTables
{
	[Serializable()]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ScenarioParams
	{
		#region common properties

		/// <summary>
		/// Json.NET matches these attribute strings, not property names, when reading. Changing a
		/// string leaves that value at its default for files written before the change.
		/// </summary>
		[JsonProperty("Case-sensitive matching")]
		public bool CaseSensitiveMatching { get; set; }

		[JsonProperty("Add non-matching rows to the end of the main table")]
		public bool AddNonMatchingRowsToTheEndOfTheMainTable { get; set; }

		#endregion common properties

		#region Merge Master With Multiple Lookup Tables

		// Step 2

		[JsonProperty("Insert additional matching rows")]
		public bool InsertAdditionalMatchingRows { get; set; }

		/// <summary>
		/// These are two independent flags for where extra rows go. The class does not stop both or
		/// neither from being set.
		/// </summary>
		[JsonProperty("At the end of the main table")]
		public bool AtTheEndOfTheMainTable { get; set; }

		[JsonProperty("After the row with the same key value")]
		public bool AfterTheRowWithTheSameKeyValue { get; set; }

		[JsonProperty("Set background color for all added rows")]
		public bool SetBackgroundColorForAllAddedRows { get; set; }

		[JsonProperty("Background color for all added rows")]
		public System.Drawing.Color BackgroundColorForAllAddedRows { get; set; }

		// Step 3

		[JsonProperty("Add a status column")]
		public bool AddStatusColumn { get; set; }

		[JsonProperty("Empty cells only")]
		public bool EmptyCellsOnly { get; set; }

		[JsonProperty("Only if cells in the lookup table contain data")]
		public bool OnlyIfCellsInTheLookupTableContainData { get; set; }

		[JsonProperty("Set background color for updated cells")]
		public bool SetBackgroundColorForUpdatedCells { get; set; }

		[JsonProperty("Background color for updated cells")]
		public System.Drawing.Color BackgroundColorForUpdatedCells { get; set; }

		#endregion Merge Master With Multiple Lookup Tables


		[JsonProperty("Backup master sheets")]
		public bool BackupMasterSheets { get; set; }
	}
}
