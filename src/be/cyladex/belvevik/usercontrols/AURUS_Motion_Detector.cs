/*
 * Edits the motion-detector part of an AURUS sense interface. The interface can define its own
 * TTMotionDetector, whose output, delay and optional light condition are set here, or it can link
 * to the detector of another such interface picked from a combo box. The owner calls SetData
 * first. Until then the interface and table are null and the properties return defaults. Edits go
 * to a detector that GetMotionDetector creates or clones on first use and then caches. The
 * controls reach that detector through bindings on MotionTime, MotionLight and MotionHasOutput,
 * which this control refreshes through PropertyChanged. ConfirmData then stores the detector in
 * the table's motionDetectors, or removes it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;

using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtbase.classes;
using System.Resources;
using be.cyladex.resources.Resources;
using be.cyladex.nbtfile.usercontrols;

namespace be.cyladex.belvevik.usercontrols {
    /// <summary>
    /// Raised when the control has made a light sensor that the owner's sensor list must hold.
    /// </summary>
    internal delegate void SensorAddedHandler(TTSensor sensor, int index);

    public partial class AURUS_Motion_Detector : UserControl,INotifyPropertyChanged {

        /// <summary>
        /// These are the property names raised through PropertyChanged and used as binding data
        /// members, so they must match the property names exactly for the bindings to resolve.
        /// </summary>
        public static string MOTION_TIME = "MotionTime";
        public static string MOTION_LIGHT = "MotionLight";
        public static string MOTION_HAS_OUTPUT = "MotionHasOutput";

        public event FncSelectorHandler New_Button_Clicked;
        public event FncSelectorHandler Edit_Button_Clicked;

        /// <summary>
        /// Raised by GetLightSensor when the table has no sensor for the interface's light input
        /// and a new one is made; the index passed is 1.
        /// </summary>
        internal event SensorAddedHandler SensorAdded;
        private AURUS_SENSE_Interface mInterface;
        private DoipTable mTable;
        /// <summary>
        /// True while SetData loads the stored output into fncSelector1, so that
        /// fncSelector1_Changed does not write it back.
        /// </summary>
        private bool mInit;
        /// <summary>
        /// Working copy of the detector, cached after the first successful GetMotionDetector call;
        /// it is not in the table until ConfirmData puts it there.
        /// </summary>
        private TTMotionDetector mMotionDetector;
        private TTSensor mLightSensor;

        #region Propertyfunctions

        public DateTime MotionTime {
            get {
                // The picker shows only a time of day, so the delay is shown as seconds after
                // midnight on a fixed date. A linked or unset interface shows 60 seconds, which is
                // 00:01:00.
                DateTime dt = new DateTime(2000, 1, 1);

                if(mInterface == null || mInterface.DetectorLinkedWithOther) {
                    dt = dt.AddSeconds(60);
                } else {
                    dt = dt.AddSeconds(GetMotionDetector().Delay);
                }

                return dt;
            }
            set {
                if(GetMotionDetector() == null) { return; }

                // Only hour, minute and second count: 01:02:03 gives 3723 seconds. The picker's
                // MaxDate caps this at 12:00, which is 43200 seconds.
                int seconds = value.Hour * 3600 + value.Minute * 60 + value.Second;

                // MOTION_TIME is raised only on a real change, so the binding's own write-back
                // does not loop.
                if(GetMotionDetector().Delay != seconds) {
                    GetMotionDetector().Delay = seconds;
                    OnPropertyChangend(MOTION_TIME);
                }
            }
        }
        public int MotionLight {
            get {
                // 201 is the index of the "None" item added last to dudLight, so it stands for no
                // light condition. Levels 0..200 map to the item with the same index.
                if(mInterface == null || mInterface.DetectorLinkedWithOther || !GetMotionDetector().HasLightCondition()) {
                    return 201;
                }

                return GetMotionDetector().LightCondition.Lvl;
            }
            set {
                // From here on, oldLight is reused to hold the new level.
                int oldLight = MotionLight;

                if(oldLight == value) { return; }

                // Makes sure a light condition exists before Lvl is written. This may create the
                // light sensor and raise SensorAdded, even when the value is 201 and the condition
                // is replaced right after.
                CheckMotionDetectorCondition();

                // -1 means no list item is selected, so the level is taken from the text typed
                // into dudLight and converted through the light sensor, using the same 28 as the
                // condition. If parsing or conversion throws, the previous level stays.
                if(value == -1) {
                    try {
                        float tmp = (float)NumberHelper.GetDoubleFromText(dudLight.Text);
                        oldLight = GetLightSensor().GetTDSValueFromLevel(tmp, 28);
                    } catch(Exception) { }
                } else {
                    oldLight = value;
                }

                // 201 clears the condition with an empty TTFncSet. Any other level is cast to a
                // byte, which holds for 0..200.
                if(oldLight == 201) {
                    GetMotionDetector().LightCondition = new TTFncSet();
                } else {
                    GetMotionDetector().LightCondition.Lvl = (byte)oldLight;
                }

                // Re-selects the item so the counter shows the level actually stored, such as the
                // converted value of typed text.
                dudLight.SelectedIndex = oldLight;
            }
        }
        /// <summary>
        /// Drives Enabled of the time and light controls. Raise MOTION_HAS_OUTPUT whenever the
        /// output changes. Mono reads it as soon as the constructor binds it, before SetData.
        /// </summary>
        public bool MotionHasOutput {
            get {
                return mInterface != null && mInterface.DefineMotionDetector && GetMotionDetector().HasOutput();
            }
        }

        #endregion
        #region constructor
        public AURUS_Motion_Detector() {
            InitializeComponent();

            // limit datetimepicker to 12 hours
            dateTimePicker1.MaxDate = new DateTime(2000, 1, 1, 12, 0, 0);

            // Tooltip text comes from the TwoFunctionForm resources in the assembly that holds
            // BelvevikNames.
            ResourceManager manager = new ResourceManager("be.cyladex.resources.Resources.TwoFunctionForm", typeof(BelvevikNames).Assembly);

            this.toolTip1.SetToolTip(lblLightLevel, manager.GetString("SmartLightTip"));
            this.toolTip1.SetToolTip(dudLight, manager.GetString("SmartLightTip"));


            // add light range
            for(int i = 0; i <= 200; i++) {
                // Items are added in order so each item's index equals its light level, which
                // MotionLight relies on because it is bound to SelectedIndex.
                this.dudLight.Items.Add(new DudObject(i, 4));
            }

            this.dudLight.Items.Add(new CmbObject(201, "None"));

            #region Databindings

            // sequencechanges
            this.fncSelector1.Changed += new FncSelectorHandler(fncSelector1_Changed);
            this.fncSelector1.New_Button_Clicked += new FncSelectorHandler(fncSelector1_New_Button_Clicked);
            this.fncSelector1.Edit_Button_Clicked += new FncSelectorHandler(fncSelector1_Edit_Button_Clicked);

            // enabled conditions
            fncSelector1.DataBindings.Add("Enabled", this.rdbMotionDetector, "Checked");
            // Enabled follows MotionHasOutput and is refreshed each time MOTION_HAS_OUTPUT is
            // raised.
            pnlLight.DataBindings.Add("Enabled", this, MOTION_HAS_OUTPUT, true, DataSourceUpdateMode.OnPropertyChanged);
            pnlTime.DataBindings.Add("Enabled", this, MOTION_HAS_OUTPUT, true, DataSourceUpdateMode.OnPropertyChanged);
            dudLight.DataBindings.Add("Enabled", this, MOTION_HAS_OUTPUT, true, DataSourceUpdateMode.OnPropertyChanged);
            dateTimePicker1.DataBindings.Add("Enabled", this, MOTION_HAS_OUTPUT, true, DataSourceUpdateMode.OnPropertyChanged);

            cmbLinkedToInterface.DataBindings.Add("Enabled", this.rdbLinkWithOtherSense, "Checked");
            #endregion
        }

        #endregion
        #region functions
        /// <summary>
        /// init data in UC
        /// </summary>
        public void SetData(AURUS_SENSE_Interface interf, DoipTable table) {
            // The table is replaced on each call, but the interface and its bindings are set up
            // only on the first call. Later calls keep the first interface.
            this.mTable = table;

            if(mInterface == null) {
                this.mInterface = interf;
                // Needs both mTable and mInterface, so it runs only after both are assigned.
                FillCmbOtherAurusSense();

                this.rdbLinkWithOtherSense.DataBindings.Add("Checked", mInterface, "DetectorLinkedWithOther", true, DataSourceUpdateMode.OnPropertyChanged);
                this.rdbMotionDetector.DataBindings.Add("Checked", mInterface, "DefineMotionDetector", true, DataSourceUpdateMode.OnPropertyChanged);

                // Bound only after mInterface is set, so the first read of MotionTime and
                // MotionLight sees the real detector.
                dateTimePicker1.DataBindings.Add("Value", this, MOTION_TIME, true, DataSourceUpdateMode.OnPropertyChanged);
                dudLight.DataBindings.Add("SelectedIndex", this, MOTION_LIGHT, true, DataSourceUpdateMode.OnPropertyChanged);
            }


            // While set, mInit makes fncSelector1_Changed return early, so loading the stored
            // output neither overwrites Output nor raises MOTION_HAS_OUTPUT.
            mInit = true;
            fncSelector1.setParentIndex(2);
            fncSelector1.setParentFnc(12);
            fncSelector1.setTables(table);

            // A linked interface has no detector of its own, because GetMotionDetector returns
            // null, so the selector is left unset.
            if(mInterface.DefineMotionDetector && GetMotionDetector() != null) {
                fncSelector1.setFncSet(GetMotionDetector().Output);
            }
            mInit = false;
        }
        /// <summary>
        /// Offers only other AURUS sense interfaces that define their own motion detector with an
        /// address. Each item's key is the hash code of that interface's Address.
        /// </summary>
        private void FillCmbOtherAurusSense() {
            int index = -1;
            foreach(InputInterface inter in mTable.iinterfaces.Values) {
                if(!(inter is AURUS_SENSE_Interface)) { continue; }
                if(inter.Equals(mInterface)) { continue; }

                AURUS_SENSE_Interface asense = (AURUS_SENSE_Interface)inter;

                if(!asense.DefineMotionDetector) { continue; }
                if(asense.MotionDetectorAddress == null) { continue; }

                cmbLinkedToInterface.AddItem(new CmbObject(asense.Address.GetHashCode(), asense.Name));

                // Preselects the interface whose detector this one already shares.
                if(mInterface.DetectorLinkedWithOther && asense.MotionDetectorAddress.Equals(mInterface.MotionDetectorAddress)) {
                    index = asense.Address.GetHashCode();
                }
            }
            // With no candidates, the link option cannot be chosen.
            rdbLinkWithOtherSense.Enabled = cmbLinkedToInterface.ItemCount > 0;

            if (index != -1)
            {
                cmbLinkedToInterface.SelectedKey = index;
            }
        }

        public void ConfirmData(AURUS_SENSE_Interface original) {
            // Does nothing before SetData has supplied both the interface and the table.
            if(mInterface == null || mTable == null) { return; }

            if(mInterface.DefineMotionDetector) {
                // A detector with output is stored under its address number, replacing any earlier
                // entry, and is renamed from the InputDefForm format string using the interface
                // name.
                if(GetMotionDetector().HasOutput()) {
                    GetMotionDetector().InterfaceAddress = mInterface.Address;
                    mInterface.MotionDetectorAddress = GetMotionDetector().mAdres;

                    if(mTable.motionDetectors.ContainsKey(GetMotionDetector().mAdres.mNr)) {
                        mTable.motionDetectors[GetMotionDetector().mAdres.mNr] = GetMotionDetector();
                    } else {
                        mTable.motionDetectors.Add(GetMotionDetector().mAdres.mNr, GetMotionDetector());
                    }

                    ResourceManager manager = new ResourceManager("be.cyladex.resources.Resources.InputDefForm", typeof(BelvevikNames).Assembly);

                    GetMotionDetector().Name = string.Format(manager.GetString("AURUS_SENSE_DETECTOR_NAME"), mInterface.Name);
                } else {
                    // Without output, the detector is dropped from the table and the interface
                    // keeps no detector address.
                    if(mTable.motionDetectors.ContainsKey(GetMotionDetector().mAdres.mNr)) {
                        mTable.motionDetectors.Remove(GetMotionDetector().mAdres.mNr);
                    }

                    mInterface.MotionDetectorAddress = null;
                }
            } else {
                // When linking, a detector the original interface defined is removed from the
                // table first.
                CheckDeleteOriginalMotorFunction(original);

                try {
                    // Copies the chosen interface's detector address. If the selected key finds no
                    // entry, or the entry is not an AURUS sense interface, the address is cleared.
                    mInterface.MotionDetectorAddress = ((AURUS_SENSE_Interface)mTable.iinterfaces[cmbLinkedToInterface.SelectedKey]).MotionDetectorAddress;
                } catch(Exception) {
                    mInterface.MotionDetectorAddress = null;
                }
            }
        }

        private void CheckDeleteOriginalMotorFunction(AURUS_SENSE_Interface original) {

            if(original == null || mTable == null) {
                return;
            }

            if(original.DefineMotionDetector && mTable.GetDevice(original.MotionDetectorAddress) != null) {
                mTable.motionDetectors.Remove(original.MotionDetectorAddress.mNr);
            }
        }

        private TTMotionDetector GetMotionDetector() {
            // Returns null before SetData and for a linked interface.
            if(mTable == null || mInterface == null) {
                return null;
            }

            if(mInterface.DetectorLinkedWithOther) {
                return null;
            }

            if(mMotionDetector != null) {
                return mMotionDetector;
            }

            try {
                if(mInterface.MotionDetectorAddress == null) {
                    // A new detector takes the next free address that the table gives for 12. An
                    // existing one is cloned, and edits go to that clone, which ConfirmData stores
                    // in the table.
                    mMotionDetector = new TTMotionDetector(mInterface.Name + ": Motion Detector", (short)mTable.GetNextFunctionAdress(12, 0, false));
                } else {
                    mMotionDetector = (TTMotionDetector)mTable.GetDevice(mInterface.MotionDetectorAddress).Clone();
                }

                return mMotionDetector;
            } catch(Exception) {
                return null;
            }
        }

        private TTSensor GetLightSensor() {
            if(mTable == null || mInterface == null) {
                return null;
            }

            if(mLightSensor != null) {
                return mLightSensor;
            }

            // The light sensor is the interface's sensor at index 1. An existing table entry is
            // reused. Otherwise a new type-4 sensor at mSensStart + 1 is made and passed to the
            // owner through SensorAdded, because it is not put into mTable.sensors here.
            int sensnr = mInterface.GetSensNumberForIndex(1);

            if(mTable.sensors.ContainsKey(sensnr)) {
                mLightSensor = mTable.sensors[sensnr];
            } else {
                mLightSensor = new TTSensor(mInterface.Name + ": Light sensor", mInterface.Address.CentralUnit, (short)(mInterface.mSensStart + 1));
                mLightSensor.SetType(4);
                if(SensorAdded != null) {
                    SensorAdded(mLightSensor, 1);
                }
            }

            return mLightSensor;
        }
        private void CheckMotionDetectorCondition() {
            // Adds a default light condition on the light sensor only when the detector has none;
            // an existing condition is kept.
            if(!GetMotionDetector().HasLightCondition()) {
                TTSensor sensor = GetLightSensor();

                GetMotionDetector().LightCondition = new TTFncSet(sensor.mAdres, 28, 0, 0, new byte[] { 2 });
            }
        }

        #endregion
        #region eventhandling

        private void fncSelector1_Changed(FncSelector sender) {
            // Ignored during SetData. Otherwise the selected function set is copied into Output
            // and MOTION_HAS_OUTPUT is raised, so the time and light controls enable or disable.
            if(mInit) { return; }
            GetMotionDetector().Output = sender.GetTTFncSet();
            OnPropertyChangend(MOTION_HAS_OUTPUT);
        }
        /// <summary>
        /// Passes the selector's button clicks on through this control's events; with no
        /// subscriber, nothing happens.
        /// </summary>
        private void fncSelector1_Edit_Button_Clicked(FncSelector sender) {
            if(this.Edit_Button_Clicked != null) {
                this.Edit_Button_Clicked(sender);
            }
        }
        private void fncSelector1_New_Button_Clicked(FncSelector sender) {
            if(this.New_Button_Clicked != null) {
                this.New_Button_Clicked(sender);
            }
        }
        private void OnPropertyChangend(string propertyName) {
            if(PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
