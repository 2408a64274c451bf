/*
 * Gives static, typed access to the strings of one embedded resource set, plus a few fixed string
 * constants and one value taken from another type. Every resource-backed property and GetString go
 * through the same lazily built ResourceManager and the same static culture. Setting Culture once
 * changes the text that every later read returns, on every thread of the process. The avtcp
 * property and the constants never reach the resource manager, so their values come from code
 * alone.
 */
#pragma warning disable 1591

namespace be.cyladex.resources.Resources {
    /// <summary>
    /// Strongly typed wrapper over the BelvevikNames resource set. Every property below is a thin
    /// lookup by key, so the key string inside each getter must match an entry name in the resource
    /// file exactly; renaming a property without renaming its key keeps compiling but changes
    /// nothing at run time.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class BelvevikNames {
        
        /// <summary>
        /// Stays null until ResourceManager is first read. After that, the one instance serves
        /// every lookup, which lets it reuse the resource sets it has already loaded for each
        /// culture.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null means "no override": ResourceManager then resolves each lookup with the calling
        /// thread's CurrentUICulture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// The constructor is internal and the class has no instance members, so code outside the
        /// assembly cannot create one and all access is through the static members.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal BelvevikNames() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is created on first use, not in a static initializer. The
                // constructor does not check that the resource exists, so a wrong base name
                // surfaces only when the first GetString call throws
                // MissingManifestResourceException.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must equal the manifest name of the embedded resource without
                    // its ".resources" suffix. Here it resolves to
                    // "be.cyladex.resources.Resources.BelvevikNames.resources" in the assembly
                    // that holds this class, and satellite assemblies for other cultures are
                    // probed next to that assembly.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("be.cyladex.resources.Resources.BelvevikNames", typeof(BelvevikNames).Assembly);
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
            // The value is static, so it is shared by all threads. A culture with no satellite
            // resources falls back through its parent cultures to the neutral resources. Assigning
            // null returns lookups to CurrentUICulture.
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Each getter passes its own property name as the key. A key missing from both the culture
        /// and neutral resources yields null, not an exception. Nothing is cached here, so each
        /// read repeats the lookup.
        /// </summary>
        public static string AC_MOTOR_OR {
            get {
                return ResourceManager.GetString("AC_MOTOR_OR", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key "All_files" is a separate entry from "files" below. Reading one never returns
        /// the other's text.
        /// </summary>
        public static string All_files {
            get {
                return ResourceManager.GetString("All_files", resourceCulture);
            }
        }
        
        public static string AUD_MUTE {
            get {
                return ResourceManager.GetString("AUD_MUTE", resourceCulture);
            }
        }
        
        public static string AUD_NEXT {
            get {
                return ResourceManager.GetString("AUD_NEXT", resourceCulture);
            }
        }
        
        public static string AUD_ONOFF {
            get {
                return ResourceManager.GetString("AUD_ONOFF", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ten presets are separate keys with no indexed access. To pick one by number, build
        /// the key: for n = 3, GetString("AUD_PRESET" + n) asks for "AUD_PRESET3" and returns the
        /// same text as the AUD_PRESET3 property.
        /// </summary>
        public static string AUD_PRESET0 {
            get {
                return ResourceManager.GetString("AUD_PRESET0", resourceCulture);
            }
        }
        
        public static string AUD_PRESET1 {
            get {
                return ResourceManager.GetString("AUD_PRESET1", resourceCulture);
            }
        }
        
        public static string AUD_PRESET2 {
            get {
                return ResourceManager.GetString("AUD_PRESET2", resourceCulture);
            }
        }
        
        public static string AUD_PRESET3 {
            get {
                return ResourceManager.GetString("AUD_PRESET3", resourceCulture);
            }
        }
        
        public static string AUD_PRESET4 {
            get {
                return ResourceManager.GetString("AUD_PRESET4", resourceCulture);
            }
        }
        
        public static string AUD_PRESET5 {
            get {
                return ResourceManager.GetString("AUD_PRESET5", resourceCulture);
            }
        }
        
        public static string AUD_PRESET6 {
            get {
                return ResourceManager.GetString("AUD_PRESET6", resourceCulture);
            }
        }
        
        public static string AUD_PRESET7 {
            get {
                return ResourceManager.GetString("AUD_PRESET7", resourceCulture);
            }
        }
        
        public static string AUD_PRESET8 {
            get {
                return ResourceManager.GetString("AUD_PRESET8", resourceCulture);
            }
        }
        
        public static string AUD_PRESET9 {
            get {
                return ResourceManager.GetString("AUD_PRESET9", resourceCulture);
            }
        }
        
        public static string AUD_PREV {
            get {
                return ResourceManager.GetString("AUD_PREV", resourceCulture);
            }
        }
        
        public static string AUD_SRC_DOWN {
            get {
                return ResourceManager.GetString("AUD_SRC_DOWN", resourceCulture);
            }
        }
        
        public static string AUD_SRC_UP {
            get {
                return ResourceManager.GetString("AUD_SRC_UP", resourceCulture);
            }
        }
        
        public static string AUD_VOL_DOWN {
            get {
                return ResourceManager.GetString("AUD_VOL_DOWN", resourceCulture);
            }
        }
        
        public static string AUD_VOL_UP {
            get {
                return ResourceManager.GetString("AUD_VOL_UP", resourceCulture);
            }
        }
        
        public static string AUD_ZONE_DOWN {
            get {
                return ResourceManager.GetString("AUD_ZONE_DOWN", resourceCulture);
            }
        }
        
        public static string AUD_ZONE_UP {
            get {
                return ResourceManager.GetString("AUD_ZONE_UP", resourceCulture);
            }
        }
        
        public static string Domotic_System {
            get {
                return ResourceManager.GetString("Domotic_System", resourceCulture);
            }
        }
        
        public static string Domotics {
            get {
                return ResourceManager.GetString("Domotics", resourceCulture);
            }
        }
        
        public static string Door {
            get {
                return ResourceManager.GetString("Door", resourceCulture);
            }
        }
        
        public static string DOWN {
            get {
                return ResourceManager.GetString("DOWN", resourceCulture);
            }
        }
        
        public static string ELECTRONIC_CONTROL_AND {
            get {
                return ResourceManager.GetString("ELECTRONIC_CONTROL_AND", resourceCulture);
            }
        }
        
        public static string FCU_2PIPE {
            get {
                return ResourceManager.GetString("FCU_2PIPE", resourceCulture);
            }
        }
        
        public static string FCU_4PIPE {
            get {
                return ResourceManager.GetString("FCU_4PIPE", resourceCulture);
            }
        }
        
        /// <summary>
        /// The match is case-sensitive because the manager's IgnoreCase is left at its default of
        /// false. A resource entry named "Files" would not be found by this key.
        /// </summary>
        public static string files {
            get {
                return ResourceManager.GetString("files", resourceCulture);
            }
        }
        
        public static string FIVE_STEPS {
            get {
                return ResourceManager.GetString("FIVE_STEPS", resourceCulture);
            }
        }
        
        public static string FOUR_STEPS {
            get {
                return ResourceManager.GetString("FOUR_STEPS", resourceCulture);
            }
        }
        
        public static string ICON_AUDIO {
            get {
                return ResourceManager.GetString("ICON_AUDIO", resourceCulture);
            }
        }
        
        public static string ICON_CAMERA {
            get {
                return ResourceManager.GetString("ICON_CAMERA", resourceCulture);
            }
        }
        
        public static string ICON_CLOCK {
            get {
                return ResourceManager.GetString("ICON_CLOCK", resourceCulture);
            }
        }
        
        public static string ICON_Control {
            get {
                return ResourceManager.GetString("ICON_Control", resourceCulture);
            }
        }
        
        public static string ICON_Device {
            get {
                return ResourceManager.GetString("ICON_Device", resourceCulture);
            }
        }
        
        public static string ICON_ENERGY {
            get {
                return ResourceManager.GetString("ICON_ENERGY", resourceCulture);
            }
        }
        
        public static string ICON_Heat {
            get {
                return ResourceManager.GetString("ICON_Heat", resourceCulture);
            }
        }
        
        public static string ICON_Light {
            get {
                return ResourceManager.GetString("ICON_Light", resourceCulture);
            }
        }
        
        public static string ICON_Mood {
            get {
                return ResourceManager.GetString("ICON_Mood", resourceCulture);
            }
        }
        
        public static string ICON_Motor {
            get {
                return ResourceManager.GetString("ICON_Motor", resourceCulture);
            }
        }
        
        public static string ICON_MotorD {
            get {
                return ResourceManager.GetString("ICON_MotorD", resourceCulture);
            }
        }
        
        public static string ICON_MotorP {
            get {
                return ResourceManager.GetString("ICON_MotorP", resourceCulture);
            }
        }
        
        public static string ICON_None {
            get {
                return ResourceManager.GetString("ICON_None", resourceCulture);
            }
        }
        
        public static string ICON_SENSOR {
            get {
                return ResourceManager.GetString("ICON_SENSOR", resourceCulture);
            }
        }
        
        public static string MENU {
            get {
                return ResourceManager.GetString("MENU", resourceCulture);
            }
        }
        
        public static string MENU_Struct {
            get {
                return ResourceManager.GetString("MENU_Struct", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key keeps its trailing underscore. Any rename in the resource file must keep the
        /// string here identical, including that character.
        /// </summary>
        public static string MICROS_ {
            get {
                return ResourceManager.GetString("MICROS_", resourceCulture);
            }
        }
        
        public static string NANOS {
            get {
                return ResourceManager.GetString("NANOS", resourceCulture);
            }
        }
        
        public static string PICOS {
            get {
                return ResourceManager.GetString("PICOS", resourceCulture);
            }
        }
        
        public static string PRESET_DAY {
            get {
                return ResourceManager.GetString("PRESET_DAY", resourceCulture);
            }
        }
        
        public static string PRESET_NIGHT {
            get {
                return ResourceManager.GetString("PRESET_NIGHT", resourceCulture);
            }
        }
        
        public static string PRESET_STANDBY {
            get {
                return ResourceManager.GetString("PRESET_STANDBY", resourceCulture);
            }
        }
        
        public static string Radio_preset {
            get {
                return ResourceManager.GetString("Radio_preset", resourceCulture);
            }
        }
        
        public static string SENS_MENU {
            get {
                return ResourceManager.GetString("SENS_MENU", resourceCulture);
            }
        }
        
        public static string SENS_MODE_DOWN {
            get {
                return ResourceManager.GetString("SENS_MODE_DOWN", resourceCulture);
            }
        }
        
        public static string SENS_MODE_UP {
            get {
                return ResourceManager.GetString("SENS_MODE_UP", resourceCulture);
            }
        }
        
        public static string SENS_ONOFF {
            get {
                return ResourceManager.GetString("SENS_ONOFF", resourceCulture);
            }
        }
        
        public static string SENS_PRESET_DOWN {
            get {
                return ResourceManager.GetString("SENS_PRESET_DOWN", resourceCulture);
            }
        }
        
        public static string SENS_PRESET_UP {
            get {
                return ResourceManager.GetString("SENS_PRESET_UP", resourceCulture);
            }
        }
        
        public static string SENS_SPEED_DOWN {
            get {
                return ResourceManager.GetString("SENS_SPEED_DOWN", resourceCulture);
            }
        }
        
        public static string SENS_SPEED_UP {
            get {
                return ResourceManager.GetString("SENS_SPEED_UP", resourceCulture);
            }
        }
        
        public static string SENS_TARGET_DOWN {
            get {
                return ResourceManager.GetString("SENS_TARGET_DOWN", resourceCulture);
            }
        }
        
        public static string SENS_TARGET_UP {
            get {
                return ResourceManager.GetString("SENS_TARGET_UP", resourceCulture);
            }
        }
        
        public static string SENS_ZONE_DOWN {
            get {
                return ResourceManager.GetString("SENS_ZONE_DOWN", resourceCulture);
            }
        }
        
        public static string SENS_ZONE_UP {
            get {
                return ResourceManager.GetString("SENS_ZONE_UP", resourceCulture);
            }
        }
        
        public static string SPEED_MODE {
            get {
                return ResourceManager.GetString("SPEED_MODE", resourceCulture);
            }
        }
        
        public static string SYSTEM_MODE {
            get {
                return ResourceManager.GetString("SYSTEM_MODE", resourceCulture);
            }
        }
        
        public static string TREE_STEPS {
            get {
                return ResourceManager.GetString("TREE_STEPS", resourceCulture);
            }
        }
        
        public static string TV_preset {
            get {
                return ResourceManager.GetString("TV_preset", resourceCulture);
            }
        }
        
        public static string TWO_STEPS {
            get {
                return ResourceManager.GetString("TWO_STEPS", resourceCulture);
            }
        }
        
        public static string UP {
            get {
                return ResourceManager.GetString("UP", resourceCulture);
            }
        }
        
        public static string ZONE_ON_OFF {
            get {
                return ResourceManager.GetString("ZONE_ON_OFF", resourceCulture);
            }
        }
        
        /// <summary>
        /// These properties follow the same lookup pattern as those above. Their position in the
        /// class has no effect on lookup, which goes by key only.
        /// </summary>
        public static string ElectricalAutobus {
            get {
                return ResourceManager.GetString("ElectricalAutobus", resourceCulture);
            }
        }
        
        public static string FileNotFound {
            get {
                return ResourceManager.GetString("FileNotFound", resourceCulture);
            }
        }
        
        public static string HVAC {
            get {
                return ResourceManager.GetString("HVAC", resourceCulture);
            }
        }
        
        public static string IpDevices {
            get {
                return ResourceManager.GetString("IpDevices", resourceCulture);
            }
        }
        
        public static string ManualAdded {
            get {
                return ResourceManager.GetString("ManualAdded", resourceCulture);
            }
        }
        
        public static string TXT_PREDEFINED {
            get {
                return ResourceManager.GetString("TXT_PREDEFINED", resourceCulture);
            }
        }
        
        /// <summary>
        /// The protocol of the types with a dedicated driver (SerialType.DEDICATED_PROTOCOL).
        /// </summary>
        public static string avtcp {
            // The value comes from a member of another type, not from the resource file. Neither
            // Culture nor any resource entry changes it.
            get {
                return global::be.cyladex.irtable.irtable.serialtype.SerialType.DEDICATED_PROTOCOL;
            }
        }
        
        /// <summary>
        /// The text of any key of this resource set.
        /// </summary>
        public static string GetString(string key) {
            // Looks up the same resource set with the same culture as the properties, so
            // GetString("UP") returns exactly what the UP property returns. A key that is not
            // present yields null, and a null key makes ResourceManager throw
            // ArgumentNullException.
            return ResourceManager.GetString(key, resourceCulture);
        }
        
        // Keys of the connection texts, looked up in the resources of the IP session.
        public const string ConnectionStatus_Connect = "ConnectionStatus_Connect";
        /// <summary>
        /// Each value spells out its own name. Because these are const, the compiler copies their
        /// values into every calling assembly, so changing one only takes effect in callers once
        /// they are rebuilt.
        /// </summary>
        public const string ConnectionStatus_Disconnect = "ConnectionStatus_Disconnect";
        public const string IpConnectionStatus_Connected = "IpConnectionStatus_Connected";
        public const string IpConnectionStatus_Connecting = "IpConnectionStatus_Connecting";
        public const string IpConnectionStatus_NotConnected = "IpConnectionStatus_NotConnected";
        
        // Base names of other resource sets of the assembly: the IR forms (nsAlbeNor +
        // RESNAME_BELVEVIK) and the texts of the new device form.
        public const string nsAlbeNor = "be.cyladex.belvevik.albenor.";
        public const string RESNAME_BELVEVIK = "Belvevik";
        /// <summary>
        /// This is already a complete base name. It can be passed directly, with the assembly, to a
        /// ResourceManager constructor, just as this class does with its own base name.
        /// </summary>
        public const string Text = "be.cyladex.resources.Resources.Text";
    }
}
