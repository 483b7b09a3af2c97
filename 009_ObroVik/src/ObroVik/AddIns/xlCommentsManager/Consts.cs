/*
 * Holds the add-in's fixed registry and collection key strings and the picture-open dialog texts.
 * It also builds the thread-info settings object from the add-in's type, resources and assembly.
 */
using System;
using System.Reflection;
using _TalraRen;
using ObroVik.AddIns.Common;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.xlCommentsManager
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class Consts
    {

        public const string CollectionKey = "Ultimate Suite for Microsoft Excel";
        public const string ADXRegistryKey = @"Software\Ixnenex\Ultimate Suite for Microsoft Excel\Comments Manager for Excel";

        public const string OpenImageCaption = "Select Picture";
        /// <summary>
        /// Follows the Windows Forms file-dialog filter format: a label, a pipe, then
        /// semicolon-separated patterns.
        /// </summary>
        public const string OpenImageFilter = "Picture Files|*.BMP;*.JPG;*.GIF;*.PNG";

        public static AdxThreadInfoProperties GetThreadInfoProperties()
        {            
            // A new object is built and initialized on each call.
            AdxThreadInfoProperties aci = new AdxThreadInfoProperties();
            Type t = typeof(AdxProColThread.ProColPersonalThread25Class);
            aci.Init(t, Localization.strings.ResourceManager, _TalraRen.Localization.strings.ResourceManager,
                Assembly.GetExecutingAssembly(), _TalraRen.AddinImages.xl_suite, IxnenexAddinBuyNowUrlCode.aucCommentsManager);
            return aci;
        }

    }
}
