/*
 * Stacks two FncSelectors, each under a caption, and pushes the table, parent function, index,
 * option and bus address into both of them. The New, Edit and TableChanged events of either
 * selector go to the container's handlers with that selector as sender. InterfaceNeedsToBeAdded is
 * passed on as InterfaceNeedsToBeAddedEvent. Each selector's Changed event builds a key from the
 * set's function, central unit and load, compares it with the last stored key to get the isNew
 * flag, stores the new key, and reports both sets.
 */
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.usercontrols;

namespace be.cyladex.nbtfile.userControls
{
    /// <summary>
    /// The two function sets of one input: the short and the long press, or for an edge triggered
    /// input the closing and the opening edge. A change made by the user is reported through
    /// ShortFncSetChangedEvent or LongFncSetChangedEvent, but only while DataChangedByUser is set.
    /// </summary>
    public class DualFncSelector : FncSelectorContainer
    {
        public event FncSetChangedHandler ShortFncSetChangedEvent;
        public event FncSetChangedHandler LongFncSetChangedEvent;
        public event FncSelectorHandler InterfaceNeedsToBeAddedEvent;

        private Label lblShort;
        private Label lblLong;
        private FncSelector fncShort;
        private FncSelector fncLong;

        private DoipTable mTable;
        private TTDeviceList<int, TTSensor> mSensorZones;
        /// <summary>
        /// Starts true. FncShort_Changed and FncLong_Changed read it on every change, so clearing
        /// it keeps the events silent without stopping the stored keys from updating.
        /// </summary>
        private bool mDataChangedByUser = true;
        private Functions mParentFnc;
        private int mParentIndex;
        // The device each set pointed at when it was last reported; a set that points at another
        // device is reported as new.
        private string mShortDevice = "";
        private string mLongDevice = "";

        public DualFncSelector()
        {
            lblShort = new Label();
            lblLong = new Label();
            fncShort = new FncSelector();
            fncLong = new FncSelector();
            // Layout is suspended while the four docked controls are set up and added, so the
            // control lays them out once.
            SuspendLayout();
            lblShort.AutoSize = false;
            lblShort.Height = 18;
            lblShort.Dock = DockStyle.Top;
            fncShort.Dock = DockStyle.Top;
            fncShort.LayOut = "SingleLine";
            fncShort.FncSelectorMode = FncSelectorMode.Short;
            lblLong.AutoSize = false;
            lblLong.Height = 18;
            lblLong.Dock = DockStyle.Top;
            fncLong.Dock = DockStyle.Top;
            fncLong.LayOut = "SingleLine";
            fncLong.FncSelectorMode = FncSelectorMode.Long;
            // Docked controls stack in reverse order of adding.
            Controls.Add(fncLong);
            Controls.Add(lblLong);
            Controls.Add(fncShort);
            Controls.Add(lblShort);
            ResumeLayout(false);
            // The press captions are the default; only SetLayout switches them to the edge
            // captions.
            SetCaptions(false);

            // Both selectors share these handlers; the sender argument tells which one fired.
            foreach (FncSelector selector in new[] { fncShort, fncLong })
            {
                selector.New_Button_Clicked += Selector_New_Button_Clicked;
                selector.Edit_Button_Clicked += Selector_Edit_Button_Clicked;
                selector.TableChanged += Selector_TableChanged;
                selector.InterfaceNeedsToBeAdded += Selector_InterfaceNeedsToBeAdded;
            }
            // Each selector gets its own Changed handler because each compares against its own
            // stored key.
            fncShort.Changed += FncShort_Changed;
            fncLong.Changed += FncLong_Changed;
        }

        #region properties

        /// <summary>
        /// Null is accepted (as the designer sets it) and leaves the lists empty.
        /// </summary>
        public DoipTable Table
        {
            get { return mTable; }
            set
            {
                mTable = value;
                // On null the selectors are not touched and keep whatever setTables last gave
                // them.
                if (mTable != null)
                {
                    fncShort.setTables(mTable);
                    fncLong.setTables(mTable);
                }
            }
        }

        public TTFncSet ShortTTFncSet
        {
            get { return fncShort.GetTTFncSet(); }
            set
            {
                fncShort.setFncSet(value);
                // The key is read back from the selector after setFncSet, so it matches what the
                // selector holds. A later Changed event that keeps the same function, central unit
                // and load then reports isNew false.
                mShortDevice = GetDevice(ShortTTFncSet);
            }
        }

        public TTFncSet LongTTFncSet
        {
            get { return fncLong.GetTTFncSet(); }
            set
            {
                fncLong.setFncSet(value);
                mLongDevice = GetDevice(LongTTFncSet);
            }
        }

        public bool DataChangedByUser
        {
            get { return mDataChangedByUser; }
            set { mDataChangedByUser = value; }
        }

        /// <summary>
        /// The sensor zones the form edits; the lists are filled again so new zones show.
        /// </summary>
        public TTDeviceList<int, TTSensor> SensorZones
        {
            get { return mSensorZones; }
            set
            {
                mSensorZones = value;
                // Reassigning the field's own value reruns setTables on both selectors.
                // mSensorZones itself is not passed to them here, and with a null table nothing is
                // refilled.
                Table = mTable;
            }
        }

