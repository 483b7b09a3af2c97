namespace _TalraRen.Sum_By_Color {
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AddinImages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AddinImages() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, использованного этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("_TalraRen.Sum_By_Color.AddinImages", typeof(AddinImages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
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
        
        internal static System.Drawing.Icon count_sum_by_color_group {
            get {
                object obj = ResourceManager.GetObject("count_sum_by_color_group", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap pattern {
            get {
                object obj = ResourceManager.GetObject("pattern", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap pattern_2x {
            get {
                object obj = ResourceManager.GetObject("pattern_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Picker_20x20_100dpi_active {
            get {
                object obj = ResourceManager.GetObject("Picker_20x20_100dpi_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Picker_20x20_100dpi_hover {
            get {
                object obj = ResourceManager.GetObject("Picker_20x20_100dpi_hover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Picker_20x20_100dpi_normal {
            get {
                object obj = ResourceManager.GetObject("Picker_20x20_100dpi_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Picker_22x22_100dpi_active {
            get {
                object obj = ResourceManager.GetObject("Picker_22x22_100dpi_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Picker_22x22_100dpi_hover {
            get {
                object obj = ResourceManager.GetObject("Picker_22x22_100dpi_hover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Picker_22x22_100dpi_normal {
            get {
                object obj = ResourceManager.GetObject("Picker_22x22_100dpi_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Picker_22x22_125dpi_active {
            get {
                object obj = ResourceManager.GetObject("Picker_22x22_125dpi_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Picker_22x22_125dpi_hover {
            get {
                object obj = ResourceManager.GetObject("Picker_22x22_125dpi_hover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Picker_22x22_125dpi_normal {
            get {
                object obj = ResourceManager.GetObject("Picker_22x22_125dpi_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Picker_25x26_active {
            get {
                object obj = ResourceManager.GetObject("Picker_25x26_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Picker_25x26_hover {
            get {
                object obj = ResourceManager.GetObject("Picker_25x26_hover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Picker_25x26_normal {
            get {
                object obj = ResourceManager.GetObject("Picker_25x26_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Picker_26x26_150dpi_active {
            get {
                object obj = ResourceManager.GetObject("Picker_26x26_150dpi_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Picker_26x26_150dpi_hover {
            get {
                object obj = ResourceManager.GetObject("Picker_26x26_150dpi_hover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Picker_26x26_150dpi_normal {
            get {
                object obj = ResourceManager.GetObject("Picker_26x26_150dpi_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Picker_32x32_200dpi_active {
            get {
                object obj = ResourceManager.GetObject("Picker_32x32_200dpi_active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Picker_32x32_200dpi_hover {
            get {
                object obj = ResourceManager.GetObject("Picker_32x32_200dpi_hover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Picker_32x32_200dpi_normal {
            get {
                object obj = ResourceManager.GetObject("Picker_32x32_200dpi_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon sum_all_colors_all_16_64 {
            get {
                object obj = ResourceManager.GetObject("sum_all_colors_all_16_64", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon sum_one_color_all_16_64 {
            get {
                object obj = ResourceManager.GetObject("sum_one_color_all_16_64", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
    }
}
