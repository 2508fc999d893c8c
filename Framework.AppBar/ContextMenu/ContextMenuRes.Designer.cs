namespace Framework.AppBar.ContextMenu {
    /// <summary>
    ///   一個強類型的資源類別，用於查詢當地語系化的字串等等。
    /// </summary>
    // 這個類別是自動產生的，這是透過 StronglyTypedResourceBuilder
    // 類別透過 ResGen 或 Visual Studio 這類工具所產生的。
    // 若要加入或移除成員，請編輯您的 .ResX 檔，然後重新執行 ResGen
    // 並搭配 /str 選項，或重建您的 VS 專案。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ContextMenuRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;   
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ContextMenuRes() {
        }

        /// <summary>
        ///   傳回這個類別使用的快取的 ResourceManager 執行個體。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Framework.AppBar.ContextMenu.ContextMenuRes", typeof(ContextMenuRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   覆寫目前執行緒的 CurrentUICulture 屬性，對象為
        ///   使用這個強類型資源類別的所有資源查閱。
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
        ///   查詢類似 zh-TW/Commercial_DropDownBg_LB.png 的 System.Drawing.Bitmap 類型
        ///   的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap Commercial_DropDownBg_LB {
            get {
                object obj = ResourceManager.GetObject("Commercial_DropDownBg_LB", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查詢類似 Commercial_DropDownBg_Line.png 的 System.Drawing.Bitmap 類型
        ///   的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap Commercial_DropDownBg_Line {
            get {
                object obj = ResourceManager.GetObject("Commercial_DropDownBg_Line", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查詢類似 zh-TW/Commercial_DropDownBg_LM.png 的 System.Drawing.Bitmap 類型
        ///   的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap Commercial_DropDownBg_LM {
            get {
                object obj = ResourceManager.GetObject("Commercial_DropDownBg_LM", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查詢類似 zh-TW/Commercial_DropDownBg_LT.png 的 System.Drawing.Bitmap 類型
        ///   的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap Commercial_DropDownBg_LT {
            get {
                object obj = ResourceManager.GetObject("Commercial_DropDownBg_LT", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查詢類似 zh-TW/Commercial_DropDownBg_MB.png 的 System.Drawing.Bitmap 類型
        ///   的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap Commercial_DropDownBg_MB {
            get {
                object obj = ResourceManager.GetObject("Commercial_DropDownBg_MB", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查詢類似 zh-TW/Commercial_DropDownBg_MT.png 的 System.Drawing.Bitmap 類型
        ///   的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap Commercial_DropDownBg_MT {
            get {
                object obj = ResourceManager.GetObject("Commercial_DropDownBg_MT", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查詢類似 zh-TW/Commercial_DropDownBg_RB.png 的 System.Drawing.Bitmap 類型
        ///   的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap Commercial_DropDownBg_RB {
            get {
                object obj = ResourceManager.GetObject("Commercial_DropDownBg_RB", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查詢類似 zh-TW/Commercial_DropDownBg_RM.png 的 System.Drawing.Bitmap 類型
        ///   的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap Commercial_DropDownBg_RM {
            get {
                object obj = ResourceManager.GetObject("Commercial_DropDownBg_RM", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查詢類似 zh-TW/Commercial_DropDownBg_RT.png 的 System.Drawing.Bitmap 類型
        ///   的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap Commercial_DropDownBg_RT {
            get {
                object obj = ResourceManager.GetObject("Commercial_DropDownBg_RT", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查詢類似 zh-TW/Consumer_DropDownBg_LB.png 的 System.Drawing.Bitmap 類型
        ///   的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap Consumer_DropDownBg_LB {
            get {
                object obj = ResourceManager.GetObject("Consumer_DropDownBg_LB", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查詢類似 Consumer_DropDownBg_Line.png 的 System.Drawing.Bitmap 類型
        ///   的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap Consumer_DropDownBg_Line {
            get {
                object obj = ResourceManager.GetObject("Consumer_DropDownBg_Line", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查詢類似 zh-TW/Consumer_DropDownBg_LM.png 的 System.Drawing.Bitmap 類型
        ///   的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap Consumer_DropDownBg_LM {
            get {
                object obj = ResourceManager.GetObject("Consumer_DropDownBg_LM", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查詢類似 zh-TW/Consumer_DropDownBg_LT.png 的 System.Drawing.Bitmap 類型
        ///   的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap Consumer_DropDownBg_LT {
            get {
                object obj = ResourceManager.GetObject("Consumer_DropDownBg_LT", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查詢類似 zh-TW/Consumer_DropDownBg_MB.png 的 System.Drawing.Bitmap 類型
        ///   的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap Consumer_DropDownBg_MB {
            get {
                object obj = ResourceManager.GetObject("Consumer_DropDownBg_MB", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查詢類似 zh-TW/Consumer_DropDownBg_MT.png 的 System.Drawing.Bitmap 類型
        ///   的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap Consumer_DropDownBg_MT {
            get {
                object obj = ResourceManager.GetObject("Consumer_DropDownBg_MT", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查詢類似 zh-TW/Consumer_DropDownBg_RB.png 的 System.Drawing.Bitmap 類型
        ///   的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap Consumer_DropDownBg_RB {
            get {
                object obj = ResourceManager.GetObject("Consumer_DropDownBg_RB", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查詢類似 zh-TW/Consumer_DropDownBg_RM.png 的 System.Drawing.Bitmap 類型
        ///   的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap Consumer_DropDownBg_RM {
            get {
                object obj = ResourceManager.GetObject("Consumer_DropDownBg_RM", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查詢類似 zh-TW/Consumer_DropDownBg_RT.png 的 System.Drawing.Bitmap 類型
        ///   的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap Consumer_DropDownBg_RT {
            get {
                object obj = ResourceManager.GetObject("Consumer_DropDownBg_RT", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
