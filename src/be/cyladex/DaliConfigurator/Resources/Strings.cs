/*
 * Gives typed access to the localised DALI device-type names. Every property reads the entry keyed
 * by its own name from one lazily created ResourceManager. It uses the culture set through Culture
 * or, while that is null, the current UI culture. Only the manager is kept, so each read does a
 * fresh lookup and reflects the latest Culture.
 */
namespace be.cyladex.DaliConfigurator.Resources {
    
    
    /// <summary>
    /// The names of the DALI device types that UcDaliAddressing shows (Strings.resx beside this
    /// file).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        /// <summary>
        /// Built once on first access and shared by all properties.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Static, so one setting applies to every device-type name read afterwards.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Strings() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The base name points at the Strings resource under
                // be.cyladex.DaliConfigurator.Resources. It differs from the base name used by
                // Properties.Resources, so the two managers read separate tables.
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("be.cyladex.DaliConfigurator.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Assign this before reading names to get them in a language other than the current UI
        /// culture.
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
        /// Each getter passes its own name as the key, so the resource entry must carry exactly
        /// this name for the lookup to find it.
        /// </summary>
        internal static string UcDaliAddressing_FindDaliDevType_Fluorescent_Lamps {
            get {
                return ResourceManager.GetString("UcDaliAddressing_FindDaliDevType_Fluorescent_Lamps", resourceCulture);
            }
        }
        
        internal static string UcDaliAddressing_FindDaliDevType_Self_Contained_Emergency_Lighting {
            get {
                return ResourceManager.GetString("UcDaliAddressing_FindDaliDevType_Self_Contained_Emergency_Lighting", resourceCulture);
            }
        }
        
        /// <summary>
        /// The double underscores are part of the key and must appear unchanged in the resource
        /// entry name.
        /// </summary>
        internal static string UcDaliAddressing_FindDaliDevType_Discharge_Light_source__except_fluorescent__ {
            get {
                return ResourceManager.GetString("UcDaliAddressing_FindDaliDevType_Discharge_Light_source__except_fluorescent__", resourceCulture);
            }
        }
        
        internal static string UcDaliAddressing_FindDaliDevType_Low_Voltage_Halogen_Lamps {
            get {
                return ResourceManager.GetString("UcDaliAddressing_FindDaliDevType_Low_Voltage_Halogen_Lamps", resourceCulture);
            }
        }
        
        internal static string UcDaliAddressing_FindDaliDevType_Incandescent_Lamps {
            get {
                return ResourceManager.GetString("UcDaliAddressing_FindDaliDevType_Incandescent_Lamps", resourceCulture);
            }
        }
        
        /// <summary>
        /// Device_Type_5 and Device_Type_7 are keys like any other, and their text comes wholly
        /// from the resource entry.
        /// </summary>
        internal static string UcDaliAddressing_FindDaliDevType_Device_Type_5 {
            get {
                return ResourceManager.GetString("UcDaliAddressing_FindDaliDevType_Device_Type_5", resourceCulture);
            }
        }
        
        internal static string UcDaliAddressing_FindDaliDevType_Conversion_to_D_C {
            get {
                return ResourceManager.GetString("UcDaliAddressing_FindDaliDevType_Conversion_to_D_C", resourceCulture);
            }
        }
        
        internal static string UcDaliAddressing_FindDaliDevType_Device_Type_7 {
            get {
                return ResourceManager.GetString("UcDaliAddressing_FindDaliDevType_Device_Type_7", resourceCulture);
            }
        }
        
        internal static string UcDaliAddressing_FindDaliDevType_LED_Modules {
            get {
                return ResourceManager.GetString("UcDaliAddressing_FindDaliDevType_LED_Modules", resourceCulture);
            }
        }
        
        internal static string UcDaliAddressing_FindDaliDevType_Switching_relay {
            get {
                return ResourceManager.GetString("UcDaliAddressing_FindDaliDevType_Switching_relay", resourceCulture);
            }
        }
        
        internal static string UcDaliAddressing_FindDaliDevType_Color_Control {
            get {
                return ResourceManager.GetString("UcDaliAddressing_FindDaliDevType_Color_Control", resourceCulture);
            }
        }
        
        /// <summary>
        /// Read like every other name; nothing in this class falls back to it when a lookup fails.
        /// </summary>
        internal static string UcDaliAddressing_FindDaliDevType_Unknown {
            get {
                return ResourceManager.GetString("UcDaliAddressing_FindDaliDevType_Unknown", resourceCulture);
            }
        }
    }
}
