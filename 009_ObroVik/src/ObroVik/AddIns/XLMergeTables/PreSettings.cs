/*
 * Holds the merge-tables settings for one run: lookup workbook and sheet names, match and update
 * column pairs, and names of columns to add. The settings file path is built on first use from the
 * add-in location plus Consts.SettingsFileName and then cached. Load does nothing unless that file
 * exists, and otherwise reads it through to the end. Save opens the file with append off, which
 * replaces any existing content.
 */
namespace ObroVik.AddIns.XLMergeTables
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;

    internal class PreSettings
    {
        //well-prepared container for all batch-constant data

        private string fileName = null;

        internal PreSettings()
        {
            // The three lists start empty and can be replaced only inside the class; callers fill
            // them through the returned references.
            MatchColumns = new List<MasterLookup>(); //list of match columns
            UpdateColumns = new List<MasterLookup>(); //list of update columns
            AddColumns = new List<String>(); //list of add columns
        }

        internal String FileName
        {
            get
            {
                // A null or empty cache triggers the path build, so later reads reuse the same
                // string.
                if (String.IsNullOrEmpty(this.fileName))
                    this.fileName = AdxControls.Utils.GetAddinLocation() + Consts.SettingsFileName;

                return this.fileName;
            }
        }

        internal String LookupBook
        {
            get;
            set;
        }

        internal String LookupSheet
        {
            get;
            set;
        }

        internal List<MasterLookup> MatchColumns
        {
            get;
            private set;
        }

        internal List<MasterLookup> UpdateColumns
        {
            get;
            private set;
        }

        internal List<String> AddColumns
        {
            get;
            private set;
        }

        internal void Load()
        {
            if (File.Exists(this.FileName))
            {
                using (StreamReader streamReader = new StreamReader(this.FileName))
                {
                    //not implemented
                    while (streamReader.ReadLine() != null);

                    streamReader.Close();
                }
            }
        }

        internal void Save()
        {
            using (StreamWriter streamWriter = new StreamWriter(this.FileName, false))
            {
                streamWriter.Flush();
                streamWriter.Close();
            }
        }

        /// <summary>
        /// MasterLookup custom pair class for matching Master and Lookup columns
        /// </summary>
        internal class MasterLookup
        {
            // Properties.

            /// <summary>
            /// Master column
            /// </summary>
            internal String Master { get; set; }

            /// <summary>
            /// Lookup column
            /// </summary>
            internal String Lookup { get; set; }
        }
    }
}
