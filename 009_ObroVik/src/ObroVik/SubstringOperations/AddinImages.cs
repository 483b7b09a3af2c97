namespace ObroVik.SubstringOperations
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0"), DebuggerNonUserCode]
    internal class AddinImages
    {
        private static System.Resources.ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal AddinImages()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager manager = new System.Resources.ResourceManager("_TalraRen.Substring_Operations.AddinImages", typeof(AddinImages).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Icon add_substrings_all_16_64
        {
            get
            {
                return (System.Drawing.Icon) ResourceManager.GetObject("add_substrings_all_16_64", resourceCulture);
            }
        }

        internal static System.Drawing.Icon extract_substrings_all_16_64
        {
            get
            {
                return (System.Drawing.Icon) ResourceManager.GetObject("extract_substrings_all_16_64", resourceCulture);
            }
        }

        internal static System.Drawing.Icon remove_rows_by_substrings_all_16_64
        {
            get
            {
                return (System.Drawing.Icon) ResourceManager.GetObject("remove_rows_by_substrings_all_16_64", resourceCulture);
            }
        }

        internal static System.Drawing.Icon remove_substrings_all_16_64
        {
            get
            {
                return (System.Drawing.Icon) ResourceManager.GetObject("remove_substrings_all_16_64", resourceCulture);
            }
        }

        internal static System.Drawing.Icon replace_substrings_all_16_64
        {
            get
            {
                return (System.Drawing.Icon) ResourceManager.GetObject("replace_substrings_all_16_64", resourceCulture);
            }
        }

        internal static System.Drawing.Icon substring_tools_all_16_64
        {
            get
            {
                return (System.Drawing.Icon) ResourceManager.GetObject("substring_tools_all_16_64", resourceCulture);
            }
        }
    }
}
