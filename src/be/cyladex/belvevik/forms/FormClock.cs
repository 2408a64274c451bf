/*
 * Runs a dialog that creates a new timed clock entry or edits an existing one in the shared clock
 * table of DoipTableManager.Instance.DoipTable. Init builds the controls, makes a working
 * TTClockLine (new, or a clone of the stored one) and loads it into the controls. Control events
 * then write each change straight back into that working copy. Only btnOK_Click validates the
 * copy, checks it against conflicting clocks and puts it into the table, so Cancel leaves the
 * table untouched. The init flag and the order of steps in Init make sure mClock exists before any
 * handler reads it.
 */
using System;
using System.Resources;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;

namespace be.cyladex.belvevik.forms
{
    using be.cyladex.nbtbase.classes;
    using be.cyladex.nbtbase.usercontrols;
    using be.cyladex.nbtfile.doip;
    using be.cyladex.nbtfile.usercontrols;
    using be.cyladex.belvevik.Classes;

    /// <summary>
    /// Dialog for one clock line; mClock is the only state edited, and the shared table changes
    /// only on OK.
    /// </summary>
    public class FormClock : Form
    {
        /// <summary>
        /// Key of the clock in DoipTable.clocks; -1 on entry means a new clock, and makeTempClock
        /// then replaces it with the hash of the new address.
        /// </summary>
        private int mKey = -1;
        private FormMain FrmMain;
        /// <summary>
        /// Stays true until the end of Init, so chbAllowUserChanges_CheckedChanged ignores the
        /// programmatic check changes made while loading.
        /// </summary>
        private bool init = true;
        /// <summary>
        /// Working copy edited by every control handler and stored in the table on OK.
        /// </summary>
        private TTClockLine mClock;
        /// <summary>
        /// The stored instance when editing (null for a new clock); CheckClock skips it so a clock
        /// is not counted against itself.
        /// </summary>
        private TTClockLine mOrgClock;
        private ResourceManager rsmClock;

        private System.ComponentModel.IContainer components;
        private FncSelector fncSelector1;
        private Label lblClockTable;
        private TTComboBox cmbClockTable;
        private GroupBox grbClockSettings;
        private Label lblReference;
        private DateTimePicker dateTimePicker1;
        private ComboBox cmbRepeat;
        private NumericUpDown numericUpDown1;
        private Label lblRepeat;
        private DateTimePicker dateTimePicker2;
        private OKCancelPanel okCancelPanel1;
        private CheckBox chbSaturday;
        private CheckBox chbFriday;
        private TableLayoutPanel pnlDays;
        private Label lblExecuteOn;
        private CheckBox chbSunday;
        private CheckBox chbThursday;
        private Panel pnlRepeat;
        private CheckBox chbMonday;
        private CheckBox chbTuesday;
        private CheckBox chbWednesday;
        private Panel pnlExecuteOn;
        private CheckBox chbAllowUserChanges;
        private TextBox txbClockName;
        private Label lblClockName;
        private ToolTip toolTip1;

        /// <summary>
        /// Does not call Init or InitializeComponent, so every control field stays null.
        /// </summary>
        public FormClock()
        {
        }

        public FormClock(int key, int table, FormMain parent)
        {
            Init(key, table, parent, null,null);
        }

        public FormClock(int key, int table, FormMain parent, TTAdres adr)
        {
            Init(key, table, parent, null,adr);
        }

        public FormClock(int key, int table, FormMain formMain, DateTime temp)
        {
            Init(key, table, formMain, temp, null);
        }

        public FormClock(int key, int table, FormMain parent, DateTime temp, TTAdres adr)
        {
            Init(key, table, parent, temp, adr);
        }


