#pragma warning disable 1591

namespace be.cyladex.resources.NBTRes {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Docs {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null by default. Passing null to GetString makes ResourceManager use the calling
        /// thread's CurrentUICulture, so texts follow the UI language until Culture is set.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Docs() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The constructor only records the base name and the assembly. A misnamed or
                    // missing embedded resource therefore shows up later, as a
                    // MissingManifestResourceException from the first GetString call, not here.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("be.cyladex.resources.NBTRes.Docs", typeof(Docs).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Returns null if the key exists in neither the culture's resources nor the neutral
        /// resources. Nothing is cached in this class, so every read is a fresh lookup.
        /// </summary>
        public static string Data_Sheets {
            get {
                return ResourceManager.GetString("Data_Sheets", resourceCulture);
            }
        }
        
        public static string Release_Notes {
            get {
                return ResourceManager.GetString("Release_Notes", resourceCulture);
            }
        }
        
        public static string Tech_HBook {
            get {
                return ResourceManager.GetString("Tech_HBook", resourceCulture);
            }
        }
    }
}