        public Functions ParentFnc
        {
            get { return mParentFnc; }
            set
            {
                mParentFnc = value;
                // The enum goes to the selectors as its integer value.
                fncShort.setParentFnc((int)value);
                fncLong.setParentFnc((int)value);
            }
        }

        /// <summary>
        /// The index of the short set; the long set has the next index.
        /// </summary>
        public int ParentIndex
        {
            get { return mParentIndex; }
            set
            {
                mParentIndex = value;
                fncShort.setParentIndex(value);
                // For example, ParentIndex 4 gives the short selector 4 and the long selector 5.
                fncLong.setParentIndex(value + 1);
            }
        }

        public int ParentOption
        {
            // Only the short selector is read. Both get the same value from the setter, so they
            // agree unless one is set on its own.
            get { return fncShort.mParentOpt; }
            set
            {
                fncShort.setParentOpt(value);
                fncLong.setParentOpt(value);
            }
        }

        public BusAdres ParentBusAddress
        {
            get { return fncShort.mParentBusAddress; }
            set
            {
                fncShort.mParentBusAddress = value;
                fncLong.mParentBusAddress = value;
            }
        }

        /// <summary>
        /// Only the short selector can be disabled through this control.
        /// </summary>
        public bool EnableShortFncSelector
        {
            get { return fncShort.Enabled; }
            set { fncShort.Enabled = value; }
        }

        public bool ShowShort
        {
            get { return fncShort.Visible; }
            set
            {
                // The caption is hidden together with its selector, so no empty caption is left in
                // the stack.
                fncShort.Visible = value;
                lblShort.Visible = value;
            }
        }

        public bool ShowLong
        {
            get { return fncLong.Visible; }
            set
            {
                fncLong.Visible = value;
                lblLong.Visible = value;
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Edge triggered (bistable) inputs act on the closing and the opening edge instead of a
        /// short and a long press.
        /// </summary>
        public void SetLayout(InputInterface inputInterface, bool edgeTriggered)
        {
            // A null interface leaves the bus address as it was; the captions are still set.
            if (inputInterface != null)
            {
                ParentBusAddress = inputInterface.Address;
            }
            SetCaptions(edgeTriggered);
        }

        /// <summary>
        /// A set whose item is no longer in the table is cleared.
        /// </summary>
        public void CheckFunctionSets()
        {
            if (mTable == null)
            {
                return;
            }
            // The tables are pushed again first, so the load combos reflect the current table
            // before their selection is checked.
            Table = mTable;
            // A set that names a device while its load combo found no item is replaced by an empty
            // set.
            if (ShortTTFncSet.HasDevice() && fncShort.cmbLoad.SelectedItem == null)
            {
                ShortTTFncSet = new TTFncSet();
                // The handler is called by hand so that listeners hear of the cleared set. The
                // setter has already stored the cleared key, so the report carries isNew false.
                FncShort_Changed(fncShort);
            }
            if (LongTTFncSet.HasDevice() && fncLong.cmbLoad.SelectedItem == null)
            {
                LongTTFncSet = new TTFncSet();
                FncLong_Changed(fncLong);
            }
        }

        public bool HasDevice()
        {
            return ShortTTFncSet.HasDevice() || LongTTFncSet.HasDevice();
        }

        private void SetCaptions(bool edgeTriggered)
        {
            lblShort.Text = edgeTriggered ? "Closing edge" : "Short press";
            lblLong.Text = edgeTriggered ? "Opening edge" : "Long press";
        }

        #endregion

        #region selector events

        private static string GetDevice(TTFncSet fncSet)
        {
            // Only function, central unit and load form the key. For example, mFnc 6, mCentrale 1
            // and Load 3 give "6/1/3". A change to any other part of the set leaves the key the
            // same.
            return fncSet.mFnc + "/" + fncSet.mCentrale + "/" + fncSet.Load;
        }

        private void FncShort_Changed(FncSelector sender)
        {
            string device = GetDevice(ShortTTFncSet);
            bool isNew = device != mShortDevice;
            // The key is stored even when nothing is reported, so a change made while
            // DataChangedByUser is false is not reported as new later.
            mShortDevice = device;
            if (mDataChangedByUser)
            {
                // Both sets are passed whichever one changed, so a listener can store the pair in
                // one step.
                ShortFncSetChangedEvent?.Invoke(ShortTTFncSet, LongTTFncSet, isNew);
            }
        }

        private void FncLong_Changed(FncSelector sender)
        {
            string device = GetDevice(LongTTFncSet);
            bool isNew = device != mLongDevice;
            mLongDevice = device;
            if (mDataChangedByUser)
            {
                LongFncSetChangedEvent?.Invoke(ShortTTFncSet, LongTTFncSet, isNew);
            }
        }

        private void Selector_New_Button_Clicked(FncSelector sender)
        {
            fncSelector_New_Button_Clicked(sender);
        }

        private void Selector_Edit_Button_Clicked(FncSelector sender)
        {
            fncSelector_Edit_Button_Clicked(sender);
        }

        private void Selector_TableChanged(FncSelector sender)
        {
            fncSelector_TableChanged(sender);
        }

        private void Selector_InterfaceNeedsToBeAdded(FncSelector sender)
        {
            // Unlike the change events, this is raised whatever DataChangedByUser holds.
            InterfaceNeedsToBeAddedEvent?.Invoke(sender);
        }

        #endregion
    }
}
