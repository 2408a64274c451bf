/*
 * A WinForms control that edits one TTFncSet: a function code picked in one combo box, an item
 * (load and central unit) picked in a second, plus action, level and a condition toggle. setTables
 * and setFncSet supply the table and the set. FillFunctions lists the codes, ShowFncSet copies the
 * set into the controls, and FillItems asks FillFunctionItems (and through it FillScenarioItems or
 * FillDigitalInputItems) for the items of the chosen code, while ArrangeControls lays out the
 * visible parts. The parent function, option and index narrow what FillFunctionItems offers, so
 * each setter for them refills the item list. The control handlers write user changes back into
 * mFncSet and raise Changed, and the mFilling flag stops refills done from code from raising it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.classes;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.doip.service;
using be.cyladex.nbtfile.interfaces;
using be.cyladex.nbtbase.usercontrols;

namespace be.cyladex.nbtfile.usercontrols
{
    /// <summary>
    /// Chooses one function set: a function (kind of device or function), the item of that kind
    /// (load and central unit), its action and level. The items offered for a function are
    /// collected by FillFunctionItems; the parent function, option and index say what the set is
    /// chosen for. LayOut picks which parts are shown: "normal" (two rows), "SingleLine",
    /// "LoadOnly", "LoadOnlyFill" (only the item list), "Condition" and "Condition_Like" (with the
    /// condition), "Service" (no level), "GMD" and "SensorLevel" (item and level only).
    /// </summary>
    public partial class FncSelector : UserControl
    {
        /// <summary>
        /// Height of the combo and value boxes; the second row of the two-row layout starts at
        /// ROW_HEIGHT + 2, so 27 pixels down.
        /// </summary>
        private const int ROW_HEIGHT = 25;

        /// <summary>
        /// The table manager the selectors of the program share.
        /// </summary>
        public static IDoipTableManager DoipTableManager;

        /// <summary>
        /// The central unit shown in the main window; thermostats are listed for this unit.
        /// </summary>
        public static int mCentrale = 1;

        /// <summary>
        /// The function being edited by the form that hosts this selector. It is left out of the
        /// items, so a function cannot point at itself.
        /// </summary>
        public TTDevice mFunction;

        /// <summary>
        /// Changed comes through RaiseChanged after the user alters the set. TableChanged follows
        /// the New or Edit handlers once the host has had its turn, so other selectors can reload.
        /// The two button events leave the actual creating and editing to the host.
        /// </summary>
        public event FncSelectorHandler Changed;
        public event FncSelectorHandler TableChanged;
        public event FncSelectorHandler New_Button_Clicked;
        public event FncSelectorHandler Edit_Button_Clicked;

        /// <summary>
        /// Raised when the parent interface is not in the table yet while a set for it is asked.
        /// </summary>
        internal event FncSelectorHandler InterfaceNeedsToBeAdded;

        /// <summary>The table the items come from.</summary>
        internal DoipTable mTable;
        /// <summary>The function set shown and edited.</summary>
        internal TTFncSet mFncSet = new TTFncSet();
        /// <summary>The list of items (loads) of the chosen function.</summary>
        internal ComboBox cmbLoad;
        /// <summary>The parent function.</summary>
        internal int mParentFnc;
        /// <summary>The parent option.</summary>
        internal int mParentOpt;
        /// <summary>The parent index: which part of the parent function this selector sets.</summary>
        internal int mParentIndex;
        /// <summary>The bus address of the parent interface.</summary>
        internal BusAdres mParentBusAddress;

        /// <summary>
        /// The entries are CmbObject values whose Index is the function code; index 0 is the "-"
        /// entry for no function.
        /// </summary>
        private ComboBox cmbFunction;
        private NumericUpDown nudAction;
        private NumericUpDown nudLevel;
        private Button btnCondition;
        private Button btnNew;
        private Button btnEdit;

        /// <summary>
        /// A name that matches no case in ArrangeControls falls to its default branch, the same
        /// two-row layout as "normal".
        /// </summary>
        private string mLayOut = "normal";
        /// <summary>
        /// Level and delay share nudLevel: ArrangeControls reads mLevelVisible for the dimmed codes
        /// 2 and 217 and mDelayVisible for every other code.
        /// </summary>
        private bool mLevelVisible = true;
        private bool mDelayVisible = true;
        private bool mColorVisible = true;
        /// <summary>
        /// Only decides whether nudLevel is enabled for codes 2 and 217; for other codes the box
        /// stays enabled whatever this holds.
        /// </summary>
        private bool mFadeEnabled = true;
        /// <summary>
        /// Read by the general sensor branch of FillFunctionItems, where short mode lets parent 100
        /// with option 51 list every sensor.
        /// </summary>
        private FncSelectorMode mFncSelectorMode;
        // Set while the controls are filled from code, so no Changed event is raised.
        private bool mFilling;

        public FncSelector()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the child controls exist; ArrangeControls returns
            // early whenever cmbFunction is still null.
            ArrangeControls();
        }

        #region public properties

        public string LayOut
        {
            get { return mLayOut; }
            set
            {
                // A null layout is stored as "normal", so the getter never returns null.
                mLayOut = value == null ? "normal" : value;
                // The new layout takes effect at once; no separate refresh call is needed.
                ArrangeControls();
            }
        }

        public bool LevelVisible
        {
            get { return mLevelVisible; }
            set
            {
                mLevelVisible = value;
                ArrangeControls();
            }
        }

        /// <summary>
        /// The level box also serves as the time (delay) for functions that are not dimmed; this
        /// shows it for those functions.
        /// </summary>
        public bool DelayVisible
        {
            get { return mDelayVisible; }
            set
            {
                mDelayVisible = value;
                ArrangeControls();
            }
        }

        /// <summary>
        /// Offers the colour (RGB) functions in the function list.
        /// </summary>
        public bool ColorVisible
        {
            get { return mColorVisible; }
            set
            {
                mColorVisible = value;
                // The function list is rebuilt because FillFunctions adds or skips code 217 by
                // this flag; it then shows the set again.
                FillFunctions();
            }
        }

        /// <summary>
        /// Lets the level (fade level) of dimmed functions be changed.
        /// </summary>
        public bool FadeEnabled
        {
            get { return mFadeEnabled; }
            set
            {
                mFadeEnabled = value;
                // ShowFncSet ends in ArrangeControls, which applies this flag to nudLevel.Enabled.
                ShowFncSet();
            }
        }

        /// <summary>
        /// Whether this selector sets the short or the long press of a button.
        /// </summary>
        public FncSelectorMode FncSelectorMode
        {
            get { return mFncSelectorMode; }
            // Unlike the parent setters this does not refill the items, so a sensor list already
            // shown keeps its entries until the next FillItems.
            set { mFncSelectorMode = value; }
        }

        #endregion

        #region public methods

        public void setTables(DoipTable table)
        {
            mTable = table;
            // Rebuilding the codes also reshows the set and refills the items, since the table
            // decides which codes have a list.
            FillFunctions();
        }

        public void setFncSet(TTFncSet fncSet)
        {
            // A null set becomes an empty TTFncSet, so the other methods can read mFncSet without
            // a null check.
            mFncSet = fncSet == null ? new TTFncSet() : fncSet;
            // FillFunctions rather than ShowFncSet runs, so the code list is rebuilt against the
            // current table before the new set is selected in it.
            FillFunctions();
        }

        public void setFncSet(FncSet fncSet)
        {
            // Narrows the FncSet values into the byte, short and byte fields of TTFncSet; a null
            // argument throws on the first member call.
            TTFncSet set = new TTFncSet((byte)fncSet.GetFnc(), (short)fncSet.GetLd(), (byte)fncSet.mCen);
            // The option is copied on its own because the constructor takes only function, load
            // and central unit.
            set.mOpt = (byte)fncSet.GetOpt();
            setFncSet(set);
        }

        public TTFncSet GetTTFncSet()
        {
            // Returns the live set, not a copy: changes made through it alter the selector's state
            // but are not shown until setFncSet or another refill runs.
            return mFncSet;
        }

        public FncSet GetFncSet()
        {
            // Builds a fresh FncSet on each call, so the caller's copy does not follow later edits
            // in the selector.
            FncSet fncSet = new FncSet(mFncSet.mFnc, mFncSet.Load, mFncSet.mCentrale);
            fncSet.SetOpt(mFncSet.mOpt);
            return fncSet;
        }

        public void setParentFnc(int fnc)
        {
            mParentFnc = fnc;
            // Parent function, option and index steer the branches of FillFunctionItems, so each
            // of these setters refills the item list right away.
            FillItems();
        }

        public void setParentOpt(int opt)
        {
            mParentOpt = opt;
            FillItems();
        }

        public void setParentIndex(int index)
        {
            mParentIndex = index;
            FillItems();
        }

        /// <summary>
        /// True when the serial type has a code for the action.
        /// </summary>
        public bool IsSerialActionKnown(Actions action, SerialType serialType)
        {
            // A null serial type counts as unknown instead of throwing.
            return serialType != null && serialType.GetOtherCodeForAction(action) != null;
        }

        /// <summary>
        /// True when the source type has a code for the action on this source's number.
        /// </summary>
        public bool IsSourceActionKnown(Actions action, TTAudioSource source, SerialTypeSource serialTypeSource)
        {
            // source must not be null once serialTypeSource is set, because its mNrOnDev is read;
            // a null serialTypeSource short-circuits before that.
            return serialTypeSource != null && serialTypeSource.GetSourceCodeForAction(action, source.mNrOnDev, false) != null;
        }

        /// <summary>
        /// One item per entry of the list, with the chosen function and the entry's key as load;
        /// devices bring their room, icon and central unit along.
        /// </summary>
        public List<SortItem> ListToSortItemConvertor<T>(IEnumerable<KeyValuePair<int, T>> list)
        {
            List<SortItem> items = new List<SortItem>();
            // A null list gives an empty result instead of throwing.
            if (list == null)
            {
                return items;
            }
            foreach (KeyValuePair<int, T> entry in list)
            {
                // Entries that are not a TTDevice get central unit 0 and no room or icon; devices
                // that are not screen devices get room and icon 0 but keep their central unit.
                TTDevice device = entry.Value as TTDevice;
                TTScreenDevice screenDevice = device as TTScreenDevice;
                // Every item takes mFncSet.mFnc as its code, whatever code the list belongs to.
                SortItem item = device == null
                    ? new SortItem((int)this.mFncSet.mFnc, entry.Key, 0)
                    : new SortItem((int)this.mFncSet.mFnc, entry.Key, screenDevice == null ? 0 : screenDevice.Room, screenDevice == null ? 0 : screenDevice.Icon, (int)device.Centrale);
                // The device is kept on the item so that FilterSortItems can drop mFunction by
                // reference.
                item.Device = device;
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Leaves out the function being edited and items that occur twice.
        /// </summary>
        public List<SortItem> FilterSortItems(List<SortItem> items)
        {
            // The first item for each (Fnc, Load, Centrale) triple is kept and later ones are
            // dropped; for example, two sensor items (20, 5, 1) leave only the first.
            List<SortItem> result = new List<SortItem>();
            foreach (SortItem item in items)
            {
                // Reference comparison: another object with the same content as mFunction is still
                // kept, and items without a device are never dropped here.
                if (mFunction != null && ReferenceEquals(item.Device, mFunction))
                {
                    continue;
                }
                if (result.Exists(x => x.Fnc == item.Fnc && x.Load == item.Load && x.Centrale == item.Centrale))
                {
                    continue;
                }
                result.Add(item);
            }
            return result;
        }

        #endregion

        #region filling and showing

        /// <summary>
        /// Function 0 (none) first, then every function the selector handles itself and every one
        /// the table holds a list for.
        /// </summary>
        private void FillFunctions()
        {
            // mFilling suppresses Changed while Items.Clear and Add fire selection events; the
            // finally resets it even when a lookup throws.
            mFilling = true;
            try
            {
                cmbFunction.Items.Clear();
                // Index 0 stands for no function; ShowFncSet selects it for a set whose code is 0.
                cmbFunction.Items.Add(new CmbObject(0, "-"));
                ShortNames names = new ShortNames();
                // Codes 1 to 254 are probed, so 0 appears only as the entry above and 255 is never
                // offered.
                for (int fnc = 1; fnc < 255; fnc++)
                {
                    if (fnc == 217 && !mColorVisible)
                    {
                        continue;
                    }
                    // Codes in mOwnFunctions are listed even without a table, because
                    // FillFunctionItems builds their items itself; other codes need a non-null
                    // list from the table.
                    bool known = Array.IndexOf(mOwnFunctions, fnc) >= 0;
                    if (!known && mTable != null)
                    {
                        try
                        {
                            // A table that throws for a code is treated as not holding it, so one
                            // failing lookup does not stop the loop.
                            known = mTable.GetFunctionList((byte)fnc) != null;
                        }
                        catch (Exception)
                        {
                            known = false;
                        }
                    }
                    if (known)
                    {
                        // The Index carries the code for ShowFncSet and the selection handler; the
                        // text comes from GetFunctionName.
                        cmbFunction.Items.Add(new CmbObject(fnc, GetFunctionName(names, fnc)));
                    }
                }
            }
            finally
            {
                mFilling = false;
            }
            // Runs after mFilling is cleared; ShowFncSet sets its own flag, picks the set's code
            // in the new list and refills the items.
            ShowFncSet();
        }

        /// <summary>
        /// The functions FillFunctionItems and FillScenarioItems fill themselves.
        /// </summary>
        private static readonly int[] mOwnFunctions = { 1, 2, 6, 10, 14, 20, 22, 24, 30, 31, 51, 52, 53, 54, 55, 65, 66, 103, 119, 129, 216, 217, 218 };

        private static string GetFunctionName(ShortNames names, int fnc)
        {
            try
            {
                // An index outside FncShort or any other lookup failure is swallowed, and a null
                // or empty name also falls back to the number, so a code 240 without a short name
                // shows "240".
                string name = names.FncShort[fnc];
                if (!string.IsNullOrEmpty(name))
                {
                    return name;
                }
            }
            catch (Exception)
            {
            }
            return fnc.ToString();
        }

        /// <summary>
        /// Shows the function set in the controls.
        /// </summary>
        private void ShowFncSet()
        {
            mFilling = true;
            try
            {
                // The shown code comes from GetFunctionSelectorFunction, which may differ from
                // mFnc; the selection handlers compare against both.
                int fnc = mFncSet.GetFunctionSelectorFunction();
                // Clearing first leaves the combo empty when the code is not in the list, instead
                // of keeping the previous selection.
                cmbFunction.SelectedIndex = -1;
                for (int i = 0; i < cmbFunction.Items.Count; i++)
                {
                    if (((CmbObject)cmbFunction.Items[i]).Index == fnc)
                    {
                        cmbFunction.SelectedIndex = i;
                        break;
                    }
                }
                // NumericUpDown throws for values outside its Minimum and Maximum, so Act and Lvl
                // must lie within the ranges of the boxes.
                nudAction.Value = mFncSet.Act;
                nudLevel.Value = mFncSet.Lvl;
                btnCondition.Text = mFncSet.ConditionString;
            }
            finally
            {
                mFilling = false;
            }
            // Items are refilled after mFilling is reset, and FillItems sets the flag again
            // itself; ArrangeControls follows because visibility depends on the code and on
            // EnableCondition.
            FillItems();
            ArrangeControls();
        }

        /// <summary>
        /// Fills the item list for the chosen function and selects the set's own item.
        /// </summary>
        private void FillItems()
        {
            if (cmbLoad == null)
            {
                // Without an item list there is nothing to fill.
                return;
            }
            mFilling = true;
            try
            {
                // Clearing and enabling first give every branch a known start, including the ones
                // that disable the list, such as code 0.
                cmbLoad.Items.Clear();
                cmbLoad.Enabled = true;
                if (mTable == null)
                {
                    // Returning inside the try still runs the finally, so mFilling is reset even
                    // when there is no table.
                    return;
                }
                List<SortItem> items = new List<SortItem>();
                // Central unit 0 asks for the items of every unit; the returned centraleSelected
                // flag is not used here.
                FillFunctionItems(ref items, 0, Views.Normal);
                foreach (SortItem item in items)
                {
                    try
                    {
                        // If MakeString throws, the bare load number is shown instead, so one
                        // failing entry does not empty the list.
                        item.Text = mTable.MakeString(item.Fnc, item.Load, item.Centrale);
                    }
                    catch (Exception)
                    {
                        item.Text = item.Load.ToString();
                    }
                    cmbLoad.Items.Add(item);
                }
                foreach (SortItem item in items)
                {
                    // An item with central unit 0 matches whatever unit the set holds: a set with
                    // load 7 on unit 2 selects (Fnc, 7, 2) or (Fnc, 7, 0), whichever comes first.
                    if (item.Load == mFncSet.Load && (item.Centrale == mFncSet.mCentrale || item.Centrale == 0))
                    {
                        cmbLoad.SelectedItem = item;
                        break;
                    }
                }
                // Edit needs a real item: load -1 means none was chosen, and a load missing from
                // the list leaves SelectedItem null.
                btnEdit.Enabled = mFncSet.Load != -1 && cmbLoad.SelectedItem != null;
            }
            finally
            {
                mFilling = false;
            }
        }

        /// <summary>
        /// Places the parts the layout shows from left to right, in one or two rows; the item list
        /// takes the width that is left.
        /// </summary>
        private void ArrangeControls()
        {
            if (cmbFunction == null)
            {
                // Returns while the child controls do not exist yet.
                return;
            }
            // Codes 2 and 217 use nudLevel as a level, and every other code uses it as a delay,
            // hence the two visibility flags.
            bool dimmed = mFncSet.mFnc == 2 || mFncSet.mFnc == 217;
            bool level = dimmed ? mLevelVisible : mDelayVisible;
            // The defaults give one row with function, action and buttons; each case below only
            // turns parts off, except SensorLevel, which forces the level box on.
            bool showFunction = true, showAction = true, showCondition = false, showButtons = true, twoRows = false;
            switch (mLayOut)
            {
                case "SingleLine":
                case "GMD":
                    break;
                case "LoadOnly":
                    showAction = false;
                    level = false;
                    break;
                case "LoadOnlyFill":
                    showFunction = false;
                    showAction = false;
                    level = false;
                    break;
                case "Condition":
                    // The condition button appears only when the set allows a condition, so it can
                    // come and go as the set changes.
                    showCondition = mFncSet.EnableCondition;
                    break;
                case "Condition_Like":
                    break;
                case "Service":
                    level = false;
                    break;
                case "SensorLevel":
                    showFunction = false;
                    showAction = false;
                    showButtons = false;
                    level = true;
                    break;
                // Any other name, "normal" included, gives two rows.
                default:
                    twoRows = true;
                    break;
            }
            cmbFunction.Visible = showFunction;
            nudAction.Visible = showAction;
            nudLevel.Visible = level;
            // Enabled is set even while the box is hidden, so it is already right when a layout
            // shows the box again.
            nudLevel.Enabled = !dimmed || mFadeEnabled;
            btnCondition.Visible = showCondition;
            btnNew.Visible = showButtons;
            btnEdit.Visible = showButtons;

            // Example with SingleLine, width 400 and a non-dimmed code with the delay shown: the
            // function box sits at 0 and x becomes 113, the buttons at 346 and 373, the level at
            // 293 and the action at 240, and the item list at 113 with width 240 - 113 - 3 = 124.
            int x = 0;
            if (showFunction)
            {
                cmbFunction.SetBounds(x, 0, 110, ROW_HEIGHT);
                x += 113;
            }
            // The parts on the right are placed from the right edge inwards, each taking its width
            // plus a 3-pixel gap.
            int right = Width;
            if (showButtons)
            {
                right -= 2 * 27;
                btnNew.SetBounds(right, 0, 25, 23);
                btnEdit.SetBounds(right + 27, 0, 25, 23);
            }
            int y = 0, x2 = x;
            // In two rows the action, level and condition move to the second row, so the item list
            // can reach the buttons in the first row.
            if (twoRows)
            {
                y = ROW_HEIGHT + 2;
                x2 = 0;
            }
            else
            {
                if (level)
                {
                    right -= 53;
                    nudLevel.SetBounds(right, 0, 50, ROW_HEIGHT);
                }
                if (showAction)
                {
                    right -= 53;
                    nudAction.SetBounds(right, 0, 50, ROW_HEIGHT);
                }
                if (showCondition)
                {
                    right -= 83;
                    btnCondition.SetBounds(right, 0, 80, 23);
                }
            }
            // The item list fills from x to the rightmost placed part, and is never narrower than
            // 40 pixels even when the control is too small.
            cmbLoad.SetBounds(x, 0, Math.Max(40, right - x - 3), ROW_HEIGHT);
            if (twoRows)
            {
                if (showAction)
                {
                    nudAction.SetBounds(x2, y, 50, ROW_HEIGHT);
                    x2 += 53;
                }
                if (level)
                {
                    nudLevel.SetBounds(x2, y, 50, ROW_HEIGHT);
                    x2 += 53;
                }
                // In the second row the condition button is placed after the action and the level,
                // whether or not it is visible.
                btnCondition.SetBounds(x2, y, 80, 23);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The item list width depends on Width, so every resize lays the control out again.
            ArrangeControls();
        }

        private void RaiseChanged()
        {
            // Handlers also fire while code fills the controls; only user changes reach the
            // Changed listeners.
            if (!mFilling)
            {
                Changed?.Invoke(this);
            }
        }

        #endregion

        #region control events

        private void cmbFunction_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores selections made while filling and the reset to -1 done by ShowFncSet.
            if (mFilling || cmbFunction.SelectedItem == null)
            {
                return;
            }
            byte fnc = (byte)((CmbObject)cmbFunction.SelectedItem).Index;
            // Picking the code already shown does nothing, so the chosen item is kept.
            if (fnc == mFncSet.GetFunctionSelectorFunction())
            {
                return;
            }
            mFncSet.mFnc = fnc;
            // Load -1 means no item, so an item number from the previous code is not carried over,
            // and Edit stays disabled until an item is picked.
            mFncSet.Load = -1;
            // ShowFncSet refills the items for the new code before the listeners hear of the
            // change.
            ShowFncSet();
            RaiseChanged();
        }

        private void cmbLoad_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The "as" cast yields null when the list has no selection, and that case returns
            // below.
            SortItem item = cmbLoad.SelectedItem as SortItem;
            if (mFilling || item == null)
            {
                return;
            }
            // Some functions list their items under another code (a sensor as 20, a source as
            // 119); the set takes the item's code.
            if (item.Fnc != mFncSet.mFnc && item.Fnc != mFncSet.GetFunctionSelectorFunction())
            {
                // For example, case 119 lists other devices as code 129, so picking one of them
                // sets mFnc to 129.
                mFncSet.mFnc = (byte)item.Fnc;
            }
            // The load is narrowed to short and the central unit to byte to fit the fields of the
            // set.
            mFncSet.Load = (short)item.Load;
            mFncSet.mCentrale = (byte)item.Centrale;
            // A picked item is always editable, matching the rule that FillItems applies.
            btnEdit.Enabled = true;
            RaiseChanged();
        }

        private void nudAction_ValueChanged(object sender, EventArgs e)
        {
            if (mFilling)
            {
                return;
            }
            // The explicit decimal-to-byte conversion throws for values outside 0 to 255, so the
            // range of the box must stay within a byte.
            mFncSet.Act = (byte)nudAction.Value;
            // The condition text depends on the set, so it is redrawn after the action changes,
            // and ArrangeControls reads EnableCondition again for the Condition layout.
            btnCondition.Text = mFncSet.ConditionString;
            ArrangeControls();
            RaiseChanged();
        }

        private void nudLevel_ValueChanged(object sender, EventArgs e)
        {
            if (mFilling)
            {
                return;
            }
            mFncSet.Lvl = (byte)nudLevel.Value;
            RaiseChanged();
        }

        /// <summary>
        /// Mono's NumericUpDown leaves one keystroke typed after its text was set to the text it
        /// showed unparsed (the keystroke only ends that change), so a value box that is left has
        /// its typed text set again for the box to take it and raise ValueChanged.
        /// </summary>
        private void nud_Leave(object sender, EventArgs e)
        {
            NumericUpDown box = (NumericUpDown)sender;
            string typed = box.Text;
            // Clearing first makes the next assignment a real change of text, which the box then
            // handles as new input.
            box.Text = "";
            box.Text = typed;
        }

        private void btnCondition_Click(object sender, EventArgs e)
        {
            // Each click moves the set on to its next condition, and the button then shows that
            // condition's text.
            mFncSet.NextCondtion();
            btnCondition.Text = mFncSet.ConditionString;
            RaiseChanged();
        }

        /// <summary>
        /// The host makes the new function; the lists are then filled again and the other
        /// selectors are told through TableChanged.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            // The host handles New before this call returns; only afterwards are codes and items
            // rebuilt, because a new function may give the table a list for a code it did not hold
            // before.
            New_Button_Clicked?.Invoke(this);
            setTables(mTable);
            TableChanged?.Invoke(this);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // Without a chosen item there is nothing to edit, and the host is not called.
            if (mFncSet.Load == -1)
            {
                return;
            }
            Edit_Button_Clicked?.Invoke(this);
            setTables(mTable);
            TableChanged?.Invoke(this);
        }

        #endregion

        /// <summary>
        /// Fills l_Item for the code that GetFunctionSelectorFunction gives and narrows it with
        /// FilterSortItems. l_Item is passed by ref because several branches replace the list
        /// rather than add to it, and the caller must see the replacement; branches that add keep
        /// whatever the caller passed. Returns true only when a non-zero central unit was applied,
        /// in the scenario branch or in the general sensor branch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool FillFunctionItems(ref List<SortItem> l_Item, int centrale, Views pViewForTT26)
        {
            bool centraleSelected = false;
            try
            {
                this.mFncSet.GetFunctionSelectorFunction();
                // Every branch keys on the selector code, while the items mostly carry
                // mFncSet.mFnc or a fixed code of their own.
                byte b = this.mFncSet.GetFunctionSelectorFunction();
                switch (b)
                {
                    // FillItems has already cleared the list; code 0 only disables it here.
                    case 0:
                        this.cmbLoad.Text = "";
                        this.cmbLoad.Enabled = false;
                        break;
                    case 1:
                    case 2:
                    case 6:
                    case 55:
                    case 103:
                    {
                        // A centrale of 0 means no unit was chosen. Mode 6 then falls back to the
                        // unit stored in mFncSet, and every other mode walks all units.
                        if (centrale == 0)
                        {
                            if (this.mParentFnc == 6)
                            {
                                l_Item = FillScenarioItems(l_Item, this.mFncSet.mCentrale);
                            }
                            else
                            {
                                // Units are numbered from 1 to centrales.Count, and the items of
                                // each unit are appended in turn.
                                for (int i = 1; i <= this.mTable.centrales.Count; i++)
                                {
                                    l_Item = FillScenarioItems(l_Item, i);
                                }
                            }
                        }
                        else
                        {
                            // A given unit fills only that unit and marks the result as
                            // unit-specific.
                            l_Item = FillScenarioItems(l_Item, centrale);
                            centraleSelected = true;
                        }
                        break;
                    }
                    case 22:
                    {
                        // Without parent 20 every fan coil is listed; with it, only those
                        // supporting the mode in mParentOpt are copied into a fresh list.
                        var tempFunctions = this.mTable.fanCoilFunctions;
                        if (this.mParentFnc == 20)
                        {
                            tempFunctions = new TTDeviceList<int, TTFanCoil>();
                            foreach (var hPKeys3 in 
                                    this.mTable.fanCoilFunctions)
                            {
                                if (hPKeys3.Value.SupportsMode(this.mParentOpt))
                                {
                                    tempFunctions.Add(hPKeys3.Key, hPKeys3.Value);
                                }
                            }
                        }
                        l_Item = this.ListToSortItemConvertor(tempFunctions);
                        break;
                    }
                    case 24:
                        // Sensors of sensor type 106 are listed under code 20, so picking one
                        // makes the set's code 20 through cmbLoad_SelectedIndexChanged.
                        for (int i7 = 0; i7 < this.mTable.sensors.Count; i7++)
                        {
                            TTSensor x9 = this.mTable.sensors.Values[i7];
                            if (x9.GetSensType() == 106)
                            {
                                l_Item.Add(new SortItem(20, (int)x9.Load, (int)x9.Centrale));
                            }
                        }
                        break;
                    case 217:
                    {
                        // RGB dimmers are appended with their room and icon; keys and values of
                        // the sorted list are read by position.
                        int i = 0;
                        while (i < this.mTable.rgbDimmers.Count)
                        {
                            l_Item.Add(new SortItem((int) this.mFncSet.mFnc, this.mTable.rgbDimmers.Keys[i],
                                this.mTable.rgbDimmers.Values[i].Room, this.mTable.rgbDimmers.Values[i].Icon,
                                (int)this.mTable.rgbDimmers.Values[i].Centrale));
                            i++;
                        }
                        break;
                    }
                    case 10:
                    {
                        // General moods start a fresh list, dropping anything the caller passed.
                        l_Item = new List<SortItem>();
                        int i = 0;
                        while (i < this.mTable.generalmoods.Count)
                        {
                            TTGeneralMood s12 = this.mTable.generalmoods.Values[i];
                            l_Item.Add(new SortItem((int) this.mFncSet.mFnc, this.mTable.generalmoods.Keys[i],
                                s12.Room, s12.Icon, (int)s12.Centrale));
                            i++;
                        }
                        break;
                    }
                    case 31:
                    case 66:
                    {
                        for (int i = 0; i < this.mTable.audiozones.Count; i++)
                        {
                            // Audio zones use the zone's own Load, not the table key, as item
                            // number.
                            l_Item.Add(new SortItem((int) this.mFncSet.mFnc, (int)this.mTable.audiozones.Values[i].Load,
                                (int)this.mTable.audiozones.Values[i].Centrale));
                        }
                        break;
                    }
                    case 119:
                    case 129:
                    {
                        // Other devices are listed as code 129 only when their serial device type
                        // has a code for at least one of actions 1 to 40; devices with blank names
                        // are skipped.
                        for (int i = 0; i < this.mTable.otherdevices.Count; i++)
                        {
                            if (this.mTable.otherdevices.Values[i].Name.Trim() != "")
                            {
                                bool IRtableknown = false;
                                int key = this.mTable.otherdevices.Keys[i];
                                TTSerialDevice spd = null;
                                // Only the first interface whose mOtherDevs holds the key is
                                // searched; the break after it ends the search there even when
                                // none of its outputs has the device.
                                foreach (InputInterface ooLQ in this.mTable.iinterfaces.Values)
                                {
                                    if (ooLQ.mOtherDevs.ContainsKey(key))
                                    {
                                        foreach (SerialOutput output in ooLQ.mIRtable.mOutputs)
                                        {
                                            foreach (TTSerialDevice dev in output.mDevices)
                                            {
                                                if (dev.mOtherDevice == key)
                                                {
                                                    spd = dev;
                                                    break;
                                                }
                                            }
                                            if (spd != null) break;
                                        }
                                        break;
                                    }
                                }
                                if (spd != null)
                                {
                                    // The brand and type of the found serial device select its
                                    // type in SerialLibrary; a failing lookup throws, and the
                                    // catch at the end then leaves an empty list.
                                    var serialType = SerialLibrary.mSerialBrands[spd.mBrand].mTypes[spd.mType];
                                    // Stops at the first action that has a code, since one known
                                    // action is enough.
                                    for (int action = 1; action <= 40; action++)
                                    {
                                        IRtableknown = this.IsSerialActionKnown((Actions) action, serialType);
                                        if (IRtableknown) break;
                                    }
                                }
                                if (IRtableknown)
                                {
                                    l_Item.Add(new SortItem(129,
                                        (int)this.mTable.otherdevices.Values[i].Load,
                                        (int)this.mTable.otherdevices.Values[i].Centrale));
                                }
                            }
                        }
                        // Audio sources follow the same pattern under code 119: the interface is
                        // matched by the source's own hash code in mAudSources, and the serial
                        // device by the table key in its mSources.
                        for (int i = 0; i < this.mTable.Audsources.Count; i++)
                        {
                            if (this.mTable.Audsources.Values[i].Name.Trim() != "")
                            {
                                bool IRtableknown = false;
                                int key = this.mTable.Audsources.Keys[i];
                                var audSource = this.mTable.Audsources.Values[i];
                                TTSerialDevice spd = null;
                                foreach (InputInterface ooLQ in this.mTable.iinterfaces.Values)
                                {
                                    if (ooLQ.mAudSources.ContainsKey(audSource.GetHashCode()))
                                    {
                                        foreach (SerialOutput output in ooLQ.mIRtable.mOutputs)
                                        {
                                            foreach (TTSerialDevice dev in output.mDevices)
                                            {
                                                if (dev.mSources.Contains(key))
                                                {
                                                    spd = dev;
                                                    break;
                                                }
                                            }
                                            if (spd != null) break;
                                        }
                                        break;
                                    }
                                }
                                if (spd != null)
                                {
                                    var serialTypeSource =
                                        SerialLibrary.mSerialBrands[spd.mBrand].mTypes[spd.mType] as SerialTypeSource;
                                    // A type that is not a source type cannot be asked for source
                                    // codes, so that source is skipped.
                                    if (serialTypeSource == null) continue;
                                    // A fixed series of actions is tried in order until one is
                                    // known for this source's number.
                                    IRtableknown = this.IsSourceActionKnown((Actions) 88, audSource,
                                        serialTypeSource);
                                    if (!IRtableknown) IRtableknown = this.IsSourceActionKnown((Actions) 89, audSource, serialTypeSource);
                                    if (!IRtableknown) IRtableknown = this.IsSourceActionKnown((Actions) 53, audSource, serialTypeSource);
                                    if (!IRtableknown) IRtableknown = this.IsSourceActionKnown((Actions) 58, audSource, serialTypeSource);
                                    if (!IRtableknown) IRtableknown = this.IsSourceActionKnown((Actions) 78, audSource, serialTypeSource);
                                    if (!IRtableknown) IRtableknown = this.IsSourceActionKnown((Actions) 79, audSource, serialTypeSource);
                                    if (!IRtableknown) IRtableknown = this.IsSourceActionKnown((Actions) 80, audSource, serialTypeSource);
                                    if (!IRtableknown) IRtableknown = this.IsSourceActionKnown((Actions) 81, audSource, serialTypeSource);
                                    if (!IRtableknown) IRtableknown = this.IsSourceActionKnown((Actions) 82, audSource, serialTypeSource);
                                    if (!IRtableknown) IRtableknown = this.IsSourceActionKnown((Actions) 83, audSource, serialTypeSource);
                                    if (!IRtableknown) IRtableknown = this.IsSourceActionKnown((Actions) 84, audSource, serialTypeSource);
                                    if (!IRtableknown) IRtableknown = this.IsSourceActionKnown((Actions) 85, audSource, serialTypeSource);
                                    if (!IRtableknown) IRtableknown = this.IsSourceActionKnown((Actions) 86, audSource, serialTypeSource);
                                    if (!IRtableknown) IRtableknown = this.IsSourceActionKnown((Actions) 87, audSource, serialTypeSource);
                                    if (!IRtableknown) IRtableknown = this.IsSourceActionKnown((Actions) 18, audSource, serialTypeSource);
                                    if (!IRtableknown) IRtableknown = this.IsSourceActionKnown((Actions) 19, audSource, serialTypeSource);
                                    if (!IRtableknown) IRtableknown = this.IsSourceActionKnown((Actions) 20, audSource, serialTypeSource);
                                    if (!IRtableknown) IRtableknown = this.IsSourceActionKnown((Actions) 21, audSource, serialTypeSource);
                                    if (!IRtableknown) IRtableknown = this.IsSourceActionKnown((Actions) 22, audSource, serialTypeSource);
                                    if (!IRtableknown) IRtableknown = this.IsSourceActionKnown((Actions) 23, audSource, serialTypeSource);
                                    if (!IRtableknown) IRtableknown = this.IsSourceActionKnown((Actions) 24, audSource, serialTypeSource);
                                    if (!IRtableknown) IRtableknown = this.IsSourceActionKnown((Actions) 25, audSource, serialTypeSource);
                                    if (!IRtableknown) IRtableknown = this.IsSourceActionKnown((Actions) 26, audSource, serialTypeSource);
                                    if (!IRtableknown) IRtableknown = this.IsSourceActionKnown((Actions) 27, audSource, serialTypeSource);
                                }
                                if (IRtableknown)
                                {
                                    // The source's Load, not the table key, becomes the item
                                    // number.
                                    l_Item.Add(new SortItem(119, (int)audSource.Load,
                                        (int)audSource.Centrale));
                                }
                            }
                        }
                        break;
                    }
                    case 20:
                    case 65:
                    {
                        // Every sensor branch starts a fresh list; the parent function, option and
                        // index decide which sensors qualify.
                        l_Item = new List<SortItem>();
                        if (this.mParentFnc == 14 || (this.mParentFnc == 69 && this.mParentOpt == 1))
                        {
                            for (int i = 0; i < this.mTable.sensors.Count; i++)
                            {
                                var sensor = this.mTable.sensors.Values[i];
                                // Thermostats are chosen by the static mCentrale of the main
                                // window, not by the centrale argument.
                                if (sensor.IsThermostatOnCentralUnit(mCentrale))
                                {
                                    l_Item.Add(new SortItem((int) this.mFncSet.mFnc, this.mTable.sensors.Keys[i],
                                        (int)sensor.Centrale));
                                }
                            }
                            // For parent 69 with option 1 the list is shown but cannot be changed.
                            if (this.mParentFnc == 69 && this.mParentOpt == 1) this.cmbLoad.Enabled = false;
                        }
                        else if (this.mParentFnc == 12 && this.mParentIndex == 3)
                        {
                            foreach (var hPKeys8 in 
                                    this.mTable.sensors)
                            {
                                if (hPKeys8.Value.IsLightSensor())
                                {
                                    l_Item.Add(new SortItem(20, hPKeys8.Key,
                                        (int)hPKeys8.Value.Centrale));
                                }
                            }
                        }
                        else if (this.mParentFnc == 23)
                        {
                            foreach (var hPKeys10 in 
                                    this.mTable.sensors)
                            {
                                if (hPKeys10.Value.IsTemperatureSensor())
                                {
                                    l_Item.Add(new SortItem(20, hPKeys10.Key,
                                        (int)hPKeys10.Value.Centrale));
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < this.mTable.sensors.Count; i++)
                            {
                                TTSensor x13 = this.mTable.sensors.Values[i];
                                // && binds tighter than ||, so a sensor qualifies when it is
                                // controlled, in the designer view, under parent 1000, or under
                                // parent 100 with option 51 in short mode or with option 48 or 62.
                                if (x13.IsControlled() || pViewForTT26 == Views.DesigerSlotMachine ||
                                    this.mParentFnc == 1000 ||
                                    this.mParentFnc == 100 &&
                                    ((this.mParentOpt == 51 && this.FncSelectorMode == FncSelectorMode.Short) ||
                                     this.mParentOpt == 48 || this.mParentOpt == 62))
                                {
                                    // Central unit 0 stands for all units.
                                    if (x13.Centrale == centrale || centrale == 0)
                                    {
                                        l_Item.Add(new SortItem(20,
                                            this.mTable.sensors.Keys[i], (int)x13.Centrale));
                                    }
                                }
                                // Set inside the loop, so an empty sensor table leaves the result
                                // false even when a unit is given.
                                if (centrale != 0)
                                {
                                    centraleSelected = true;
                                }
                            }
                        }
                        break;
                    }
                    case 14:
                    {
                        l_Item = new List<SortItem>();
                        // Loads 0 to 5 are always offered, on the given central unit.
                        for (int i14 = 0; i14 < 6; i14++)
                        {
                            l_Item.Add(new SortItem((int) this.mFncSet.mFnc, i14, centrale));
                        }
                        // Parent 100 adds loads 121 and 122, and load 51 as well under option 51.
                        if (this.mParentFnc == 100)
                        {
                            l_Item.Add(new SortItem((int) this.mFncSet.mFnc, 121, centrale));
                            l_Item.Add(new SortItem((int) this.mFncSet.mFnc, 122, centrale));
                            if (this.mParentOpt == 51)
                            {
                                l_Item.Add(new SortItem((int) this.mFncSet.mFnc, 51, centrale));
                            }
                        }
                        break;
                    }
                    case 54:
                    {
                        // In the designer view only messages of type 1 are offered, on central
                        // unit 0.
                        if (pViewForTT26 == Views.DesigerSlotMachine)
                        {
                            l_Item = new List<SortItem>();
                            for (int i = 0; i < this.mTable.messages.Count; i++)
                            {
                                if (this.mTable.messages.Values[i].mMessageType == 1)
                                {
                                    l_Item.Add(new SortItem((int) this.mFncSet.mFnc, this.mTable.messages.Keys[i], 0));
                                }
                            }
                        }
                        else
                        {
                            l_Item = this.ListToSortItemConvertor<TTMessage>(this.mTable.messages);
                            // Outside that view every message is listed, and then each motor
                            // action builds its own item from its key and central unit.
                            foreach (var kId in this.mTable.GetMotorActions())
                            {
                                l_Item.Add(kId.Value.GetSortItem(kId.Key, kId.Value.Centrale));
                            }
                        }
                        break;
                    }
                    case 53:
                    {
                        // Auxiliary devices pass through ListToSortItemConvertor, so they carry
                        // the set's code, and their room and icon when they are screen devices.
                        l_Item = this.ListToSortItemConvertor<ServiceDevice>(this.mTable.GetAuxDevices());
                        break;
                    }
                    case 30:
                    {
                        l_Item = new List<SortItem>();
                        // The loads come directly from InputInterface.GetInputStart for the parent
                        // option.
                        foreach (var data in InputInterface.GetInputStart(this.mParentOpt))
                        {
                            l_Item.Add(new SortItem((int) this.mFncSet.mFnc, data, centrale));
                        }
                        break;
                    }
                    case 51:
                    {
                        l_Item = new List<SortItem>();
                        // Only interfaces with buttons are listed, by table key, with the central
                        // unit taken from the interface address.
                        for (int i = 0; i < this.mTable.iinterfaces.Count; i++)
                        {
                            if (this.mTable.iinterfaces.Values[i].HasButtons())
                            {
                                l_Item.Add(new SortItem((int) this.mFncSet.mFnc, this.mTable.iinterfaces.Keys[i],
                                    this.mTable.iinterfaces.Values[i].Address.CentralUnit));
                            }
                        }
                        break;
                    }
                    case 216:
                    {
                        l_Item = new List<SortItem>();

                        if (this.mParentFnc == 100)
                        {
                            // For parent 100 with option 51, 48 or 62 the only item is the parent
                            // interface itself, taken from mParentBusAddress.
                            if (this.mParentOpt == 51 || this.mParentOpt == 48 || this.mParentOpt == 62)
                            {
                                // When the interface at mParentBusAddress is not in the project, the
                                // callback gets a chance to supply it before the check below.
                                if (this.mTable.iinterfaces.ContainsKey(this.mParentBusAddress.GetHashCode()) == false &&
                                    this.InterfaceNeedsToBeAdded != null)
                                {
                                    this.InterfaceNeedsToBeAdded(this);
                                }
                                if (this.mTable.iinterfaces.ContainsKey(this.mParentBusAddress.GetHashCode()))
                                {
                                    // The table keys interfaces by GetHashCode while the load uses
                                    // GetHashCodeNC; the set is overwritten here, and the break
                                    // skips the general list below so exactly one item is offered.
                                    this.mFncSet.Load = (short) this.mParentBusAddress.GetHashCodeNC();
                                    this.mFncSet.mCentrale = (byte) this.mParentBusAddress.CentralUnit;
                                    l_Item.Add(new SortItem((int) this.mFncSet.mFnc, (int) this.mFncSet.Load,
                                        (int) this.mFncSet.mCentrale));
                                    break;
                                }
                                else
                                {
                                    // The interface is still missing, so the set is emptied and
                                    // the general list below is built instead.
                                    this.setFncSet(new TTFncSet());
                                }
                            }
                        }

                        foreach (var oBuc in this.mTable.iinterfaces.Values)
                        {
                            // Otherwise every interface of kind AURUS_SWITCH_2 or derived from
                            // AURUS_OLED_BASE is offered, numbered by its address.
                            if (oBuc.Kind == Interfaces.AURUS_SWITCH_2 || oBuc is AURUS_OLED_BASE)
                            {
                                l_Item.Add(new SortItem((int) this.mFncSet.mFnc, oBuc.Address.GetHashCodeNC(),
                                    oBuc.Address.CentralUnit));
                            }
                        }
                        for (int i = 0; i < this.mTable.guis.Count; i++)
                        {
                            // GUIs with this TDS value are added by table key on central unit 0.
                            if (this.mTable.guis.Values[i].TDS == 15105)
                            {
                                l_Item.Add(new SortItem((int) this.mFncSet.mFnc, this.mTable.guis.Keys[i], 0));
                            }
                        }
                        break;
                    }
                    case 218:
                    {
                        foreach (var hPKeys18 in 
                                this.mTable.videoDoorPhones)
                        {
                            // Only door phones that have a camera are offered.
                            if (hPKeys18.Value.HasCamera)
                            {
                                l_Item.Add(new SortItem((int) this.mFncSet.mFnc, hPKeys18.Key, 0));
                            }
                        }
                        break;
                    }
                    case 52:
                    {
                        // Unlike most branches, this fills the list it was given in place.
                        FillDigitalInputItems(l_Item);
                        break;
                    }
                    default:
                    {
                        // Codes without a branch of their own use the table's list for the code.
                        var tempFunctions = this.mTable.GetFunctionList(this.mFncSet.GetFunctionSelectorFunction());
                        if (tempFunctions != null)
                        {
                            l_Item = this.ListToSortItemConvertor<TTDevice>(tempFunctions);
                        }
                        else
                        {
                            // With no list the set's code falls back to 0 and the item list is
                            // disabled; cmbFunction is not updated here.
                            this.mFncSet.mFnc = 0;
                            this.cmbLoad.Text = "";
                            this.cmbLoad.Enabled = false;
                        }
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the branches leaves an empty list rather than a partial one, so
                // FillItems then shows no items.
                l_Item = new List<SortItem>();
            }
            // Filtering runs on every path, empty lists included, and its result replaces the
            // caller's list through the ref.
            l_Item = this.FilterSortItems(l_Item);
            return centraleSelected;
        }

        /// <summary>
        /// Appends, as code 52, each digital input among the buttons of every interface; the load
        /// is the interface's mInpStart plus the button key, so mInpStart 16 and key 3 give 19.
        /// Null button entries are skipped, and the caller's items are kept because the list is
        /// filled in place.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillDigitalInputItems(List<SortItem> l_Item)
        {
            foreach (var oBuc in this.mTable.iinterfaces.Values)
            {
                foreach (var hPKeys22 in oBuc.GetButtons())
                {
                    if (hPKeys22.Value != null)
                    {
                        if (hPKeys22.Value.IsDigitalInput)
                        {
                            l_Item.Add(new SortItem(52, oBuc.mInpStart + hPKeys22.Key,
                                oBuc.Address.CentralUnit));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends to the list passed in, and returns that same list, the outputs of one central
        /// unit: relays for code 1, dimmers for code 2, and motors followed by motor functions for
        /// codes 6, 55 and 103. Other codes add nothing. An exception stops the filling but keeps
        /// the items added before it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<SortItem> FillScenarioItems(List<SortItem> l_Item, int centrale)
        {
            try
            {
                byte b = this.mFncSet.GetFunctionSelectorFunction();
                switch (b)
                {
                    case 1:
                    {
                        foreach (var oBuc in this.mTable.ointerfaces.Values)
                        {
                            // Special relay interfaces and interfaces on other units are skipped.
                            if (!oBuc.IsSpecialRelayInterface() && oBuc.Address.CentralUnit == centrale)
                            {
                                foreach (var hPKeys27 in oBuc.mRelays)
                                {
                                    // On virtual interfaces, relays with Option set are left out;
                                    // relays with blank names are left out on every interface.
                                    if (oBuc.Kind == Interfaces.VIRTUAL && hPKeys27.Value.Option) continue;
                                    {
                                        if (hPKeys27.Value.Name.Trim() != "")
                                        {
                                            // The load is the interface's mRelStart plus the relay
                                            // key, so mRelStart 8 and key 2 give 10.
                                            l_Item.Add(new SortItem((int) b, oBuc.mRelStart + hPKeys27.Key,
                                                hPKeys27.Value.Room, hPKeys27.Value.Icon, centrale));
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    }
                    case 2:
                    {
                        foreach (var oBuc in this.mTable.ointerfaces.Values)
                        {
                            // Dimmers have no special-interface check; only the unit and a
                            // non-blank name count.
                            if (oBuc.Address.CentralUnit == centrale)
                            {
                                foreach (var hPKeys29 in oBuc.mDimmers)
                                {
                                    if (hPKeys29.Value.Name.Trim() != "")
                                    {
                                        l_Item.Add(new SortItem((int) b, oBuc.mDimStart + hPKeys29.Key,
                                            hPKeys29.Value.Room, hPKeys29.Value.Icon, centrale));
                                    }
                                }
                            }
                        }
                        break;
                    }
                    case 6:
                    case 55:
                    case 103:
                    {
                        // Motor numbers are collected from every interface of the unit first and
                        // then sorted, so the motors appear in ascending order across interfaces.
                        var temp = new List<int>();
                        foreach (var oBuc in this.mTable.ointerfaces.Values)
                        {
                            if (oBuc.mMotCount > 0 && oBuc.Address.CentralUnit == centrale)
                            {
                                for (int i = 0; i < oBuc.mMotCount; i++)
                                {
                                    // Empty motor slots and motors with blank names are skipped.
                                    if (oBuc.mMotors[i] != null && oBuc.mMotors[i].Name.Trim() != "")
                                    {
                                        temp.Add(oBuc.mMotStart + i);
                                    }
                                }
                            }
                        }
                        temp.Sort();
                        foreach (var item in temp)
                        {
                            l_Item.Add(new SortItem((int) b, item, centrale));
                        }
                        var lstMFncs = new List<SortItem>();
                        foreach (var hPKeys35 in this.mTable.motorfncs)
                        {
                            // Bits 16 to 23 of a motor function key are compared with the unit:
                            // key 0x020005 gives (0x020005 & 0xFF0000) >> 16 = 2. Unit 0 takes
                            // every motor function.
                            if (((hPKeys35.Key & 16711680) >> 16 == centrale) || centrale == 0)
                            {
                                // Each motor function item carries the unit passed in, not the one
                                // taken from its key.
                                lstMFncs.Add(new SortItem((int) b, hPKeys35.Key, centrale));
                            }
                        }
                        // Motor functions follow the sorted motors, in the table's own order.
                        foreach (var item36 in lstMFncs)
                        {
                            l_Item.Add(item36);
                        }
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return l_Item;
        }
    }
}