      /// <summary>
      /// Shared by all the data constructors; temp gives a start date and adr a preset output, and
      /// both are used only when a new clock is made.
      /// </summary>
      private void Init(int key, int table, FormMain formMain, DateTime? temp, TTAdres adr)
        {
            this.mKey = key;
            this.FrmMain = formMain;

            // Must run first, because every line below touches controls it creates.
            InitializeComponent();
            fncSelector1.DelayVisible = false;

            this.AcceptButton = this.okCancelPanel1.OKButton;
            this.CancelButton = this.okCancelPanel1.CancelButton;
            okCancelPanel1.OKButton.Click += new EventHandler(btnOK_Click);
            // Created before makeTempClock, which reads it for the NO_MORE_CLOCKS message.
            this.rsmClock = new ResourceManager("be.cyladex.resources.Resources.ClockForm", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
            fncSelector1.setParentFnc(69);
            fncSelector1.setTables(DoipTableManager.Instance.DoipTable);
            fncSelector1.Changed += new FncSelectorHandler(this.fncSelector1_Changed);
            fncSelector1.TableChanged += new FncSelectorHandler(fncSelector1_TableChanged);
            fncSelector1.New_Button_Clicked += fncSelector1_New_Button_Clicked;
            fncSelector1.Edit_Button_Clicked += fncSelector1_Edit_Button_Clicked;

            // The resource text holds a literal backslash-n, which is turned into a real line
            // break for the tooltip.
            toolTip1.SetToolTip(chbMonday, rsmClock.GetString("ExecuteOnWorkDays").Replace(@"\n", "\n"));
            toolTip1.SetToolTip(chbTuesday, rsmClock.GetString("ExecuteOnWorkDays").Replace(@"\n", "\n"));
            toolTip1.SetToolTip(chbWednesday, rsmClock.GetString("ExecuteOnWorkDays").Replace(@"\n", "\n"));
            toolTip1.SetToolTip(chbThursday, rsmClock.GetString("ExecuteOnWorkDays").Replace(@"\n", "\n"));
            toolTip1.SetToolTip(chbFriday, rsmClock.GetString("ExecuteOnWorkDays").Replace(@"\n", "\n"));
            toolTip1.SetToolTip(chbSaturday, rsmClock.GetString("ExecuteOnWorkDays").Replace(@"\n", "\n"));
            toolTip1.SetToolTip(chbSunday, rsmClock.GetString("ExecuteOnWorkDays").Replace(@"\n", "\n"));
            toolTip1.SetToolTip(lblExecuteOn, rsmClock.GetString("ExecuteOnWorkDays").Replace(@"\n", "\n"));

            // Must run before the combo fills and setFncSet, which all read mClock.
            makeTempClock(table, temp, adr);
            // For this output function only the two table entries with keys 1 and 2 are offered.
            if (adr != null && adr.mFnc == 20)
            {
                fncSelector1.setParentOpt(1);
                FillCmbClockTable(1);
            }
            else
            {
                FillCmbClockTable(0);
            }

            FillCmbRepeat();
            fncSelector1.setFncSet(mClock.mOutput);

            // Sets the checkbox while init is still true, so its handler does not overwrite
            // mClock.Name.
            setAllowUserChanges();
            EnableClockNameVisuals(mClock.AllowUserChanges);

            this.numericUpDown1.Value = mClock.repCount;

            // Finds Monday of the current week: Sunday (0) goes back 6 days, and any other day
            // goes back DayOfWeek minus 1. For a Wednesday (3) that is 2 days back.
            DateTime dtmin = System.DateTime.Now.Date;
            if (dtmin.DayOfWeek == System.DayOfWeek.Sunday) dtmin = dtmin.AddDays(-6);
            else dtmin = dtmin.AddDays(-1 * (int)dtmin.DayOfWeek + 1);
            // Moves back to the first of the month holding that Monday. If today is Sunday the
            // 2nd, Monday is in the previous month, so the minimum is the first of that previous
            // month.
            this.dateTimePicker1.MinDate = dtmin.AddDays(-1 * (dtmin.Day - 1));
            this.dateTimePicker1.MaxDate = new System.DateTime(2099, 12, 31, 23, 59, 59);

            this.dateTimePicker2.MinDate = DateTime.Now.Date;
            // Limits the time picker to today from 00:00:00 to 23:59:59, so only its time part
            // matters.
            this.dateTimePicker2.MaxDate = this.dateTimePicker2.MinDate.Add(TimeSpan.FromHours(23) + TimeSpan.FromMinutes(59) + TimeSpan.FromSeconds(59));

            try
            {
                // Throws ArgumentOutOfRangeException when the stored date lies before MinDate.
                dateTimePicker1.Value = mClock.Date.Date;
            }
            catch (ArgumentOutOfRangeException)
            {
                dateTimePicker1.Value = new System.DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                // The picker's handler is wired to Leave, not ValueChanged, so it is called by
                // hand to copy today's date into mClock.
                dateTimePicker1_ValueChanged(this, new EventArgs());
            }
            // Uses today's date so the value falls inside the picker's one-day range; only the
            // hour and minute come from the clock.
            dateTimePicker2.Value = new System.DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, mClock.Date.Hour, mClock.Date.Minute, 0);
            
            string[] dayNames = be.cyladex.nbtfile.doip.TTScreenSaver.GetDayNames();

            InitChbDay(chbMonday, 1, dayNames);
            InitChbDay(chbTuesday, 2, dayNames);
            InitChbDay(chbWednesday, 3, dayNames);
            InitChbDay(chbThursday, 4, dayNames);
            InitChbDay(chbFriday, 5, dayNames);
            InitChbDay(chbSaturday, 6, dayNames);
            InitChbDay(chbSunday, 0, dayNames);

            init = false;
        }

