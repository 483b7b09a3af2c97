/*
 * Holds the values the duplicate-finding wizard shares, such as its step count, progress scale and
 * limit on selected areas. It also builds the thread-info descriptor from the add-in's string
 * resources, the shared library's string resources, the executing assembly and an image.
 */
using System;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XLFindDuplicates.Localization;
using ObroVik.AddIns.XLFindDuplicates.Properties;
using _TalraRen.Properties;

namespace ObroVik.AddIns.XLFindDuplicates
{
    class Consts
    {
        public const int WizardStepsCount = 4;
        public const Int32 ProgressMaxValue = 100000;
        public const int MaxSelectedAreas = 5000;
        public const string EmptyChar = "♦";
        public const Int32 CellDefaultColor = 16777215;
        /// <summary>
        /// Matches any run of two or more whitespace characters, so in "a   b" the three spaces
        /// form one match.
        /// </summary>
        public const string FindExtraSpacesRegEx = @"\s{2,}";

        /// <summary>
        /// Returns a new, separately initialized instance on each call, with the buy-now code left
        /// Undefined.
        /// </summary>
        public static AdxThreadInfoProperties GetThreadInfoProperties()
        {
            AdxThreadInfoProperties threadInfoProperties = new AdxThreadInfoProperties();
            #region Init
            Type threadType = typeof(AdxProColThread.ProColPersonalThread25Class);
            threadInfoProperties.Init(threadType,
                                      Localization.strings.ResourceManager,
                                      _TalraRen.Localization.strings.ResourceManager,
                                      System.Reflection.Assembly.GetExecutingAssembly(),
                                      _TalraRen.AddinImages.xl_suite,
                                      IxnenexAddinBuyNowUrlCode.Undefined
                                      );
            #endregion
            return threadInfoProperties;
        }
    }
}
