/*
 * Gives typed, static access to bitmaps embedded in the TooltipRes resource set of this assembly.
 * One ResourceManager is created on first use and kept in a static field. Every image property
 * asks it for a fixed key under the optional Culture override and casts the result to Bitmap.
 */
using System.Reflection;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;
using System.Diagnostics;

namespace _TalraRen.ToolBox.Split_Table {
    /// <summary>
    ///  Resource images
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class TooltipRes {
        /// <summary>
        /// Stays null until the first resource is read, and is then kept for the rest of the
        /// process.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Null unless Culture is set. A null culture makes ResourceManager resolve lookups with
        /// the current thread's UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal TooltipRes() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // This lazy creation takes no lock. Two threads can each build a manager with the
                // same base name and assembly, and the one written last is kept.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name has to match the embedded .resources name. If it does not,
                    // lookups fail with MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("_TalraRen.ToolBox.Split_Table.TooltipRes", typeof(TooltipRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            // Setting this changes every image property below, because all of them pass
            // resourceCulture to GetObject.
            set {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap split_table {
            get {
                // GetObject returns null for a missing key, and the cast passes that through as a
                // null Bitmap. A key that holds something other than a bitmap throws on the cast.
                object obj = ResourceManager.GetObject("split_table", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Tooltip_Info_11x11 {
            get {
                object obj = ResourceManager.GetObject("Tooltip_Info_11x11", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Tooltip_Info_11x11_blue_theme {
            get {
                object obj = ResourceManager.GetObject("Tooltip_Info_11x11_blue_theme", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Tooltip_Info_16x16 {
            get {
                object obj = ResourceManager.GetObject("Tooltip_Info_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Tooltip_Info_16x20 {
            get {
                object obj = ResourceManager.GetObject("Tooltip_Info_16x20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Tooltip_Info_16x23 {
            get {
                object obj = ResourceManager.GetObject("Tooltip_Info_16x23", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Split_Table_x1_5 {
            // This is the same lookup written inline. The key string must match the resource name
            // exactly, including case.
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Split_Table_x1_5", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap Split_Table_x2 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Split_Table_x2", resourceCulture))); }
        }
    }
}