        /// <summary>
        /// Tag holds the DayOfWeek number (Sunday 0, Monday 1) that chbDay_CheckedChanged reads
        /// back. The handler is attached only here, at the end of Init.
        /// </summary>
        private void InitChbDay(CheckBox chbDay, int dayOfweek, string[] daynames)
        {
            chbDay.Text = daynames[dayOfweek];
            chbDay.Tag = dayOfweek;
            chbDay.CheckedChanged += new System.EventHandler(chbDay_CheckedChanged);
        }

        /// <summary>
        /// A new clock takes the next free function address for the central unit and gets the
        /// work/weekend day defaults. An existing clock is cloned, so edits stay off the stored
        /// instance until OK.
        /// </summary>
        private void makeTempClock(int Table, DateTime? dt, TTAdres adr)
        {
            if (mKey == -1)
            {
                short mAdres = (short)DoipTableManager.Instance.DoipTable.GetNextFunctionAdress(69, this.FrmMain.mCentrale.mNr);
                // -1 means no free address is left; the exception escapes the constructor, so the
                // form is never shown.
                if (mAdres == -1)
                {
                    throw new Exception(this.rsmClock.GetString("NO_MORE_CLOCKS"));
                }
                if (dt.HasValue == true)
                {
                    mClock = new TTClockLine(Table, (DateTime)dt, FrmMain.mCentrale.mNr, mAdres);
                }
                else
                {
                    mClock = new TTClockLine(Table, FrmMain.mCentrale.mNr, mAdres);
                }
                if (adr != null)
                {
                    mClock.mOutput = new TTFncSet(adr.mFnc, adr.mNr, adr.Centrale, (byte)0, (byte)(Byte.MaxValue), (byte)0);
                    // a sensor's set keeps its central unit in the load, as a read one does
                    mClock.mOutput.CheckTTFncSet();
                }

                mClock.SetDays(DoipTableManager.Instance.DoipTable.glbVar.GetWorkWeekendDays());
                // The new clock is not added to the table here; OK adds it under this key.
                mKey = mClock.mAdres.GetHashCode();
            }
            else
            {
                this.mOrgClock = DoipTableManager.Instance.DoipTable.clocks[mKey];
                this.mClock = (TTClockLine)this.mOrgClock.Clone();
                // Brings the clone's day flags into line with the current global work and weekend
                // days.
                mClock.CheckDays(DoipTableManager.Instance.DoipTable.glbVar.GetWorkWeekendDays());
            }
        }

        /// <summary>
        /// view 1 offers only keys 1 and 2; any other value offers keys 0 to 4. The clock's
        /// ClockList is then selected by key.
        /// </summary>
        private void FillCmbClockTable(int view)
        {
            if (view == 1)
            {
                this.cmbClockTable.AddItem(new CmbObject(1, rsmClock.GetString("LST_WORKD")));
                this.cmbClockTable.AddItem(new CmbObject(2, rsmClock.GetString("LST_WKEND")));
            }
            else
            {
                this.cmbClockTable.AddItem(new CmbObject(0, rsmClock.GetString("LST_CONT")));
                this.cmbClockTable.AddItem(new CmbObject(1, rsmClock.GetString("LST_WORKD")));
                this.cmbClockTable.AddItem(new CmbObject(2, rsmClock.GetString("LST_WKEND")));
                this.cmbClockTable.AddItem(new CmbObject(3, rsmClock.GetString("LST_SIMU")));
                this.cmbClockTable.AddItem(new CmbObject(4, rsmClock.GetString("LST_SPEC")));
            }
            this.cmbClockTable.SelectedKey = mClock.ClockList;
        }

        /// <summary>
        /// The key 8 item is listed between 5 and 6, so list position is not the stored value.
        /// Selection is always made by matching the Index against repInterval.
        /// </summary>
        private void FillCmbRepeat()
        {
            cmbRepeat.Items.Add(new CmbObject(0, rsmClock.GetString("RP_ONCE")));
            cmbRepeat.Items.Add(new CmbObject(1, rsmClock.GetString("RP_MIN")));
            cmbRepeat.Items.Add(new CmbObject(2, rsmClock.GetString("RP_HOUR")));
            cmbRepeat.Items.Add(new CmbObject(3, rsmClock.GetString("RP_DAY")));
            cmbRepeat.Items.Add(new CmbObject(4, rsmClock.GetString("RP_WEEK")));
            cmbRepeat.Items.Add(new CmbObject(5, rsmClock.GetString("RP_MONTH")));
            cmbRepeat.Items.Add(new CmbObject(8, rsmClock.GetString("RP_YEAR")));
            cmbRepeat.Items.Add(new CmbObject(6, rsmClock.GetString("RP_WORKD")));
            cmbRepeat.Items.Add(new CmbObject(7, rsmClock.GetString("RP_WKEND")));

            for (int i = 0; i < cmbRepeat.Items.Count; i++)
            {
                if (((CmbObject)cmbRepeat.Items[i]).Index == mClock.repInterval)
                {
                    cmbRepeat.SelectedIndex = i;
                    break;
                }

            }
            SelectRepeatInterval();
        }

