namespace AddIns.Templates.Statistic
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Xml.Serialization;
	using Newtonsoft.Json;

	/// <summary>The suite's tools whose uses are counted.</summary>
	public enum Addin
	{
		UlitmateSuite,AbsoluteReferences,AddComment,Addin,AddinFBL,AddressToClipboard,CRW2007,CardView,ChangeCase,ColumnManager,CompareWorkbooks,CompareWorksheets,CrossSelection,CrossSheetPro,DataManager,DatePicker,DateTimeCalc,DedupePE,EW,ExtractText,FillBlankCells,FilterBy,FindAndReplace,FindBrokenLinksXl,FindFuzzyMatches,FindReplace,Flip,FormulaToValue,LeadingZero,MERGE_MASTER_WITH_MULTIPLE_LT,MERGE_TABLES_WITH_SINGLE_LT,NumberToWords,RemoveCharacters,SelectByColor,SplitTableIntoSheets,SplitWorkbook,SubstringOperations,Suite,SumByOneColor,Swap,SwapRanges,SyncSelection,TextToDateTime,Transpose,TrimSpaces,VLOOKUP,VlookupWizard,XDedupe1Click,XDedupeAddin,XDedupeCompareTables,XLCollection,XLMergeTables,XLQuickTools,excl,exclPro,mergeCellsWizard,xlCommentsManager,xlWorkbookManager
	}

	/// <summary>Tools that name their statistic entry by this name.</summary>
	public enum AddinStatistic
	{
		FindAndReplace = Addin.FindAndReplace
	}

	/// <summary>Tools that name what they count by this name.</summary>
	public enum AddinActionsStatistic
	{
		FindAndReplace = IncreaseType.Use
	}

	/// <summary>What is counted for a tool.</summary>
	public enum IncreaseType
	{
		Action,Activation,AddinRun,AddinSuccess,ButtonUsage,ByOne,Cancel,Click,Count,Crash,Execute,FinishedTasks,LaunchCommand,NoExecute,OK,Ok,OpenPane,Operation,Other,RemoveByPositions,Run,RunAndSuccess,RunFromMenu,SUCCESS,Start,StartedTasks,Success,SuccessRun,UsageCount,Use,UseFeature,Used,VALUES_IMPORT_CANCELLED,XlToolUse,Регистрация
	}

	public static class Fabric
	{
		/// <summary>The add-in named by an installer argument; an unknown name gives the suite.</summary>
		public static Addin GetAddin(string name)
		{
			Addin addin;
			return Enum.TryParse(name, true, out addin) ? addin : Addin.UlitmateSuite;
		}
	}

	/// <summary>The counts of one tool: starts, finishes and each kind of use.</summary>
	public class AddinCounts
	{
		[XmlAttribute] public Addin Addin;
		public int Start;
		public int Finish;
		public List<UsageCount> Counts = new List<UsageCount>();
	}

	public class UsageCount
	{
		[XmlAttribute] public IncreaseType Type;
		[XmlAttribute] public int Count;
	}

	/// <summary>
	/// Usage counts of the suite's tools, kept in %AppData%\Ixnenex\Statistic\ under the suite's
	/// StatisticFileNames name; nothing is counted when Enable is off.
	/// </summary>
	public class Statistic
	{
		/// <summary>The suite version that wrote the file.</summary>
		public string Version;
		/// <summary>The host (Excel version and build) and system the version was noted on.</summary>
		public string Host, Os;
		public static bool Enable = true;
		private static Statistic instance;

		public DateTime Start = DateTime.Now;
		public List<AddinCounts> Addins = new List<AddinCounts>();

		[XmlIgnore]
		public bool ExistsStatisticFile;
		private string fileName;

		public static string FileName
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Ixnenex", "Statistic", StatisticFileNames.UlitmateSuite); }
		}

		/// <summary>The statistic read from its file once; an absent or unreadable file gives an empty one.</summary>
		public static Statistic GetInstance()
		{
			return instance = instance ?? Read(FileName);
		}

		/// <summary>
		/// The statistic with an entry for the add-in; with newVersion the suite's version, host and
		/// system are noted and saved (the module does so when the version changed).
		/// </summary>
		public static Statistic GetInstance(Addin addin, string version, string host, string os, bool newVersion = false)
		{
			Statistic s = GetInstance();
			AddinCounts entry = s[addin];
			if (newVersion)
			{
				s.Version = version; s.Host = host; s.Os = os;
				s.Save();
			}
			return s;
		}

		/// <summary>
		/// Reads an add-in's file at uninstall; an absent or unreadable file, or an add-in with no
		/// file name of its own, gives an empty statistic.
		/// </summary>
		public static Statistic GetFromFileWhenDeinstall(Addin addin)
		{
			var field = typeof(StatisticFileNames).GetField(addin.ToString());
			return field == null ? new Statistic() : Read(Path.Combine(Path.GetDirectoryName(FileName), (string)field.GetValue(null)));
		}

		static Statistic Read(string file)
		{
			Statistic statistic = null;
			if (File.Exists(file))
				try
				{
					using (var stream = File.OpenRead(file))
						statistic = (Statistic)new XmlSerializer(typeof(Statistic)).Deserialize(stream);
				}
				catch (InvalidOperationException) { }
			statistic = statistic ?? new Statistic();
			statistic.fileName = file;
			statistic.ExistsStatisticFile = File.Exists(file);
			return statistic;
		}

		/// <summary>The statistic as JSON: the period start, and the uses when withUsage is true.</summary>
		public string GetJSON(bool withUsage)
		{
			return withUsage ? JsonConvert.SerializeObject(new { start = Start, addins = Addins }) : JsonConvert.SerializeObject(new { start = Start });
		}

		public AddinCounts this[Addin addin]
		{
			get
			{
				AddinCounts s = Addins.Find(a => a.Addin == addin);
				if (s == null) Addins.Add(s = new AddinCounts { Addin = addin });
				return s;
			}
		}

		/// <summary>Counts one use of a tool and saves the statistic.</summary>
		public static void Increase(Addin addin, IncreaseType type = IncreaseType.Use)
		{
			if (!Enable) return;
			Statistic s = GetInstance();
			AddinCounts a = s[addin];
			UsageCount c = a.Counts.Find(x => x.Type == type);
			if (c == null) a.Counts.Add(c = new UsageCount { Type = type });
			c.Count++;
			s.Save();
		}

		public void Save()
		{
			if (!Enable) return;
			Directory.CreateDirectory(Path.GetDirectoryName(fileName));
			using (var stream = File.Create(fileName))
				new XmlSerializer(typeof(Statistic)).Serialize(stream, this);
		}
	}
}
