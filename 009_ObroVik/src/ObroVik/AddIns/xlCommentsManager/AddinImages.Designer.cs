namespace ObroVik.AddIns.xlCommentsManager {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AddinImages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AddinImages() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("_TalraRen.ToolBox.Comments_Manager.AddinImages", typeof(AddinImages).Assembly);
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
        
        internal static System.Drawing.Bitmap cm_add_16 {
            get {
                object obj = ResourceManager.GetObject("cm_add_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_add_20 {
            get {
                object obj = ResourceManager.GetObject("cm_add_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_add_24 {
            get {
                object obj = ResourceManager.GetObject("cm_add_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_add_28 {
            get {
                object obj = ResourceManager.GetObject("cm_add_28", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_add_32 {
            get {
                object obj = ResourceManager.GetObject("cm_add_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_add_40 {
            get {
                object obj = ResourceManager.GetObject("cm_add_40", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_add_48 {
            get {
                object obj = ResourceManager.GetObject("cm_add_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_add_56 {
            get {
                object obj = ResourceManager.GetObject("cm_add_56", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_delete_comment_16 {
            get {
                object obj = ResourceManager.GetObject("cm_delete_comment_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_delete_comment_20 {
            get {
                object obj = ResourceManager.GetObject("cm_delete_comment_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_delete_comment_24 {
            get {
                object obj = ResourceManager.GetObject("cm_delete_comment_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_delete_comment_28 {
            get {
                object obj = ResourceManager.GetObject("cm_delete_comment_28", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_delete_comment_32 {
            get {
                object obj = ResourceManager.GetObject("cm_delete_comment_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_delete_comment_40 {
            get {
                object obj = ResourceManager.GetObject("cm_delete_comment_40", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_delete_comment_48 {
            get {
                object obj = ResourceManager.GetObject("cm_delete_comment_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_delete_comment_56 {
            get {
                object obj = ResourceManager.GetObject("cm_delete_comment_56", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_imgs_16 {
            get {
                object obj = ResourceManager.GetObject("cm_imgs_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_imgs_20 {
            get {
                object obj = ResourceManager.GetObject("cm_imgs_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_imgs_24 {
            get {
                object obj = ResourceManager.GetObject("cm_imgs_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_imgs_28 {
            get {
                object obj = ResourceManager.GetObject("cm_imgs_28", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_imgs_32 {
            get {
                object obj = ResourceManager.GetObject("cm_imgs_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_imgs_40 {
            get {
                object obj = ResourceManager.GetObject("cm_imgs_40", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_imgs_48 {
            get {
                object obj = ResourceManager.GetObject("cm_imgs_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_imgs_56 {
            get {
                object obj = ResourceManager.GetObject("cm_imgs_56", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_insert_comment_16 {
            get {
                object obj = ResourceManager.GetObject("cm_insert_comment_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_insert_comment_20 {
            get {
                object obj = ResourceManager.GetObject("cm_insert_comment_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_insert_comment_24 {
            get {
                object obj = ResourceManager.GetObject("cm_insert_comment_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_insert_comment_28 {
            get {
                object obj = ResourceManager.GetObject("cm_insert_comment_28", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_insert_comment_32 {
            get {
                object obj = ResourceManager.GetObject("cm_insert_comment_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_insert_comment_40 {
            get {
                object obj = ResourceManager.GetObject("cm_insert_comment_40", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_insert_comment_48 {
            get {
                object obj = ResourceManager.GetObject("cm_insert_comment_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_insert_comment_56 {
            get {
                object obj = ResourceManager.GetObject("cm_insert_comment_56", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_insert_info_16 {
            get {
                object obj = ResourceManager.GetObject("cm_insert_info_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_insert_info_20 {
            get {
                object obj = ResourceManager.GetObject("cm_insert_info_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_insert_info_24 {
            get {
                object obj = ResourceManager.GetObject("cm_insert_info_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_insert_info_28 {
            get {
                object obj = ResourceManager.GetObject("cm_insert_info_28", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_insert_info_32 {
            get {
                object obj = ResourceManager.GetObject("cm_insert_info_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_insert_info_40 {
            get {
                object obj = ResourceManager.GetObject("cm_insert_info_40", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_insert_info_48 {
            get {
                object obj = ResourceManager.GetObject("cm_insert_info_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_insert_info_56 {
            get {
                object obj = ResourceManager.GetObject("cm_insert_info_56", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_refresh_16 {
            get {
                object obj = ResourceManager.GetObject("cm_refresh_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_refresh_20 {
            get {
                object obj = ResourceManager.GetObject("cm_refresh_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_refresh_24 {
            get {
                object obj = ResourceManager.GetObject("cm_refresh_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_refresh_28 {
            get {
                object obj = ResourceManager.GetObject("cm_refresh_28", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_refresh_32 {
            get {
                object obj = ResourceManager.GetObject("cm_refresh_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_refresh_40 {
            get {
                object obj = ResourceManager.GetObject("cm_refresh_40", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_refresh_48 {
            get {
                object obj = ResourceManager.GetObject("cm_refresh_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_refresh_56 {
            get {
                object obj = ResourceManager.GetObject("cm_refresh_56", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_replace_16 {
            get {
                object obj = ResourceManager.GetObject("cm_replace_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_replace_20 {
            get {
                object obj = ResourceManager.GetObject("cm_replace_20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_replace_24 {
            get {
                object obj = ResourceManager.GetObject("cm_replace_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_replace_28 {
            get {
                object obj = ResourceManager.GetObject("cm_replace_28", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_replace_32 {
            get {
                object obj = ResourceManager.GetObject("cm_replace_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_replace_40 {
            get {
                object obj = ResourceManager.GetObject("cm_replace_40", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_replace_48 {
            get {
                object obj = ResourceManager.GetObject("cm_replace_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cm_replace_56 {
            get {
                object obj = ResourceManager.GetObject("cm_replace_56", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon comment_group {
            get {
                object obj = ResourceManager.GetObject("comment_group", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon comments_manager_all_16_64 {
            get {
                object obj = ResourceManager.GetObject("comments_manager_all_16_64", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
    }
}
