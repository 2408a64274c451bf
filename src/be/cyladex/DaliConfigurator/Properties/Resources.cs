/*
 * Gives typed access to localised strings. Each property looks up the entry whose key is its own
 * name, through one shared ResourceManager, in the culture held by Culture.
 */
namespace be.cyladex.dalitable.Properties {
    
    
    /// <summary>
    /// The texts of UcDaliAddressing's messages and address group box (Resources.resx beside this
    /// file).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        /// <summary>
        /// Created on the first read of ResourceManager and reused for every later lookup.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null until Culture is set; while it is null, ResourceManager uses the thread's current
        /// UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Creates the manager lazily. The base name must match the namespace-qualified
                // name of the embedded resources, or lookups fail.
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("be.cyladex.dalitable.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// The culture is static, so setting it affects every later property read of this class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// The key string repeats the property name, so renaming one without the other breaks the
        /// lookup.
        /// </summary>
        internal static string OpenConnectionFirst {
            get {
                return ResourceManager.GetString("OpenConnectionFirst", resourceCulture);
            }
        }
        
        internal static string UcDaliAddressing_DoSwitchDeviceAddress_No_Available_DALI_Address_Disable_all_luminaires {
            get {
                return ResourceManager.GetString("UcDaliAddressing_DoSwitchDeviceAddress_No_Available_DALI_Address_Disable_all_luminaires", resourceCulture);
            }
        }
        
        internal static string UcDaliAddressingBtnScanGroupsClickConfirm {
            get {
                return ResourceManager.GetString("UcDaliAddressingBtnScanGroupsClickConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like the other properties, this is read afresh on every access, so a change of Culture
        /// takes effect on the next read.
        /// </summary>
        internal static string UcDaliAddressingDeviceAddress {
            get {
                return ResourceManager.GetString("UcDaliAddressingDeviceAddress", resourceCulture);
            }
        }
        
        internal static string UcDaliAddressingSelectedDevice {
            get {
                return ResourceManager.GetString("UcDaliAddressingSelectedDevice", resourceCulture);
            }
        }
    }
}