        /// <summary>
        /// If no item matches repInterval, the selection is left as it is.
        /// </summary>
        private void SelectRepeatInterval()
        {
            for (int i = 0; i < cmbRepeat.Items.Count; i++)
            {
                if (((CmbObject)cmbRepeat.Items[i]).Index == mClock.repInterval)
                {
                    cmbRepeat.SelectedIndex = i;
                    return;
                }

            }
        }


        /// <summary>
        /// Replaces the output with the selector's current set and rechecks whether the thermostat
        /// lock applies.
        /// </summary>
        private void fncSelector1_Changed(object sender)
        {
            this.mClock.mOutput = this.fncSelector1.GetTTFncSet();
            setAllowUserChanges();
        }

        private void fncSelector1_TableChanged(object sender)
        {
            fncSelector1.setTables(DoipTableManager.Instance.DoipTable);
        }

        private void fncSelector1_New_Button_Clicked(FncSelector sender)
        {
            be.cyladex.belvevik.Classes.FunctionSelectorButtonHandler.Handle_New_Press(DoipTableManager.Instance.DoipTable,
                new FormList(FrmMain, 0), sender.GetTTFncSet().mFnc);
        }

        /// <summary>
        /// The clone's output can still hold a Load of -1 when no function is chosen; btnOK_Click
        /// refuses that case.
        /// </summary>
        private void fncSelector1_Edit_Button_Clicked(FncSelector sender)
        {
            TTFncSet fncset = sender.GetTTFncSet();
            be.cyladex.belvevik.Classes.FunctionSelectorButtonHandler.TryHandle_Edit_Press(DoipTableManager.Instance.DoipTable,
                new FormList(FrmMain, 0), fncset.mFnc, fncset.Load, fncset.mCentrale);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Moving focus to OK and pumping messages makes a date picker that still has focus
            // fire Leave. Its value then reaches mClock before the checks run.
            this.okCancelPanel1.OKButton.Focus();
            Application.DoEvents();

            // A Load of -1 is treated as no output selected.
            if (mClock.mOutput.Load == -1)
            {
                TTMessageBox.Show(rsmClock.GetString("SELECT_FUNC"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            if (!CheckClock())
            {
                return;
            }

           

            // Any clock returned by the main form blocks saving, and its node text is shown to the
            // user.
            TTClockLine conflicting = FrmMain.GetConflictinClockForClock(mClock, mClock.Date);
            if (conflicting != null)
            {

                TTMessageBox.Show(string.Format(rsmClock.GetString("msb_Text2"), conflicting.MakeNodeText(DoipTableManager.Instance.DoipTable, true)));
                return;
            }
            // The box is blank when user changes are off or for thermostat clocks, so the name is
            // cleared in those cases.
            mClock.Name = txbClockName.Text;

            mClock.CheckDays(DoipTableManager.Instance.DoipTable.glbVar.GetWorkWeekendDays());
            mClock.RecalToPast();
            // Replaces the entry when editing, and adds it for a new clock whose key came from
            // makeTempClock.
            if (DoipTableManager.Instance.DoipTable.clocks.ContainsKey(this.mKey))
            {
                DoipTableManager.Instance.DoipTable.clocks[this.mKey] = this.mClock;
            }
            else
            {
                DoipTableManager.Instance.DoipTable.clocks.Add(this.mKey, this.mClock);
            }

            // Marks the main form's data as unsaved so the change is persisted later.
            FrmMain.SetSaved(false);
            Close();
            Dispose();
        }

        private void cmbClockTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Set only when the user picks a different table, so reopening a clock keeps its saved
            // day flags.
            bool taggle = false;
            if (mClock.ClockList != cmbClockTable.SelectedKey) taggle = true;

            mClock.ClockList = cmbClockTable.SelectedKey;

            // Tables 1 and 2 use per-weekday checkboxes; the others use a date with a repeat
            // interval and count.
            if (mClock.ClockList == 2 || mClock.ClockList == 1)
            {
                if (taggle) mClock.SetDays(DoipTableManager.Instance.DoipTable.glbVar.GetWorkWeekendDays());
                pnlDays.Visible = true;
                pnlRepeat.Visible = false;


                SetCheckBox(chbMonday, 1);
                SetCheckBox(chbTuesday, 2);
                SetCheckBox(chbWednesday, 3);
                SetCheckBox(chbThursday, 4);
                SetCheckBox(chbFriday, 5);
                SetCheckBox(chbSaturday, 6);
                SetCheckBox(chbSunday, 0);
            }
            else
            {
                pnlDays.Visible = false;
                pnlRepeat.Visible = true;
                SelectRepeatInterval();
                this.numericUpDown1.Value = mClock.repCount;
            }
            UpdateLayOut();
        }

        /// <summary>
        /// A weekday whose global table (glbVar.getClockTable) is not this clock's list is greyed
        /// out and shown indeterminate. Otherwise the box shows the clock's stored flag.
        /// </summary>
        private void SetCheckBox(CheckBox chbDay, int dayofweek)
        {
            if (DoipTableManager.Instance.DoipTable.glbVar.getClockTable(dayofweek) != mClock.ClockList)
            {
               
                chbDay.Enabled = false;
                chbDay.CheckState = CheckState.Indeterminate;
            }
            else
            {               
                chbDay.Enabled = true;
                chbDay.Checked = mClock.GetExecuteOnDay(dayofweek);
            }
        }

        private void chbDay_CheckedChanged(object sender, EventArgs e)
        {
            // Tag is the DayOfWeek number set in InitChbDay.
            mClock.SetExecuteOnDay((int)((CheckBox)sender).Tag, ((CheckBox)sender).Checked);
        }

        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the stored hour and minute, takes only the date from the picker, and sets
            // seconds to 0.
            mClock.Date = new System.DateTime(dateTimePicker1.Value.Year, dateTimePicker1.Value.Month, dateTimePicker1.Value.Day, mClock.Date.Hour, mClock.Date.Minute, 0);
        }

        private void dateTimePicker2_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the stored date, takes only the hour and minute from the picker, and sets
            // seconds to 0.
            mClock.Date = new System.DateTime(mClock.Date.Year, mClock.Date.Month, mClock.Date.Day, dateTimePicker2.Value.Hour, dateTimePicker2.Value.Minute, 0);
        }

