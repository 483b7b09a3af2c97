/*
 * Holds the add-in's interactive comparison settings and persists them through adxRegSettings
 * under AddinManager.OptionsKey, one named value per setting. A private constructor fills in
 * defaults. The internal constructor then calls Load, which reads each stored value and passes the
 * current default as the fallback argument. Window rectangles for the two books are kept per
 * primary-screen size in a list that is stored as one JSON string. Clone makes a separate copy for
 * editing without touching storage, and Assign writes an edited copy back into an existing
 * instance before Save persists it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Newtonsoft.Json;
using System.Collections.Generic;

namespace CompareWorksheets
{
	internal class Options
	{
		/// <summary>
		/// One entry per primary-screen size (Width, Height); the Book1Position and Book2Position
		/// properties look up the entry matching the current primary screen.
		/// </summary>
		private List<WindowPositionsByScreenBound> _windowPositions;

		internal bool CreateBackup { get; set; }
		internal int  BackupLimitDays { get; set; }
		internal string BackupDirectory { get; set; }

		internal bool AutoSelectDiff { get; set; }

		internal bool DontShowLimitations { get; set; }

		internal bool ShowDiffInFormulas { get; set; }
		internal bool ShowDiffInFormatting { get; set; }
		internal bool IgnoreHidden { get; set; }
		internal bool IgnoreEmpty { get; set; }

		internal MarkModes MarkMode { get; set; }

		internal bool AddStatusColumn { get; set; }
		internal bool AddStatusLabel { get; set; }

		internal bool MarkRowsWithStatusColumnOnly { get; set; }

		internal StatusColor Color1 { get; set; }
		internal StatusColor Color2 { get; set; }
		internal StatusColor Color3 { get; set; }

		internal MakeDiffs.MatchModes DiffMode { get; set; }

		internal bool IgnoreLeadTrailSpaces { get; set; }

		/// <summary>
		/// Stores or retrieves position for Book1
		/// </summary>
		internal Rectangle Book1Position
		{
			// Matches on exact width and height of the primary screen. A 1920x1080 screen finds
			// only the entry stored as 1920x1080, and with no match the result is Rectangle.Empty.
			get
			{
				var psRect = Screen.PrimaryScreen.Bounds;
				var wndPosition = _windowPositions.Find(x => x.Width == psRect.Width && x.Height == psRect.Height);

				return wndPosition?.Book1Position ?? Rectangle.Empty;
			} 
			// Updates the matching entry in place. Otherwise it appends a new entry for this
			// screen size, whose Book2Position keeps the Rectangle default until it is set.
			set
			{
				var psRect = Screen.PrimaryScreen.Bounds;
				var wndPosition = _windowPositions.Find(x => x.Width == psRect.Width && x.Height == psRect.Height);

				if (wndPosition != null)
					wndPosition.Book1Position = value;
				else
					_windowPositions.Add(new WindowPositionsByScreenBound()
					{
							Width = psRect.Width, Height = psRect.Height,
							Book1Position = value
						});
			}
		}

		/// <summary>
		/// Stores or retrieves position for Book2
		/// </summary>
		internal Rectangle Book2Position
		{
			// Same lookup as Book1Position, using the same entry, so both books share one record
			// per screen size.
			get
			{
				var psRect = Screen.PrimaryScreen.Bounds;
				var wndPosition = _windowPositions.Find(x => x.Width == psRect.Width && x.Height == psRect.Height);

				return wndPosition?.Book2Position ?? Rectangle.Empty;
			}
			// Appending here leaves the new entry's Book1Position at the Rectangle default.
			set
			{
				var psRect = Screen.PrimaryScreen.Bounds;
				var wndPosition = _windowPositions.Find(x => x.Width == psRect.Width && x.Height == psRect.Height);

				if (wndPosition != null)
					wndPosition.Book2Position = value;
				else
					_windowPositions.Add(new WindowPositionsByScreenBound()
					{
						Width = psRect.Width,
						Height = psRect.Height,
						Book2Position = value
					});
			}
		}

		/// <summary>
		/// Field initializers run before the constructor body, so this name is already set when the
		/// private constructor builds BackupDirectory from it.
		/// </summary>
		private string _backupFolderName = Localization.strings.ProductBackupFolder;

		/// <summary>
		/// Window positions of both books for one primary screen size.
		/// </summary>
		[Serializable]
		internal class WindowPositionsByScreenBound : ICloneable
		{
			/// <summary>
			/// Width and Height form the lookup key and are serialized with the two rectangles into
			/// the WindowPositions JSON.
			/// </summary>
			public int Width { get; set; }
			public int Height { get; set; }
			public Rectangle Book1Position { get; set; }
			public Rectangle Book2Position { get; set; }

			/// <summary>
			/// Rectangle is a value type, so the four assignments give the new instance its own
			/// values.
			/// </summary>
			public object Clone()
			{
				return new WindowPositionsByScreenBound
				{
					Width = this.Width,
					Height = this.Height,
					Book1Position = this.Book1Position,
					Book2Position = this.Book2Position
				};
			}
		}

		internal PasteOptions PasteOptions { get; set; }
		internal bool FirstStart { get; set; }

		internal string CultureName { get; set; }

		/// <summary>
		/// Sets defaults only and reads nothing from storage. The parameter only tells this
		/// overload apart from the parameterless constructor, so Clone can build an instance
		/// without triggering Load.
		/// </summary>
		private Options(bool dummy)
		{
			CreateBackup = true;
			BackupLimitDays = 14;
			// The default backup location is the user's Personal folder combined with the
			// localized product folder name.
			BackupDirectory = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), _backupFolderName);
			AutoSelectDiff = false;
			DontShowLimitations = false;
			ShowDiffInFormulas = false;
			ShowDiffInFormatting = false;
			IgnoreHidden = true;
			IgnoreEmpty = false;
			MarkMode = MarkModes.BackgroundColor;
			AddStatusColumn = false;
			AddStatusLabel = false;
			MarkRowsWithStatusColumnOnly = false;
			Color1 = new StatusColor { Color = Consts.ColorExists1, Label = StatusColor.Unique};
			Color2 = new StatusColor { Color = Consts.ColorExists2, Label = StatusColor.Unique};
			Color3 = new StatusColor { Color = Consts.ColorExistsBoth, Label = StatusColor.Different};
			DiffMode = MakeDiffs.MatchModes.FirstMatch;
			IgnoreLeadTrailSpaces = false;
			_windowPositions = new List<WindowPositionsByScreenBound>();
			PasteOptions = PasteOptions.PasteAll;
			FirstStart = true;
			CultureName = "en-US"; // default
		}

		/// <summary>
		/// Defaults must be in place before Load runs, because each read passes the current
		/// property value as its fallback.
		/// </summary>
		internal Options() : this(false)
		{
			Load();
		}

		/// <summary>
		/// Built on the private constructor, so no stored values are read while the current values
		/// are copied over.
		/// </summary>
		internal Options Clone()
		{
			return new Options(false)
			{
				CreateBackup = CreateBackup,
				BackupLimitDays = BackupLimitDays,
				BackupDirectory = BackupDirectory,
				AutoSelectDiff = AutoSelectDiff,
				DontShowLimitations = DontShowLimitations,
				ShowDiffInFormulas = ShowDiffInFormulas,
				ShowDiffInFormatting = ShowDiffInFormatting,
				IgnoreHidden = IgnoreHidden,
				IgnoreEmpty = IgnoreEmpty,
				MarkMode = MarkMode,
				AddStatusColumn = AddStatusColumn,
				AddStatusLabel = AddStatusLabel,
				MarkRowsWithStatusColumnOnly = MarkRowsWithStatusColumnOnly,
				Color1 = this.Color1,
				Color2 = this.Color2,
				Color3 = this.Color3,
				DiffMode = DiffMode,
				IgnoreLeadTrailSpaces = IgnoreLeadTrailSpaces,
				_windowPositions = this._windowPositions.Clone(),
				PasteOptions = this.PasteOptions,
				FirstStart = this.FirstStart,
				CultureName = this.CultureName
			};
		}

		/// <summary>
		/// Overwrites this instance's fields from source instead of replacing the object, so code
		/// holding this reference sees the new values.
		/// </summary>
		internal void Assign(Options source)
		{
			CreateBackup = source.CreateBackup;
			BackupLimitDays = source.BackupLimitDays;
			BackupDirectory = source.BackupDirectory;
			AutoSelectDiff = source.AutoSelectDiff;
			DontShowLimitations = source.DontShowLimitations;
			ShowDiffInFormulas = source.ShowDiffInFormulas;
			ShowDiffInFormatting = source.ShowDiffInFormatting;
			IgnoreHidden = source.IgnoreHidden;
			IgnoreEmpty = source.IgnoreEmpty;
			MarkMode = source.MarkMode;
			AddStatusColumn = source.AddStatusColumn;
			AddStatusLabel = source.AddStatusLabel;
			MarkRowsWithStatusColumnOnly = source.MarkRowsWithStatusColumnOnly;
			Color1 = source.Color1;
			Color2 = source.Color2;
			Color3 = source.Color3;
			DiffMode = source.DiffMode;
			IgnoreLeadTrailSpaces = source.IgnoreLeadTrailSpaces;
			_windowPositions = source._windowPositions.Clone();
			PasteOptions = source.PasteOptions;
			FirstStart = source.FirstStart;
			CultureName = source.CultureName;
		}

		/// <summary>
		/// Each value name must match the one used in Save. Renaming a string on only one side
		/// makes reads fall back to the default set by the constructor.
		/// </summary>
		private void Load()
		{
			CreateBackup = ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CreateBackup", CreateBackup);
			BackupLimitDays = ObroVik.AddIns.Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "BackupLimitDays", BackupLimitDays);
			BackupDirectory = ObroVik.AddIns.Common.adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "BackupDirectory", BackupDirectory);
			AutoSelectDiff = ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AutoSelectDiff", AutoSelectDiff);
			DontShowLimitations = ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "DontShowLimitations", DontShowLimitations);
			ShowDiffInFormulas = ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "ShowDiffInFormulas", ShowDiffInFormulas);
			ShowDiffInFormatting = ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "ShowDiffInFormatting", ShowDiffInFormatting);
			IgnoreHidden = ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "IgnoreHidden", IgnoreHidden);
			// The stored name is IgnoreEmptyColumns, not the property name, and Save uses the same
			// string.
			IgnoreEmpty = ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "IgnoreEmptyColumns", IgnoreEmpty);
			// Enums are stored as their integer value and cast back on read.
			MarkMode = (MarkModes)ObroVik.AddIns.Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "MarkMode", (int)MarkMode);
			AddStatusColumn = ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AddStatusColumn", AddStatusColumn);
			AddStatusLabel = ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AddStatusLabel", AddStatusLabel);
			MarkRowsWithStatusColumnOnly = ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "MarkRowsWithStatusColumnOnly", MarkRowsWithStatusColumnOnly);
			// Only the ARGB integer is stored, so the Label is always reset to the same constant
			// the constructor uses.
			Color1 = new StatusColor 
			{
				Color = Color.FromArgb(ObroVik.AddIns.Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "Color1", Color1.Color.ToArgb())),
				Label = StatusColor.Unique
			};
			Color2 = new StatusColor
			{
				Color = Color.FromArgb(ObroVik.AddIns.Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "Color2", Color2.Color.ToArgb())),
				Label = StatusColor.Unique
			};
			Color3 = new StatusColor
			{
				Color = Color.FromArgb(ObroVik.AddIns.Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "Color3", Color3.Color.ToArgb())),
				Label = StatusColor.Different
			};
			DiffMode = (MakeDiffs.MatchModes)ObroVik.AddIns.Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "DiffMode", (int)DiffMode);
			IgnoreLeadTrailSpaces = ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "IgnoreLeadTrailSpaces", IgnoreLeadTrailSpaces);
			// An empty string is passed as the fallback, so with nothing stored the list keeps the
			// empty one made by the constructor.
			var json = ObroVik.AddIns.Common.adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "WindowPositions", string.Empty);
			if (!string.IsNullOrEmpty(json))
			{
				try
				{
					// The whole list of per-screen entries is replaced by the deserialized one.
					_windowPositions = JsonConvert.DeserializeObject< List< WindowPositionsByScreenBound > >(json);
				}
				catch
				{
					// Unparseable JSON drops all saved window positions and starts from an empty
					// list.
					_windowPositions = new List<WindowPositionsByScreenBound>();
				}
			}

			// Ensures Book1 is the left-hand window for the current screen. For example, Book1
			// Left 800 and Book2 Left 0 are swapped. Writing through the setters can add a new
			// entry when the screen size has none, but with no entry both getters return
			// Rectangle.Empty and no swap happens.
			if(Book2Position.Left < Book1Position.Left)
			{
				var tmp = Book2Position;
				Book2Position = Book1Position; Book1Position = tmp;
			}
			
			PasteOptions = (PasteOptions)ObroVik.AddIns.Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "PasteOptions", (int)PasteOptions);
			FirstStart = ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "FirstStart", FirstStart);
			CultureName = ObroVik.AddIns.Common.adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "CultureName", CultureName);
		}

		/// <summary>
		/// Writes every setting under the same value names Load reads, so the two methods must be
		/// edited together.
		/// </summary>
		public void Save()
		{
			ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CreateBackup", CreateBackup);
			ObroVik.AddIns.Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "BackupLimitDays", BackupLimitDays);
			ObroVik.AddIns.Common.adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "BackupDirectory", BackupDirectory);
			ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AutoSelectDiff", AutoSelectDiff);
			ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "DontShowLimitations", DontShowLimitations);
			ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "ShowDiffInFormulas", ShowDiffInFormulas);
			ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "ShowDiffInFormatting", ShowDiffInFormatting);
			ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "IgnoreHidden", IgnoreHidden);
			ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "IgnoreEmptyColumns", IgnoreEmpty);
			ObroVik.AddIns.Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "MarkMode", (int)MarkMode);
			ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AddStatusColumn", AddStatusColumn);
			ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AddStatusLabel", AddStatusLabel);
			ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "MarkRowsWithStatusColumnOnly", MarkRowsWithStatusColumnOnly);
			// Colours are saved as ToArgb integers; their labels are not stored.
			ObroVik.AddIns.Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "Color1", Color1.Color.ToArgb());
			ObroVik.AddIns.Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "Color2", Color2.Color.ToArgb());
			ObroVik.AddIns.Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "Color3", Color3.Color.ToArgb());
			ObroVik.AddIns.Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "DiffMode", (int)DiffMode);
			ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "IgnoreLeadTrailSpaces", IgnoreLeadTrailSpaces);

			// Applies the same left-right ordering as Load before the list is serialized.
			if (Book2Position.Left < Book1Position.Left)
			{
				var tmp = Book2Position;
				Book2Position = Book1Position; Book1Position = tmp;
			}
			
			// With an empty list nothing is written, so any WindowPositions value already in
			// storage stays as it was.
			if (_windowPositions.Count > 0)
				ObroVik.AddIns.Common.adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "WindowPositions", JsonConvert.SerializeObject(_windowPositions));

			ObroVik.AddIns.Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "PasteOptions", (int)PasteOptions);
			ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "FirstStart", FirstStart);
			ObroVik.AddIns.Common.adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "CultureName", CultureName);
		}
	}
}
