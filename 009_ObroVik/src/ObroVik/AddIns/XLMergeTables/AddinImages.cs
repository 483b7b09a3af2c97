namespace ObroVik.AddIns.XLMergeTables
{
	using System.Reflection;
	using System.Resources;
	using System.Globalization;
	using System.ComponentModel;

	/// <summary>
	///   A strongly-typed resource class, for looking up localized strings, etc.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class AddinImages {
		
		/// <summary>
		/// Created on first access to ResourceManager and reused afterwards.
		/// </summary>
		private static global::System.Resources.ResourceManager resourceMan;
		
		/// <summary>
		/// Stays null unless set, in which case lookups use the current UI culture.
		/// </summary>
		private static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal AddinImages() {
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				// Not synchronized; concurrent first calls may each build a manager, but they are
				// equivalent and the last one is kept.
				if (object.ReferenceEquals(resourceMan, null)) {
					// The base name must match the embedded resource's manifest name, or every
					// image lookup returns null.
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("_TalraRen.Merge_Tables_Wizard.AddinImages", typeof(AddinImages).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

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
		///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
		/// </summary>
		internal static System.Drawing.Icon merge_group {
			get {
				// Returns null if the name is missing, and the cast then yields null rather than
				// throwing.
				object obj = ResourceManager.GetObject("merge_group", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
		/// </summary>
		internal static System.Drawing.Icon merge_tables_all_16_64 {
			// Shared by the ribbon button, the menu and the message boxes as their icon.
			get {
				object obj = ResourceManager.GetObject("merge_tables_all_16_64", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap mtw_1 {
			// Wizard step images come in three sizes each, a base image and x1_5 and x2 variants,
			// presumably picked by display scaling.
			get {
				object obj = ResourceManager.GetObject("mtw_1", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap mtw_1_x1_5 {
			get {
				object obj = ResourceManager.GetObject("mtw_1_x1_5", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap mtw_1_x2 {
			get {
				object obj = ResourceManager.GetObject("mtw_1_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap mtw_2 {
			get {
				object obj = ResourceManager.GetObject("mtw_2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap mtw_2_x1_5 {
			get {
				object obj = ResourceManager.GetObject("mtw_2_x1_5", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap mtw_2_x2 {
			get {
				object obj = ResourceManager.GetObject("mtw_2_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap mtw_3 {
			get {
				object obj = ResourceManager.GetObject("mtw_3", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap mtw_3_x1_5 {
			get {
				object obj = ResourceManager.GetObject("mtw_3_x1_5", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap mtw_3_x2 {
			get {
				object obj = ResourceManager.GetObject("mtw_3_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap mtw_4 {
			get {
				object obj = ResourceManager.GetObject("mtw_4", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap mtw_4_x1_5 {
			get {
				object obj = ResourceManager.GetObject("mtw_4_x1_5", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap mtw_4_x2 {
			get {
				object obj = ResourceManager.GetObject("mtw_4_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap mtw_5 {
			get {
				object obj = ResourceManager.GetObject("mtw_5", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap mtw_5_x1_5 {
			get {
				object obj = ResourceManager.GetObject("mtw_5_x1_5", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap mtw_5_x2 {
			get {
				object obj = ResourceManager.GetObject("mtw_5_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap mtw_6 {
			get {
				object obj = ResourceManager.GetObject("mtw_6", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap mtw_6_x1_5 {
			get {
				object obj = ResourceManager.GetObject("mtw_6_x1_5", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap mtw_6_x2 {
			get {
				object obj = ResourceManager.GetObject("mtw_6_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap mtw_7 {
			get {
				object obj = ResourceManager.GetObject("mtw_7", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap mtw_7_x1_5 {
			get {
				object obj = ResourceManager.GetObject("mtw_7_x1_5", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap mtw_7_x2 {
			get {
				object obj = ResourceManager.GetObject("mtw_7_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap mtw_8 {
			get {
				object obj = ResourceManager.GetObject("mtw_8", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap mtw_8_x1_5 {
			get {
				object obj = ResourceManager.GetObject("mtw_8_x1_5", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap mtw_8_x2 {
			get {
				object obj = ResourceManager.GetObject("mtw_8_x2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
	}
}
