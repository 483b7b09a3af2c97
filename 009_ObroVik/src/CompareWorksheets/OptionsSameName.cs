/*
 * Holds the user options for comparing same-name worksheets, reading them from and writing them to
 * the add-in's registry settings under AddinManager.OptionsKey. The public constructor first
 * applies hard-coded defaults through the private constructor and then calls Load, so each
 * registry read falls back to its default when the value is absent. Window rectangles for the two
 * books are kept in a list keyed by the primary screen's width and height, and that list is stored
 * in the registry as one JSON string. Clone and Assign copy options between instances without
 * touching the registry, and Save writes the options back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using Ixnenex.US.ThreadUtils;
using Newtonsoft.Json;

namespace CompareWorksheets
{
    internal class OptionsSameName
    {
        /// <summary>
        /// Pairs a screen resolution (Width and Height, matched against the primary screen bounds)
        /// with the rectangles of both book windows. Instances of this type are what Save
        /// serializes to JSON and Load reads back. Clone copies each member, and because Rectangle
        /// is a struct the rectangles are copied by value.
        /// </summary>
        [Serializable]
        internal class WindowPositionsByScreenBound : ICloneable
        {
            public int Width { get; set; }

            public int Height { get; set; }

            public Rectangle Book1Position { get; set; }

            public Rectangle Book2Position { get; set; }

            #region ICloneable Members

            public object Clone()
            {
                return new WindowPositionsByScreenBound
                {
                    Width = Width,
                    Height = Height,
                    Book1Position = Book1Position,
                    Book2Position = Book2Position
                };
            }

            #endregion ICloneable Members
        }

        #region Fields

        /// <summary>
        /// Holds one entry per primary-screen resolution seen so far, and the Book1Position and
        /// Book2Position properties look up and append entries here. The private constructor sets
        /// it to an empty list, and Load replaces it when JSON is stored.
        /// </summary>
        private List<WindowPositionsByScreenBound> _windowPositions;

        #endregion Fields

        #region Properties

        internal bool DontShowLimitations { get; set; }

        internal bool DontShowManyDifferentCells { get; set; }

        internal bool ShowDiffInFormulas { get; set; }

        internal bool ShowDiffInFormatting { get; set; }

        internal bool IgnoreHidden { get; set; }

        internal bool IgnoreEmpty { get; set; }

        internal MarkModes MarkMode { get; set; }

        internal StatusColor Color1 { get; set; }

        internal StatusColor Color2 { get; set; }

        internal StatusColor Color3 { get; set; }

        internal MakeDiffs.MatchModes DiffMode { get; set; }

        internal bool IgnoreLeadTrailSpaces { get; set; }

        /// <summary>
        /// Returns the Book1 rectangle saved for the current primary-screen resolution, or
        /// Rectangle.Empty when no entry matches. After a change of resolution this gives an empty
        /// rectangle instead of a position saved for another screen size.
        /// </summary>
        internal Rectangle Book1Position
        {
            get
            {
                Rectangle psRect = Screen.PrimaryScreen.Bounds;
                var b = _windowPositions.Find(x => x.Width == psRect.Width && x.Height == psRect.Height);
                if (b != null)
                {
                    return b.Book1Position;
                }

                return Rectangle.Empty;
            }
            // Updates the matching entry, or appends a new one that holds only this rectangle, so
            // its Book2Position stays at the default Rectangle.Empty. For example, at 1920 by 1080
            // with no entry, setting Book1Position adds {1920, 1080, value, Empty}.
            set
            {
                Rectangle psRect = Screen.PrimaryScreen.Bounds;
                var b = _windowPositions.Find(x => x.Width == psRect.Width && x.Height == psRect.Height);
                if (b != null)
                {
                    b.Book1Position = value;
                }
                else
                {
                    _windowPositions.Add(new WindowPositionsByScreenBound
                    {
                        Width = psRect.Width,
                        Height = psRect.Height,
                        Book1Position = value
                    });
                }
            }
        }

        /// <summary>
        /// Uses the same lookup and append rules as Book1Position, applied to the second book's
        /// rectangle.
        /// </summary>
        internal Rectangle Book2Position
        {
            get
            {
                Rectangle psRect = Screen.PrimaryScreen.Bounds;
                var b = _windowPositions.Find(x => x.Width == psRect.Width && x.Height == psRect.Height);
                if (b != null)
                {
                    return b.Book2Position;
                }

                return Rectangle.Empty;
            }
            set
            {
                Rectangle psRect = Screen.PrimaryScreen.Bounds;
                var b = _windowPositions.Find(x => x.Width == psRect.Width && x.Height == psRect.Height);
                if (b != null)
                {
                    b.Book2Position = value;
                }
                else
                {
                    _windowPositions.Add(new WindowPositionsByScreenBound
                    {
                        Width = psRect.Width,
                        Height = psRect.Height,
                        Book2Position = value
                    });
                }
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Sets the defaults without touching the registry, and the bool parameter only separates
        /// this overload from the public parameterless one. Clone uses this constructor so that a
        /// copy does not reload stored values.
        /// </summary>
        private OptionsSameName(bool dummy)
        {
            this.DontShowLimitations = false;
            this.DontShowManyDifferentCells = false;
            this.ShowDiffInFormulas = false;
            this.ShowDiffInFormatting = false;
            this.IgnoreHidden = true;
            this.IgnoreEmpty = false;
            this.MarkMode = MarkModes.BackgroundColor;
            // Color1 and Color2 are labelled Unique and Color3 is labelled Different. Load keeps
            // these labels and replaces only the colors.
            this.Color1 = new StatusColor
            {
                Color = Consts.ColorExists1,
                Label = StatusColor.Unique
            };
            this.Color2 = new StatusColor
            {
                Color = Consts.ColorExists2,
                Label = StatusColor.Unique
            };
            this.Color3 = new StatusColor
            {
                Color = Consts.ColorExistsBoth,
                Label = StatusColor.Different
            };
            this.DiffMode = MakeDiffs.MatchModes.BestMatch;
            this.IgnoreLeadTrailSpaces = false;
            _windowPositions = new List<WindowPositionsByScreenBound>();
        }

        /// <summary>
        /// The defaults must be in place before Load runs, because every registry read passes the
        /// current property value as its fallback.
        /// </summary>
        internal OptionsSameName() : this(false)
        {
            Load();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Builds a copy through the private constructor, so no registry values are read, and then
        /// overwrites every option and the window-position list.
        /// </summary>
        internal OptionsSameName Clone()
        {
            return new OptionsSameName(false)
            {
                DontShowLimitations = DontShowLimitations,
                DontShowManyDifferentCells = DontShowManyDifferentCells,
                ShowDiffInFormulas = ShowDiffInFormulas,
                ShowDiffInFormatting = ShowDiffInFormatting,
                IgnoreHidden = IgnoreHidden,
                IgnoreEmpty = IgnoreEmpty,
                MarkMode = MarkMode,
                Color1 = Color1,
                Color2 = Color2,
                Color3 = Color3,
                DiffMode = DiffMode,
                IgnoreLeadTrailSpaces = IgnoreLeadTrailSpaces,
                _windowPositions = _windowPositions.Clone()
            };
        }

        /// <summary>
        /// Copies every option from source onto this instance in place, including a cloned
        /// window-position list, without reading or writing the registry.
        /// </summary>
        internal void Assign(OptionsSameName source)
        {
            DontShowLimitations = source.DontShowLimitations;
            DontShowManyDifferentCells = source.DontShowManyDifferentCells;
            ShowDiffInFormulas = source.ShowDiffInFormulas;
            ShowDiffInFormatting = source.ShowDiffInFormatting;
            IgnoreHidden = source.IgnoreHidden;
            IgnoreEmpty = source.IgnoreEmpty;
            MarkMode = source.MarkMode;
            Color1 = source.Color1;
            Color2 = source.Color2;
            Color3 = source.Color3;
            DiffMode = source.DiffMode;
            IgnoreLeadTrailSpaces = source.IgnoreLeadTrailSpaces;
            _windowPositions = source._windowPositions.Clone();
        }

        /// <summary>
        /// Reads each option by its registry name, using the value already set by the private
        /// constructor as the fallback. Window positions are read before the swap at the end,
        /// because the swap goes through the Book1Position and Book2Position properties.
        /// </summary>
        private void Load()
        {
            DontShowLimitations = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "DontShowLimitationsSameName", this.DontShowLimitations);
            DontShowManyDifferentCells = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "DontShowManyDifferentCellsSameName", this.DontShowManyDifferentCells);
            ShowDiffInFormulas = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "ShowDiffInFormulasSameName", this.ShowDiffInFormulas);
            ShowDiffInFormatting = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "ShowDiffInFormattingSameName", this.ShowDiffInFormatting);
            IgnoreHidden = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "IgnoreHiddenSameName", this.IgnoreHidden);
            IgnoreEmpty = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "IgnoreEmptyColumnsSameName", this.IgnoreEmpty);
            // The mode is stored as its integer value and cast back to the enum here.
            MarkMode = (MarkModes)(adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "MarkModeSameName", (int)MarkMode));
            // Colors are stored as 32-bit ARGB integers. Color.FromArgb turns the stored integer
            // back into a color, and the current default's ToArgb value is the fallback.
            Color1 = new StatusColor
            {
                Color = Color.FromArgb(adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "Color1SameName", Color1.Color.ToArgb())),
                Label = StatusColor.Unique
            };
            Color2 = new StatusColor
            {
                Color = Color.FromArgb(adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "Color2SameName", Color2.Color.ToArgb())),
                Label = StatusColor.Unique
            };
            Color3 = new StatusColor
            {
                Color = Color.FromArgb(adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "Color3SameName", Color3.Color.ToArgb())),
                Label = StatusColor.Different
            };
            IgnoreLeadTrailSpaces = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "IgnoreLeadTrailSpacesSameName", this.IgnoreLeadTrailSpaces);
            // An empty or missing string leaves the list created by the private constructor in
            // place.
            var rawWindowPositions = adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "WindowPositionsSameName", string.Empty);
            if (!String.IsNullOrEmpty(rawWindowPositions))
            {
                try
                {
                    _windowPositions = JsonConvert.DeserializeObject<List<WindowPositionsByScreenBound>>(rawWindowPositions);
                }
                catch
                {
                    // JSON that cannot be deserialized results in an empty list, so every position
                    // falls back to Rectangle.Empty.
                    _windowPositions = new List<WindowPositionsByScreenBound>();
                }
            }
            // Keeps Book1 as the leftmost window for the current resolution. With Book1 at Left
            // 960 and Book2 at Left 0, the rectangles are exchanged. With no matching entry both
            // getters return Empty, Left 0 equals 0, and nothing is swapped. With only Book1
            // stored at Left 500, Book2's Empty Left of 0 is smaller, so Book1 becomes Empty and
            // Book2 takes the stored rectangle.
            if (this.Book2Position.Left < this.Book1Position.Left)
            {
                // need to be swapped
                var b = this.Book2Position;
                this.Book2Position = this.Book1Position;
                this.Book1Position = b;
            }
        }

        /// <summary>
        /// Writes every option back under the same registry names that Load reads.
        /// </summary>
        public void Save()
        {
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "DontShowLimitationsSameName", this.DontShowLimitations);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "DontShowManyDifferentCellsSameName", this.DontShowManyDifferentCells);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "ShowDiffInFormulasSameName", this.ShowDiffInFormulas);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "ShowDiffInFormattingSameName", this.ShowDiffInFormatting);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "IgnoreHiddenSameName", this.IgnoreHidden);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "IgnoreEmptyColumnsSameName", this.IgnoreEmpty);
            adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "MarkModeSameName", (int)MarkMode);
            adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "Color1SameName", Color1.Color.ToArgb());
            adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "Color2SameName", Color2.Color.ToArgb());
            adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "Color3SameName", Color3.Color.ToArgb());
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "IgnoreLeadTrailSpacesSameName", this.IgnoreLeadTrailSpaces);
            // Applies the same left-to-right ordering as Load before the positions are serialized.
            if (this.Book2Position.Left < this.Book1Position.Left)
            {
                // need to be swapped
                var b = this.Book2Position;
                this.Book2Position = this.Book1Position;
                this.Book1Position = b;
            }
            // With an empty list nothing is written, so any JSON already stored under
            // WindowPositionsSameName stays as it was.
            if (_windowPositions.Count > 0)
            {
                adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "WindowPositionsSameName", JsonConvert.SerializeObject(_windowPositions));
            }
        }

        #endregion Methods
    }
}
