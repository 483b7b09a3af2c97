/*
 * Holds the picture-to-cells settings as one shared instance that loads itself from the add-in's
 * settings store under AddinManager.OptionsKey. Each setter marks the object changed only when the
 * value really differs, and Save writes all seven values back only in that case, then clears the
 * flag. Save runs from the finalizer as well as from any explicit call.
 */
namespace ObroVik.AddIns.xlPictureToCells
{
    internal class Options
    {
        /// <summary>
        /// Dirty flag set by any setter that changes a value; checked and cleared by Save.
        /// </summary>
        private bool changed;
        private PasteType pasteBy;
        private FitType fitTo;

        /// <summary>
        /// Field defaults; Load passes specifyHeight, specifyWidth and createBackup as fallbacks,
        /// while InsertLink and PutPictureInCell fall back to false.
        /// </summary>
        private int specifyHeight = 50;		// 50px
        private int specifyWidth = 100;		// 100px
        private bool createBackup = true;	// default
        private bool insertLink = true;
        private bool putPictureInCell = true;

        internal PasteType PasteBy
        {
            get { return this.pasteBy; }
            set
            {
                if (this.pasteBy != value)
                {
                    this.pasteBy = value;
                    this.changed = true;
                }
            }
        }

        internal FitType FitTo
        {
            get { return this.fitTo; }
            set
            {
                if (this.fitTo != value)
                {
                    this.fitTo = value;
                    this.changed = true;
                }
            }
        }

        internal int SpecifyHeight
        {
            // Zero or negative values read as 1: a stored 0 or -5 yields 1, and Save then writes 1
            // because it reads through these getters.
            get { return (this.specifyHeight <= 0) ? 1 : this.specifyHeight; }
            set
            {
                if (this.specifyHeight != value)
                {
                    this.specifyHeight = value;
                    this.changed = true;
                }
            }
        }

        internal int SpecifyWidth
        {
            get { return (this.specifyWidth <= 0) ? 1 : this.specifyWidth; }
            set
            {
                if (this.specifyWidth != value)
                {
                    this.specifyWidth = value;
                    this.changed = true;
                }
            }
        }

        internal bool CreateBackup
        {
            get { return this.createBackup; }
            set
            {
                if (this.createBackup != value)
                {
                    this.createBackup = value;
                    this.changed = true;
                }
            }
        }

        internal bool InsertLink
        {
            get { return this.insertLink; }
            set
            {
                if (this.insertLink != value)
                {
                    this.insertLink = value;
                    this.changed = true;
                }
            }
        }

        internal bool PutPictureInCell
        {
            get { return this.putPictureInCell; }
            set
            {
                if (this.putPictureInCell != value)
                {
                    this.putPictureInCell = value;
                    this.changed = true;
                }
            }
        }

        internal static Options Instance { get { return instance; } }

        /// <summary>
        /// Created by the static field initializer, so the instance already exists and is loaded
        /// when Instance is first read.
        /// </summary>
        private static Options instance = new Options();

        /// <summary>
        /// Load goes through the setters, which set changed for every value that differs from the
        /// field default; clearing it keeps an unedited load from being written back.
        /// </summary>
        private Options()
        {
            this.Load();
            this.changed = false;
        }

        ~Options()
        {
            this.Save();
        }

        /// <summary>
        /// Enums are stored as integers and cast back on read. Called again later, Load marks
        /// changed for any value that differs from the current one.
        /// </summary>
        public void Load()
        {
            this.PasteBy = (PasteType)Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "PasteBy", 0);
            this.FitTo = (FitType)Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "FitTo", 0);
            this.SpecifyHeight = Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "SpecifyHeight", this.specifyHeight);
            this.SpecifyWidth = Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "SpecifyWidth", this.specifyWidth);
            this.CreateBackup = Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CreateBackup", this.createBackup);
            this.InsertLink = Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "InsertLink", false);
            this.PutPictureInCell = Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "PutPictureInCell", false);
        }

        /// <summary>
        /// Writes nothing unless a setter changed a value since construction or the last save.
        /// </summary>
        public void Save()
        {
            if (this.changed)
            {
                Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "PasteBy", (int)this.PasteBy);
                Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "FitTo", (int)this.FitTo);
                Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "SpecifyHeight", this.SpecifyHeight);
                Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "SpecifyWidth", this.SpecifyWidth);
                Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CreateBackup", this.CreateBackup);
                Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "InsertLink", this.InsertLink);
                Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "PutPictureInCell", this.PutPictureInCell);
                this.changed = false;
            }
        }
    }
}
