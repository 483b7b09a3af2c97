/*
 * Serves a fixed set of bitmaps and one icon stored as named resources in the assembly that
 * defines Images. One ResourceManager is created on first use and kept in a static field. Each
 * property asks that manager for one resource by its literal name, passes the culture held in
 * Culture, and casts the result to the expected drawing type. The only shared state is those two
 * static fields, and no setup call is needed first, because the first property read creates the
 * manager.
 */
namespace ObroVik.AddIns.xlFormulaEditor {
    /// <summary>
    /// Apart from its empty constructor, every member is static, so callers read the properties on
    /// the type itself and never need an instance.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Images {
        
        /// <summary>
        /// Holds the shared manager once the ResourceManager getter has run and is null until then.
        /// Resource properties reach it only through that getter, never through this field
        /// directly.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Stays null unless Culture is assigned. A null culture passed to GetObject makes the
        /// manager use the current thread's UI culture for the lookup.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// The constructor sets nothing, because the class has no instance fields.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Images() {
        }
        
        /// <summary>
        /// Builds the manager lazily. Every later read returns the same object, so all property
        /// lookups share its loaded resource sets.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // ReferenceEquals tests for null without any overloaded equality operator. Because
                // the field is filled right below, the manager is only constructed on a read that
                // finds it unset.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the resource name embedded in the assembly. If no
                    // resource set is found under it, GetObject throws
                    // MissingManifestResourceException rather than returning null. The assembly is
                    // taken from typeof(Images), so lookups target the assembly that defines this
                    // class, whichever assembly makes the call.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("_TalraRen.FormulaEditor.Images", typeof(Images).Assembly);
                    resourceMan = temp;
                }
                // After the first read this returns the cached instance. Changing Culture later
                // does not rebuild it, because the culture is passed separately on each lookup.
                return resourceMan;
            }
        }
        
        /// <summary>
        /// The backing field is static, so setting this changes which localized variant every later
        /// property read fetches, for all callers at once. Setting it back to null restores lookup
        /// by the current UI culture.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// The beta_sticker family has five variants, with the suffixes 100, 125, 150, 175 and 200.
        /// Each getter stands alone, so the caller picks a variant by property name and nothing in
        /// this class chooses among them.
        /// </summary>
        internal static global::System.Drawing.Bitmap beta_sticker_100 {
            get {
                // GetObject returns null when the name is absent from the chosen culture and all
                // of its fallbacks. The cast below passes that null through, so a missing entry
                // reaches the caller as a null Bitmap, not an exception.
                object obj = ResourceManager.GetObject("beta_sticker_100", resourceCulture);
                // If the resource stored under this name is not a Bitmap, this cast throws
                // InvalidCastException at the moment the property is read.
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap beta_sticker_125 {
            get {
                object obj = ResourceManager.GetObject("beta_sticker_125", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap beta_sticker_150 {
            get {
                object obj = ResourceManager.GetObject("beta_sticker_150", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap beta_sticker_175 {
            get {
                object obj = ResourceManager.GetObject("beta_sticker_175", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap beta_sticker_200 {
            get {
                object obj = ResourceManager.GetObject("beta_sticker_200", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// This fe_copy_to_clipboard family, like each fe_ family below it, has eight variants with
        /// the suffixes 16, 20, 24, 28, 32, 40, 48 and 56. The suffix is part of the resource key,
        /// so adding another variant takes both a new resource entry and a new property with the
        /// matching key string.
        /// </summary>
        internal static global::System.Drawing.Bitmap fe_copy_to_clipboard_16 {
            get {
                object obj = ResourceManager.GetObject("fe_copy_to_clipboard_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_copy_to_clipboard_20 {
            get {
                object obj = ResourceManager.GetObject("fe_copy_to_clipboard_20", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_copy_to_clipboard_24 {
            get {
                object obj = ResourceManager.GetObject("fe_copy_to_clipboard_24", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_copy_to_clipboard_28 {
            get {
                object obj = ResourceManager.GetObject("fe_copy_to_clipboard_28", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_copy_to_clipboard_32 {
            get {
                object obj = ResourceManager.GetObject("fe_copy_to_clipboard_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_copy_to_clipboard_40 {
            get {
                object obj = ResourceManager.GetObject("fe_copy_to_clipboard_40", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_copy_to_clipboard_48 {
            get {
                object obj = ResourceManager.GetObject("fe_copy_to_clipboard_48", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_copy_to_clipboard_56 {
            get {
                object obj = ResourceManager.GetObject("fe_copy_to_clipboard_56", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// By default, ResourceManager lookups are case-sensitive. If the key in the resource file
        /// is renamed or its casing changes while this string does not, this getter quietly returns
        /// null.
        /// </summary>
        internal static global::System.Drawing.Bitmap fe_format_16 {
            get {
                object obj = ResourceManager.GetObject("fe_format_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_format_20 {
            get {
                object obj = ResourceManager.GetObject("fe_format_20", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_format_24 {
            get {
                object obj = ResourceManager.GetObject("fe_format_24", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_format_28 {
            get {
                object obj = ResourceManager.GetObject("fe_format_28", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_format_32 {
            get {
                object obj = ResourceManager.GetObject("fe_format_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_format_40 {
            get {
                object obj = ResourceManager.GetObject("fe_format_40", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_format_48 {
            get {
                object obj = ResourceManager.GetObject("fe_format_48", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_format_56 {
            get {
                object obj = ResourceManager.GetObject("fe_format_56", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Each read runs a new lookup through the shared manager. This class has no per-property
        /// field, so it never caches the Bitmap returned here.
        /// </summary>
        internal static global::System.Drawing.Bitmap fe_get_formula_16 {
            get {
                object obj = ResourceManager.GetObject("fe_get_formula_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_get_formula_20 {
            get {
                object obj = ResourceManager.GetObject("fe_get_formula_20", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_get_formula_24 {
            get {
                object obj = ResourceManager.GetObject("fe_get_formula_24", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_get_formula_28 {
            get {
                object obj = ResourceManager.GetObject("fe_get_formula_28", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_get_formula_32 {
            get {
                object obj = ResourceManager.GetObject("fe_get_formula_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_get_formula_40 {
            get {
                object obj = ResourceManager.GetObject("fe_get_formula_40", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_get_formula_48 {
            get {
                object obj = ResourceManager.GetObject("fe_get_formula_48", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_get_formula_56 {
            get {
                object obj = ResourceManager.GetObject("fe_get_formula_56", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// resourceCulture is read at the moment of the call. If Culture changes between two reads
        /// of the same property, the two reads can return images from different localized resource
        /// sets.
        /// </summary>
        internal static global::System.Drawing.Bitmap fe_options_16 {
            get {
                object obj = ResourceManager.GetObject("fe_options_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_options_20 {
            get {
                object obj = ResourceManager.GetObject("fe_options_20", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_options_24 {
            get {
                object obj = ResourceManager.GetObject("fe_options_24", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_options_28 {
            get {
                object obj = ResourceManager.GetObject("fe_options_28", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_options_32 {
            get {
                object obj = ResourceManager.GetObject("fe_options_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_options_40 {
            get {
                object obj = ResourceManager.GetObject("fe_options_40", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_options_48 {
            get {
                object obj = ResourceManager.GetObject("fe_options_48", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_options_56 {
            get {
                object obj = ResourceManager.GetObject("fe_options_56", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Every size shares the same fallback chain. If a culture-specific resource set lacks this
        /// key, the manager looks in the parent cultures and finally in the neutral resources
        /// before giving up.
        /// </summary>
        internal static global::System.Drawing.Bitmap fe_target_16 {
            get {
                object obj = ResourceManager.GetObject("fe_target_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_target_20 {
            get {
                object obj = ResourceManager.GetObject("fe_target_20", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_target_24 {
            get {
                object obj = ResourceManager.GetObject("fe_target_24", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_target_28 {
            get {
                object obj = ResourceManager.GetObject("fe_target_28", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_target_32 {
            get {
                object obj = ResourceManager.GetObject("fe_target_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_target_40 {
            get {
                object obj = ResourceManager.GetObject("fe_target_40", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_target_48 {
            get {
                object obj = ResourceManager.GetObject("fe_target_48", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_target_56 {
            get {
                object obj = ResourceManager.GetObject("fe_target_56", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The returned Bitmap is handed straight to the caller. This class keeps no reference to
        /// it and never disposes it, so disposal is up to whoever reads the property.
        /// </summary>
        internal static global::System.Drawing.Bitmap fe_undo_16 {
            get {
                object obj = ResourceManager.GetObject("fe_undo_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_undo_20 {
            get {
                object obj = ResourceManager.GetObject("fe_undo_20", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_undo_24 {
            get {
                object obj = ResourceManager.GetObject("fe_undo_24", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_undo_28 {
            get {
                object obj = ResourceManager.GetObject("fe_undo_28", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_undo_32 {
            get {
                object obj = ResourceManager.GetObject("fe_undo_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_undo_40 {
            get {
                object obj = ResourceManager.GetObject("fe_undo_40", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_undo_48 {
            get {
                object obj = ResourceManager.GetObject("fe_undo_48", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fe_undo_56 {
            get {
                object obj = ResourceManager.GetObject("fe_undo_56", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// formula_editor is the only entry cast to Icon rather than Bitmap, so its stored resource
        /// must be icon data. It follows the same null and cast rules as the bitmap getters above.
        /// </summary>
        internal static global::System.Drawing.Icon formula_editor {
            get {
                object obj = ResourceManager.GetObject("formula_editor", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
    }
}
