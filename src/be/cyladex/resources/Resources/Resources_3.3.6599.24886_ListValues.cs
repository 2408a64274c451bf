/*
 * Exposes localized display strings for list entries as static read-only properties, backed by one
 * lazily created ResourceManager bound to the ListValues base name in this class's assembly. Every
 * string property builds its resource name at call time by passing an integer to
 * ResourceStrings.ResourceKeyLookup.GetKey, then asks the shared manager for that name in the
 * culture held by the static Culture property. No call order is required: the first read of any
 * string property or of ResourceManager creates the manager. Culture may be set before or between
 * reads, and each later read uses whatever value is current at that moment.
 */
namespace be.cyladex.resources.Resources
{
    /// <summary>
    /// With Just My Code enabled, the debugger steps over these accessors. The GeneratedCode
    /// attribute only records the tool name and version string given here.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    public class ListValues
    {
        /// <summary>
        /// Cached manager shared by every property; it stays null until the ResourceManager getter
        /// first runs and is then reused by all later reads.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// Culture override used by every lookup. It is null by default, and then GetString uses
        /// the calling thread's CurrentUICulture, so with no override each thread can see strings
        /// in its own UI language.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        /// <summary>
        /// Internal, so code outside this assembly can't construct the class; it has no instance
        /// state and every member is static, so an instance would offer nothing.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ListValues()
        {
        }
        /// <summary>
        /// EditorBrowsable Advanced hides this from normal code-completion lists, though it stays
        /// public and callable.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            // NoInlining keeps the JIT from folding this getter into its callers, so it stays a
            // separate method, as every other accessor in the class does.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // A reference comparison against null decides whether the manager still has to be
                // created: on the first read the block runs, and on later reads the cached
                // instance is returned at once.
                if ((object.ReferenceEquals(resourceMan, null)))
                {
                    // The manager is built from the base name and the assembly that defines
                    // ListValues, so it finds the neutral resources embedded there and any
                    // satellite assemblies for other cultures.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("be.cyladex.resources.Resources.ListValues", typeof(ListValues).Assembly);
                    // Building into a local and then storing it means the field stays null if the
                    // constructor throws, so the next read simply tries again.
                    resourceMan = temp;
                }
                // Callers get the same instance each time. If no resources with this base name
                // exist in the assembly or its satellites, GetString throws
                // MissingManifestResourceException, and that surfaces on the first string read
                // rather than here.
                return resourceMan;
            }
        }
        /// <summary>
        /// Reads and writes go to the shared static field, so a culture set here applies to all
        /// string properties on all threads until it is set again; setting null restores the
        /// CurrentUICulture behaviour.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return resourceCulture;
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // There is no validation: any CultureInfo, or null, is stored as given. A culture
                // with no matching satellite resources falls back through its parent cultures to
                // the neutral resources when strings are read.
                resourceCulture = value;
            }
        }
        /// <summary>
        /// Each string property below follows one pattern: GetKey receives a fixed integer, its
        /// result is used as the resource name, and GetString looks that name up in the Culture
        /// value current at the time of the read. Nothing is cached per property, so a later
        /// Culture change shows on the next read.
        /// </summary>
        public static string List_FormInputDef_CoolingType_Air10
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // For example, with Culture left null and a UI culture of fr-BE, this read passes
                // 7498 to GetKey and asks the manager for the returned name in fr-BE. If no entry
                // is found it falls back to fr and then to the neutral resources, and if none has
                // the name, GetString returns null rather than throwing.
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(7498), resourceCulture);
            }
        }
        /// <summary>
        /// The integer passed to GetKey is the only thing that sets a property apart from the next
        /// one, so changing one of these literals changes which resource name that property asks
        /// for.
        /// </summary>
        public static string List_FormInputDef_CoolingType_Air15
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(7572), resourceCulture);
            }
        }
        public static string List_FormInputDef_CoolingType_Floor20
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(7646), resourceCulture);
            }
        }
        public static string List_FormInputDef_CoolingType_Floor30
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(7724), resourceCulture);
            }
        }
        public static string List_FormInputDef_CoolingType_Standard
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(7802), resourceCulture);
            }
        }
        /// <summary>
        /// The heating-type entries take the same lookup path as the cooling-type ones above; only
        /// the property name and the integer passed to GetKey differ.
        /// </summary>
        public static string List_FormInputDef_HeatingType_Air
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(7882), resourceCulture);
            }
        }
        public static string List_FormInputDef_HeatingType_Radiators15
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(7952), resourceCulture);
            }
        }
        public static string List_FormInputDef_HeatingType_Radiators20
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(8038), resourceCulture);
            }
        }
        public static string List_FormInputDef_HeatingType_Standard
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(8124), resourceCulture);
            }
        }
        public static string List_FormInputDef_HeatingType_Underfloor
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(8204), resourceCulture);
            }
        }
        /// <summary>
        /// Properties are independent of one another: a missing entry shows up only when its own
        /// property is read, as a null result, and never affects the other properties.
        /// </summary>
        public static string List_FormInputDef_Type_Link
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(8288), resourceCulture);
            }
        }
        /// <summary>
        /// The curve-type and lamp-type entries below sit under FormOutputDef names but use the
        /// same manager and Culture as the FormInputDef entries; there is no separate manager per
        /// group.
        /// </summary>
        public static string List_FormOutputDef_CurveType_1
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(8346), resourceCulture);
            }
        }
        public static string List_FormOutputDef_CurveType_2
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(8410), resourceCulture);
            }
        }
        public static string List_FormOutputDef_CurveType_3
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(8474), resourceCulture);
            }
        }
        public static string List_FormOutputDef_CurveType_LINEAR
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(8538), resourceCulture);
            }
        }
        public static string List_FormOutputDef_LampType_1
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(8612), resourceCulture);
            }
        }
        public static string List_FormOutputDef_LampType_2
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(8674), resourceCulture);
            }
        }
        public static string List_FormOutputDef_LampType_3
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(8736), resourceCulture);
            }
        }
        public static string List_FormOutputDef_LampType_4
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(8798), resourceCulture);
            }
        }
        public static string List_FormOutputDef_LampType_5
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(8860), resourceCulture);
            }
        }
        public static string List_FormOutputDef_LampType_6
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(8922), resourceCulture);
            }
        }
        public static string List_FormOutputDef_LampType_7
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(8984), resourceCulture);
            }
        }
        /// <summary>
        /// The interface-category entries continue the same pattern. Every read repeats the GetKey
        /// call and the resource lookup, and the class caches nothing beyond the manager itself.
        /// </summary>
        public static string List_InterfaceCategory_AnalogInput
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(9046), resourceCulture);
            }
        }
        public static string List_InterfaceCategory_AudioInput
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(9118), resourceCulture);
            }
        }
        public static string List_InterfaceCategory_DigitalInput
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(9188), resourceCulture);
            }
        }
        public static string List_InterfaceCategory_Dimmer
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(9262), resourceCulture);
            }
        }
        public static string List_InterfaceCategory_DiscontinuedInput
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(9324), resourceCulture);
            }
        }
        public static string List_InterfaceCategory_DiscontinuedOutput
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(9408), resourceCulture);
            }
        }
        public static string List_InterfaceCategory_Fan
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(9494), resourceCulture);
            }
        }
        public static string List_InterfaceCategory_Motor
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(9550), resourceCulture);
            }
        }
        public static string List_InterfaceCategory_Relay
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(9610), resourceCulture);
            }
        }
        public static string List_InterfaceCategory_Security
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(9670), resourceCulture);
            }
        }
        public static string List_InterfaceCategory_TouchPanels
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Like the rest, this returns whatever GetString yields for the current Culture,
                // which may be null when no resource set holds the name, so code that displays it
                // should allow for that.
                return ResourceManager.GetString(global::ResourceStrings.ResourceKeyLookup.GetKey(9736), resourceCulture);
            }
        }
    }
}