        private void cmbRepeat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the item's key, not its list position.
            mClock.repInterval = ((CmbObject)cmbRepeat.SelectedItem).Index;
            UpdateLayOut();
        }

        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            mClock.repCount = (int)numericUpDown1.Value;
        }

        /// <summary>
        /// Thermostat clocks are forced to allow user changes, and the box is locked; other clocks
        /// show and allow editing of their stored flag.
        /// </summary>
        private void setAllowUserChanges()
        {
            if (mClock.IsThermoStatClock(DoipTableManager.Instance.DoipTable))
            {
                chbAllowUserChanges.Checked = true;
                chbAllowUserChanges.Enabled = false;
            }
            else
            {
                this.chbAllowUserChanges.Checked = mClock.AllowUserChanges;
                this.chbAllowUserChanges.Enabled = true;
            }
        }

        /// <summary>
        /// For tables 1 and 2 only the time is shown. Otherwise the date and repeat controls show,
        /// and the count is hidden when repInterval is 0, the RP_ONCE entry.
        /// </summary>
        private void UpdateLayOut()
        {
            int i = mClock.ClockList;
            if (i == 1 || i == 2)
            {
                dateTimePicker1.Visible = false;
                numericUpDown1.Visible = false;
                cmbRepeat.Visible = false;
                lblRepeat.Visible = false;
                lblReference.Text = rsmClock.GetString("TIME");
            }
            else
            {
                dateTimePicker1.Visible = true;
                cmbRepeat.Visible = true;
                lblRepeat.Visible = true;
                if (mClock.repInterval != 0)
                {
                    numericUpDown1.Visible = true;
                    lblReference.Text = rsmClock.GetString("REF_DATE_TIME");
                }
                else
                {
                    numericUpDown1.Visible = false;
                    lblReference.Text = rsmClock.GetString("DATE_TIME");
                }
            }
        }

        /// <summary>
        /// A non-thermostat clock with user changes allowed must have a non-blank name. A
        /// thermostat clock is rejected when any weekday it runs on is already used by eight or
        /// more other clocks with the same table, the same output address and a preset action.
        /// </summary>
        private bool CheckClock()
        {
            if (!mClock.IsThermoStatClock(DoipTableManager.Instance.DoipTable))
            {
                if (mClock.AllowUserChanges && txbClockName.Text.Trim().Length == 0)
                {
                    TTMessageBox.Show(rsmClock.GetString("msb_Text3"));
                    return false;
                }
                return true;
            }
           
            // The address the clock will drive, compared below with each stored clock's output
            // address.
            TTAdres thermoAdres = fncSelector1.GetTTFncSet().GetTTAdres();

            int[] overlap = new int[7];
            foreach (TTClockLine clock in DoipTableManager.Instance.DoipTable.clocks.Values)
            {
                if (clock == mOrgClock) continue; // edit = no overlap...
                if (!clock.mOutput.GetTTAdres().Equals(thermoAdres)) continue; // looking for same thermostat adres..                
                if (clock.ClockList != cmbClockTable.SelectedKey) continue;
                if (!IsSensorPresetAction(clock.mOutput)) continue;

                for (int weekday = 0; weekday < 7; weekday++) // for every day that already has a clock on the selected thermostat clock...
                {
                    if (clock.GetExecuteOnDay(weekday) && mClock.GetExecuteOnDay(weekday)) overlap[weekday]++;
                }
            }
            // clock just checks for the execution day, not the specific time, so it is safe to only check clock.GetExecuteOnDay

            string[] dayNames = be.cyladex.nbtfile.doip.TTScreenSaver.GetDayNames();
           
            string daynames = "";
            for (int weekday = 0; weekday < 7; weekday++)
            {
                // The count excludes the clock being saved, so eight existing clocks on one day
                // are enough to reject a ninth.
                if (overlap[weekday] >= 8)
                {
                    if (daynames.Length > 0) daynames += ", ";
                    daynames += dayNames[weekday];
                }
            }
            if (daynames.Length > 0)
            {
                TTMessageBox.Show(string.Format(rsmClock.GetString("msb_Text1"), daynames));                
                return false;
            }

            return true;
        }


        /// <summary>
        /// True only for the three preset command types; other actions on the same thermostat are
        /// not counted as overlap.
        /// </summary>
        private bool IsSensorPresetAction(TTFncSet fs)
        {
            byte action = fs.Act;
            if (action == (byte)DoipTableManager.CommandType.SELECT_PRESET4 ||
                action == (byte)DoipTableManager.CommandType.SELECT_SENSOR_PRESET ||
                action == (byte)DoipTableManager.CommandType.SCREENSAVER_PRESET)
            {
                return true;
            }
            return false;
        }

        private void chbAllowUserChanges_CheckedChanged(object sender, EventArgs e)
        {
            if (this.init)
            {
                return;
            }
            // Turning user changes on replaces the name with the output's display string; turning
            // them off leaves mClock.Name, but the box is cleared.
            this.mClock.AllowUserChanges = chbAllowUserChanges.Checked;

            if (this.mClock.AllowUserChanges)
            {
                mClock.Name = DoipTableManager.Instance.DoipTable.GetDisplayString(this.mClock.mOutput);
            }            
            EnableClockNameVisuals(mClock.AllowUserChanges);

        }

        /// <summary>
        /// For thermostat clocks the name controls are disabled and enable is forced false, so the
        /// box is always emptied. For other clocks, enabled follows the checkbox and the text
        /// follows the enable argument.
        /// </summary>
        private void EnableClockNameVisuals(bool enable)
        {
            if (this.mClock.IsThermoStatClock(DoipTableManager.Instance.DoipTable))
            {
                //always disable the thermostat clocks.
                lblClockName.Enabled = false;
                txbClockName.Enabled = false;
                enable = false;
            }
            else
            {
                lblClockName.Enabled = chbAllowUserChanges.Checked;
                txbClockName.Enabled = chbAllowUserChanges.Checked;
            }
            if (enable == false)
            {
                txbClockName.Text = "";
            }
            else
            {
                txbClockName.Text = this.mClock.Name;
            }

        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container, which owns toolTip1, before the base form disposes
            // its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormClock));
            this.lblClockTable = new System.Windows.Forms.Label();
            this.cmbClockTable = new be.cyladex.nbtbase.usercontrols.TTComboBox();
            this.grbClockSettings = new System.Windows.Forms.GroupBox();
            this.txbClockName = new System.Windows.Forms.TextBox();
            this.lblClockName = new System.Windows.Forms.Label();
            this.chbAllowUserChanges = new System.Windows.Forms.CheckBox();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.fncSelector1 = new be.cyladex.nbtfile.usercontrols.FncSelector();
            this.lblReference = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.pnlRepeat = new System.Windows.Forms.Panel();
            this.cmbRepeat = new System.Windows.Forms.ComboBox();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.lblRepeat = new System.Windows.Forms.Label();
            this.pnlDays = new System.Windows.Forms.TableLayoutPanel();
            this.chbMonday = new System.Windows.Forms.CheckBox();
            this.chbSunday = new System.Windows.Forms.CheckBox();
            this.chbTuesday = new System.Windows.Forms.CheckBox();
            this.chbWednesday = new System.Windows.Forms.CheckBox();
            this.chbFriday = new System.Windows.Forms.CheckBox();
            this.chbSaturday = new System.Windows.Forms.CheckBox();
            this.chbThursday = new System.Windows.Forms.CheckBox();
            this.pnlExecuteOn = new System.Windows.Forms.Panel();
            this.lblExecuteOn = new System.Windows.Forms.Label();
            this.okCancelPanel1 = new be.cyladex.nbtbase.usercontrols.OKCancelPanel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.grbClockSettings.SuspendLayout();
            this.pnlRepeat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.pnlDays.SuspendLayout();
            this.pnlExecuteOn.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblClockTable
            // 
            resources.ApplyResources(this.lblClockTable, "lblClockTable");
            this.lblClockTable.Name = "lblClockTable";
            // 
            // cmbClockTable
            // 
            this.cmbClockTable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbClockTable.FormattingEnabled = true;
            resources.ApplyResources(this.cmbClockTable, "cmbClockTable");
            this.cmbClockTable.Name = "cmbClockTable";
            this.cmbClockTable.SelectedItem = null;
            this.cmbClockTable.SelectedKey = -1;
            this.cmbClockTable.SelectedIndexChanged += new System.EventHandler(this.cmbClockTable_SelectedIndexChanged);
            // 
            // grbClockSettings
            // 
            resources.ApplyResources(this.grbClockSettings, "grbClockSettings");
            this.grbClockSettings.Controls.Add(this.txbClockName);
            this.grbClockSettings.Controls.Add(this.lblClockName);
            this.grbClockSettings.Controls.Add(this.chbAllowUserChanges);
            this.grbClockSettings.Controls.Add(this.cmbClockTable);
            this.grbClockSettings.Controls.Add(this.lblClockTable);
            this.grbClockSettings.Controls.Add(this.dateTimePicker2);
            this.grbClockSettings.Controls.Add(this.fncSelector1);
            this.grbClockSettings.Controls.Add(this.lblReference);
            this.grbClockSettings.Controls.Add(this.dateTimePicker1);
            this.grbClockSettings.Controls.Add(this.pnlRepeat);
            this.grbClockSettings.Controls.Add(this.pnlDays);
            this.grbClockSettings.Name = "grbClockSettings";
            this.grbClockSettings.TabStop = false;
            // 
            // txbClockName
            // 
            resources.ApplyResources(this.txbClockName, "txbClockName");
            this.txbClockName.Name = "txbClockName";
            // 
            // lblClockName
            // 
            resources.ApplyResources(this.lblClockName, "lblClockName");
            this.lblClockName.Name = "lblClockName";
            // 
            // chbAllowUserChanges
            // 
            resources.ApplyResources(this.chbAllowUserChanges, "chbAllowUserChanges");
            this.chbAllowUserChanges.Name = "chbAllowUserChanges";
            this.chbAllowUserChanges.UseVisualStyleBackColor = true;
            this.chbAllowUserChanges.CheckedChanged += new System.EventHandler(this.chbAllowUserChanges_CheckedChanged);
            // 
            // dateTimePicker2
            // 
            resources.ApplyResources(this.dateTimePicker2, "dateTimePicker2");
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.ShowUpDown = true;
            this.dateTimePicker2.Leave += new System.EventHandler(this.dateTimePicker2_ValueChanged);
            // 
            // fncSelector1
            // 
            this.fncSelector1.ColorVisible = false;
            this.fncSelector1.DelayVisible = false;
            this.fncSelector1.FadeEnabled = false;
            this.fncSelector1.LayOut = "normal";
            this.fncSelector1.LevelVisible = true;
            resources.ApplyResources(this.fncSelector1, "fncSelector1");
            this.fncSelector1.Name = "fncSelector1";
            // 
            // lblReference
            // 
            resources.ApplyResources(this.lblReference, "lblReference");
            this.lblReference.Name = "lblReference";
            // 
            // dateTimePicker1
            // 
            resources.ApplyResources(this.dateTimePicker1, "dateTimePicker1");
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Leave += new System.EventHandler(this.dateTimePicker1_ValueChanged);
            // 
            // pnlRepeat
            // 
            this.pnlRepeat.Controls.Add(this.cmbRepeat);
            this.pnlRepeat.Controls.Add(this.numericUpDown1);
            this.pnlRepeat.Controls.Add(this.lblRepeat);
            resources.ApplyResources(this.pnlRepeat, "pnlRepeat");
            this.pnlRepeat.Name = "pnlRepeat";
            // 
            // cmbRepeat
            // 
            this.cmbRepeat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRepeat.FormattingEnabled = true;
            resources.ApplyResources(this.cmbRepeat, "cmbRepeat");
            this.cmbRepeat.Name = "cmbRepeat";
            this.cmbRepeat.SelectedIndexChanged += new System.EventHandler(this.cmbRepeat_SelectedIndexChanged);
            // 
            // numericUpDown1
            // 
            resources.ApplyResources(this.numericUpDown1, "numericUpDown1");
            this.numericUpDown1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // lblRepeat
            // 
            resources.ApplyResources(this.lblRepeat, "lblRepeat");
            this.lblRepeat.Name = "lblRepeat";
            // 
            // pnlDays
            // 
            resources.ApplyResources(this.pnlDays, "pnlDays");
            this.pnlDays.Controls.Add(this.chbMonday, 1, 0);
            this.pnlDays.Controls.Add(this.chbSunday, 7, 0);
            this.pnlDays.Controls.Add(this.chbTuesday, 2, 0);
            this.pnlDays.Controls.Add(this.chbWednesday, 3, 0);
            this.pnlDays.Controls.Add(this.chbFriday, 5, 0);
            this.pnlDays.Controls.Add(this.chbSaturday, 6, 0);
            this.pnlDays.Controls.Add(this.chbThursday, 4, 0);
            this.pnlDays.Controls.Add(this.pnlExecuteOn, 0, 0);
            this.pnlDays.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.AddColumns;
            this.pnlDays.Name = "pnlDays";
            // 
            // chbMonday
            // 
            resources.ApplyResources(this.chbMonday, "chbMonday");
            this.chbMonday.Name = "chbMonday";
            this.chbMonday.UseVisualStyleBackColor = true;
            // 
            // chbSunday
            // 
            resources.ApplyResources(this.chbSunday, "chbSunday");
            this.chbSunday.Name = "chbSunday";
            this.chbSunday.UseVisualStyleBackColor = true;
            // 
            // chbTuesday
            // 
            resources.ApplyResources(this.chbTuesday, "chbTuesday");
            this.chbTuesday.Name = "chbTuesday";
            this.chbTuesday.UseVisualStyleBackColor = true;
            // 
            // chbWednesday
            // 
            resources.ApplyResources(this.chbWednesday, "chbWednesday");
            this.chbWednesday.Name = "chbWednesday";
            this.chbWednesday.UseVisualStyleBackColor = true;
            // 
            // chbFriday
            // 
            resources.ApplyResources(this.chbFriday, "chbFriday");
            this.chbFriday.Name = "chbFriday";
            this.chbFriday.UseVisualStyleBackColor = true;
            // 
            // chbSaturday
            // 
            resources.ApplyResources(this.chbSaturday, "chbSaturday");
            this.chbSaturday.Name = "chbSaturday";
            this.chbSaturday.UseVisualStyleBackColor = true;
            // 
            // chbThursday
            // 
            resources.ApplyResources(this.chbThursday, "chbThursday");
            this.chbThursday.Name = "chbThursday";
            this.chbThursday.UseVisualStyleBackColor = true;
            // 
            // pnlExecuteOn
            // 
            this.pnlExecuteOn.Controls.Add(this.lblExecuteOn);
            resources.ApplyResources(this.pnlExecuteOn, "pnlExecuteOn");
            this.pnlExecuteOn.Name = "pnlExecuteOn";
            // 
            // lblExecuteOn
            // 
            resources.ApplyResources(this.lblExecuteOn, "lblExecuteOn");
            this.lblExecuteOn.Name = "lblExecuteOn";
            // 
            // okCancelPanel1
            // 
            resources.ApplyResources(this.okCancelPanel1, "okCancelPanel1");
            this.okCancelPanel1.CancelVisible = true;
            this.okCancelPanel1.Name = "okCancelPanel1";
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 20000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
            // 
            // FormClock
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grbClockSettings);
            this.Controls.Add(this.okCancelPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormClock";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.grbClockSettings.ResumeLayout(false);
            this.grbClockSettings.PerformLayout();
            this.pnlRepeat.ResumeLayout(false);
            this.pnlRepeat.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.pnlDays.ResumeLayout(false);
            this.pnlDays.PerformLayout();
            this.pnlExecuteOn.ResumeLayout(false);
            this.pnlExecuteOn.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
