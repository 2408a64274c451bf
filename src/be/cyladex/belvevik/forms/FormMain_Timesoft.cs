using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.belvevik.usercontrols;

namespace be.cyladex.belvevik.forms
{
    /// <summary>
    /// The Timesoft mode: the week view with one day panel per day, the clock tree, the view
    /// filters (all clocks, one thermostat zone, the clocks that are no thermostat clocks) and the
    /// moving of a clock in the week view.
    /// </summary>
    public partial class FormMain
    {
        // the day panel (0 = monday) of the clock being moved, its time before the move and where
        // the mouse took it
        private int mMoveDay;
        private DateTime mMoveOrgDate;
        private Point mMoveStart;
        // the menu of a right click in the week
        private ContextMenuStrip mWeekMenu;

        /// <summary>
        /// Applies the options of the table to the week view: the work days and the thermostat
        /// zones of the central unit.
        /// </summary>
        private void SetTimeSoftOptions()
        {
            if (DoipTableManager.Instance.DoipTable == null)
            {
                return;
            }
            // workdays holds monday (0) to sunday (6), the order of the day panels
            for (int i = 0; i < mDayPanels.Length; i++)
            {
                mDayPanels[i].SetWorkday(DoipTableManager.Instance.DoipTable.glbVar.workdays[i]);
            }
            FillThermostatViewMenu();
            if (tsbTimesoft.Checked && mCentrale != null)
            {
                FillDayPanels();
            }
        }

        /// <summary>
        /// The monday of the week that holds the date of the date picker.
        /// </summary>
        public DateTime GetStartOfWeek()
        {
            DateTime day = dateTimePicker1.Value.Date;
            if (day.DayOfWeek == DayOfWeek.Sunday)
            {
                return day.AddDays(-6);
            }
            return day.AddDays(-1 * (int)day.DayOfWeek + 1);
        }

        /// <summary>
        /// Gives every day panel its date in the week of the date picker.
        /// </summary>
        private void WeekChanged()
        {
            DateTime startOfWeek = GetStartOfWeek();
            for (int i = 0; i < mDayPanels.Length; i++)
            {
                mDayPanels[i].SetDate(startOfWeek.AddDays(i));
            }
        }

        /// <summary>
        /// Redraws the day panels and the clock tree; the selected clock stays selected while it is
        /// still shown.
        /// </summary>
        private void UpdateAll()
        {
            if (mCentrale == null || DoipTableManager.Instance.DoipTable == null)
            {
                return;
            }
            FillDayPanels();
            UpdateClockTree();
            if (GetClocksForCurrentView().ContainsKey(mSelectedClock))
            {
                SelectedClock = mSelectedClock;
            }
            else
            {
                SelectedClock = -1;
            }
        }

        /// <summary>
        /// The clock lists shown: in the thermostat view the work day and weekend lists, else the
        /// lists switched on by the regime buttons.
        /// </summary>
        private bool[] GetShownClockLists()
        {
            if (mViewMode == 1)
            {
                return new bool[] { false, true, true, false, false };
            }
            return ShowTabel;
        }

        /// <summary>
        /// The keys of the clocks of a central unit, ordered on their time of day.
        /// </summary>
        public List<int> SortClocks(int centrale)
        {
            SortedList<int, TTClockLine> clocks = DoipTableManager.Instance.DoipTable.clocks;
            List<int> keys = new List<int>();
            foreach (KeyValuePair<int, TTClockLine> clock in clocks)
            {
                if (clock.Value.Centrale == centrale)
                {
                    keys.Add(clock.Key);
                }
            }
            IComparer<TTClockLine> timeOfDay = TTClockLine.sortClockOnTimeOfDay();
            keys.Sort(delegate(int a, int b)
            {
                int result = timeOfDay.Compare(clocks[a], clocks[b]);
                if (result == 0)
                {
                    result = clocks[a].Date.CompareTo(clocks[b].Date);
                }
                return result != 0 ? result : a.CompareTo(b);
            });
            return keys;
        }

        /// <summary>
        /// Fills the clock tree: one node per shown clock list, under it the clocks of the view.
        /// </summary>
        private void UpdateClockTree()
        {
            ToolStripButton[] listButtons = { tsbShowCont, tsbShowWorkday, tsbShowWeekend, tsbShowPresence, tsbShowSpecial };
            bool[] shown = GetShownClockLists();
            SortedList<int, TTClockLine> clocks = GetClocksForCurrentView();
            List<int> sorted = SortClocks(mCentrale.mNr);

            DrawingClockTree = true;
            trvClocks.BeginUpdate();
            trvClocks.Nodes.Clear();
            for (int list = 0; list < listButtons.Length; list++)
            {
                if (!shown[list])
                {
                    continue;
                }
                TreeNode listNode = new TreeNode(listButtons[list].ToolTipText);
                listNode.Tag = list;
                foreach (int key in sorted)
                {
                    if (clocks.ContainsKey(key) && clocks[key].ClockList == list)
                    {
                        TreeNode clockNode = new TreeNode(clocks[key].MakeNodeText(DoipTableManager.Instance.DoipTable));
                        clockNode.Tag = key;
                        listNode.Nodes.Add(clockNode);
                    }
                }
                trvClocks.Nodes.Add(listNode);
            }
            trvClocks.ExpandAll();
            trvClocks.EndUpdate();
            DrawingClockTree = false;
        }

        /// <summary>
        /// Redraws the selected clock after it moved, on the day panels and in its tree node.
        /// </summary>
        private void UpdateSelectedClock()
        {
            if (!DoipTableManager.Instance.DoipTable.clocks.ContainsKey(mSelectedClock))
            {
                return;
            }
            bool[] shown = GetShownClockLists();
            foreach (TIMESOFT_Day_Panel dayPanel in mDayPanels)
            {
                dayPanel.UpdateClock(mSelectedClock, shown);
            }
            if (trvClocks.SelectedNode != null && trvClocks.SelectedNode.Level != 0)
            {
                trvClocks.SelectedNode.Text = DoipTableManager.Instance.DoipTable.clocks[mSelectedClock].MakeNodeText(DoipTableManager.Instance.DoipTable);
            }
        }

        /// <summary>
        /// Selects the clock of a tree node; a list node only selects its list.
        /// </summary>
        private void SelectNode(TreeNode node)
        {
            if (node == null)
            {
                return;
            }
            if (node.Level == 0)
            {
                SelectedList = Convert.ToInt32(node.Tag);
                return;
            }
            int key = Convert.ToInt32(node.Tag.ToString());
            SelectedList = DoipTableManager.Instance.DoipTable.clocks[key].ClockList;
            SelectedClock = key;
        }

        /// <summary>
        /// Another clock of the central unit that switches the same output at the same time on the
        /// same day as clock would at date, or null. A clock is never in conflict with itself.
        /// </summary>
        public TTClockLine GetConflictinClockForClock(TTClockLine clock, DateTime date)
        {
            TTAdres output = clock.mOutput.GetTTAdres();
            foreach (TTClockLine other in DoipTableManager.Instance.DoipTable.clocks.Values)
            {
                if (other.mAdres.Equals(clock.mAdres) || other.Centrale != clock.Centrale)
                {
                    continue;
                }
                if (!other.mOutput.GetTTAdres().Equals(output) ||
                    other.Date.Hour != date.Hour || other.Date.Minute != date.Minute)
                {
                    continue;
                }
                if (IsDayClock(clock))
                {
                    // work day and weekend clocks never run on the same day
                    if (other.ClockList != clock.ClockList)
                    {
                        continue;
                    }
                    for (int day = 0; day < 7; day++)
                    {
                        if (other.GetExecuteOnDay(day) && clock.GetExecuteOnDay(day))
                        {
                            return other;
                        }
                    }
                }
                else if (!IsDayClock(other) && other.Date.Date == date.Date)
                {
                    return other;
                }
            }
            return null;
        }

        /// <summary>
        /// Work day and weekend clocks run on week days; the other lists on dates.
        /// </summary>
        private static bool IsDayClock(TTClockLine clock)
        {
            return clock.ClockList == 1 || clock.ClockList == 2;
        }

        #region thermostat view

        /// <summary>
        /// Fills the zone switcher and the thermostat menus with the thermostats of the central
        /// unit.
        /// </summary>
        private void FillThermostatViewMenu()
        {
            cmbThermostatZone.SelectedIndexChanged -= new EventHandler(cmbThermoStatZone_SelectedIndexChanged);
            cmbThermostatZone.ClearItems();
            showThermostatClocksToolStripMenuItem.DropDownItems.Clear();
            cmsThermostatClocks.Items.Clear();

            DoipTable table = DoipTableManager.Instance.DoipTable;
            if (table != null && mCentrale != null)
            {
                for (int i = 0; i < table.sensors.Count; i++)
                {
                    TTSensor sensor = table.sensors.Values[i];
                    if (sensor.IsThermostatOnCentralUnit(mCentrale.mNr))
                    {
                        cmbThermostatZone.AddItem(table.sensors.Keys[i], sensor.Name);
                        AddThermostatMenuItem(showThermostatClocksToolStripMenuItem.DropDownItems, table.sensors.Keys[i], sensor.Name);
                        AddThermostatMenuItem(cmsThermostatClocks.Items, table.sensors.Keys[i], sensor.Name);
                    }
                }
            }
            // the zone that was shown stays selected while its central unit has it
            if (mSensor != null)
            {
                int index = table == null ? -1 : table.sensors.IndexOfValue(mSensor);
                cmbThermostatZone.SelectedKey = index == -1 ? -1 : table.sensors.Keys[index];
                if (cmbThermostatZone.SelectedKey == -1)
                {
                    mSensor = null;
                }
            }
            bool hasThermostats = cmbThermostatZone.ItemCount > 0;
            tsbThermostat.Enabled = hasThermostats;
            showThermostatClocksToolStripMenuItem.Enabled = hasThermostats;
            cmbThermostatZone.SelectedIndexChanged += new EventHandler(cmbThermoStatZone_SelectedIndexChanged);
        }

        private void AddThermostatMenuItem(ToolStripItemCollection items, int key, string name)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(name);
            item.Tag = key;
            item.Click += new EventHandler(thermostatMenuItem_Click);
            items.Add(item);
        }

        private void thermostatMenuItem_Click(object sender, EventArgs e)
        {
            int key = (int)((ToolStripItem)sender).Tag;
            if (cmbThermostatZone.SelectedKey == key)
            {
                SetViewMode(1);
            }
            else
            {
                cmbThermostatZone.SelectedKey = key;
            }
        }

        /// <summary>
        /// Shows all clocks (0), the clocks of the selected thermostat zone (1) or the clocks that
        /// are no thermostat clocks (2). Without a thermostat zone the first one is taken, and
        /// without thermostats all clocks are shown.
        /// </summary>
        private void SetViewMode(int mode)
        {
            if (mode == 1 && mSensor == null)
            {
                if (cmbThermostatZone.ItemCount > 0)
                {
                    cmbThermostatZone.SelectedIndexChanged -= new EventHandler(cmbThermoStatZone_SelectedIndexChanged);
                    cmbThermostatZone.SelectedIndex = 0;
                    cmbThermostatZone.SelectedIndexChanged += new EventHandler(cmbThermoStatZone_SelectedIndexChanged);
                    mSensor = DoipTableManager.Instance.DoipTable.sensors[cmbThermostatZone.SelectedKey];
                }
                else
                {
                    mode = 0;
                }
            }
            mViewMode = mode;

            tsbAllClocks.Checked = mode == 0;
            tsbThermostat.Checked = mode == 1;
            tsbNonThermostat.Checked = mode == 2;
            showAllClocksToolStripMenuItem.Checked = mode == 0;
            showThermostatClocksToolStripMenuItem.Checked = mode == 1;
            showAllnoneThermostatClocksToolStripMenuItem.Checked = mode == 2;
            panel2.Visible = mode == 1;

            // a thermostat zone only has work day and weekend clocks
            bool allLists = mode != 1;
            RegimesToolStrip.Enabled = allLists;
            showContiniousClocksToolStripMenuItem.Enabled = allLists;
            showWorkdayClocksToolStripMenuItem.Enabled = allLists;
            showWeekendClocksToolStripMenuItem.Enabled = allLists;
            showPrescenceSimulationTableToolStripMenuItem.Enabled = allLists;
            showSpecialClockTableToolStripMenuItem.Enabled = allLists;
            newContClocktoolStripButton.Enabled = allLists;
            newPresClocktoolStripButton.Enabled = allLists;
            newSpecClocktoolStripButton.Enabled = allLists;
            addContiniousClockToolStripMenuItem.Enabled = allLists;
            addPresSimulationClockToolStripMenuItem.Enabled = allLists;
            addSpecialClockToolStripMenuItem.Enabled = allLists;

            UpdateAll();
        }

        private void tsbAllClocks_Click(object sender, EventArgs e)
        {
            SetViewMode(0);
        }

        private void showAllClocksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetViewMode(0);
        }

        private void tsbNonThermostat_Click(object sender, EventArgs e)
        {
            SetViewMode(2);
        }

        private void showAllnoneThermostatClocksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetViewMode(2);
        }

        /// <summary>
        /// Opens the list of thermostat zones under the button.
        /// </summary>
        private void tsbThermostat_Click(object sender, EventArgs e)
        {
            if (cmsThermostatClocks.Items.Count > 0)
            {
                cmsThermostatClocks.Show(toolStrip1, new Point(tsbThermostat.Bounds.Left, tsbThermostat.Bounds.Bottom));
            }
        }

        private void cmbThermoStatZone_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbThermostatZone.SelectedKey == -1)
            {
                return;
            }
            mSensor = DoipTableManager.Instance.DoipTable.sensors[cmbThermostatZone.SelectedKey];
            SetViewMode(1);
        }

        private void btnNextZone_Click(object sender, EventArgs e)
        {
            if (cmbThermostatZone.ItemCount > 0)
            {
                cmbThermostatZone.SelectedIndex = (cmbThermostatZone.SelectedIndex + 1) % cmbThermostatZone.ItemCount;
            }
        }

        private void btnPreviousZone_Click(object sender, EventArgs e)
        {
            if (cmbThermostatZone.ItemCount > 0)
            {
                cmbThermostatZone.SelectedIndex = (cmbThermostatZone.SelectedIndex + cmbThermostatZone.ItemCount - 1) % cmbThermostatZone.ItemCount;
            }
        }

        #endregion

        #region week view

        /// <summary>
        /// The day panels are laid out again when the week has its new size.
        /// </summary>
        private void tlpWeek_Resize(object sender, EventArgs e)
        {
            if (mResizeBusy || !tsbTimesoft.Checked || mCentrale == null)
            {
                return;
            }
            FillDayPanels();
        }

        /// <summary>
        /// The mouse in the week. The day panels are disabled so that the week gets their mouse;
        /// Mono then hands it the events of a clock panel in that panel's own coordinates, so the
        /// handlers take the mouse's place in the week itself.
        /// </summary>
        private Point GetWeekPoint()
        {
            return tlpWeek.PointToClient(Control.MousePosition);
        }

        /// <summary>
        /// The day panel (0 = monday) at a height in the week.
        /// </summary>
        private int GetHoveredDay(int y)
        {
            for (int i = 0; i < mDayPanels.Length - 1; i++)
            {
                if (y < mDayPanels[i].Bottom)
                {
                    return i;
                }
            }
            return mDayPanels.Length - 1;
        }

        /// <summary>
        /// The time on day at the horizontal position of a point in the week, between 00:00 and
        /// 23:59, as the clock panels place their times.
        /// </summary>
        private DateTime CalculateDateTimeFromPoint(Point p, DateTime day)
        {
            TIMESOFT_Day_Panel dayPanel = mDayPanels[0];
            float interval = dayPanel.GetInterval();
            float start = TIMESOFT_Day_Panel.mOffSet + interval;
            float end = TIMESOFT_Day_Panel.mOffSet + interval * 25;
            int minutes = (int)Math.Round((p.X - dayPanel.Left - start) * 1440 / (end - start));
            minutes = Math.Max(0, Math.Min(minutes, 1439));
            return day.Date.AddMinutes(minutes);
        }

        /// <summary>
        /// The horizontal position in a day panel of a point in the week, kept between 00:00 and
        /// 23:59.
        /// </summary>
        private int GetDayPanelX(TIMESOFT_Day_Panel dayPanel, Point p)
        {
            float interval = dayPanel.GetInterval();
            int start = (int)Math.Round(TIMESOFT_Day_Panel.mOffSet + interval);
            int end = (int)Math.Round(TIMESOFT_Day_Panel.mOffSet + interval * 25);
            return Math.Max(start, Math.Min(p.X - dayPanel.Left, end));
        }

        /// <summary>
        /// Selects the clock under the mouse and starts moving it. Where clocks overlap, a menu
        /// lets the user choose one.
        /// </summary>
        private void panel_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || mCentrale == null)
            {
                return;
            }
            Point p = GetWeekPoint();
            int day = GetHoveredDay(p.Y);
            TIMESOFT_Day_Panel dayPanel = mDayPanels[day];
            float x = p.X - dayPanel.Left;
            bool forMove = true;
            List<int> clocks = dayPanel.GetClocksAtX(x, true);
            if (clocks.Count == 0)
            {
                // the body of a thermostat clock selects it; only its start moves it
                forMove = false;
                clocks = dayPanel.GetClocksAtX(x, false);
            }
            if (clocks.Count == 0)
            {
                SelectedClock = -1;
            }
            else if (clocks.Count == 1)
            {
                SelectedClock = clocks[0];
                if (forMove && DoipTableManager.Instance.DoipTable.clocks.ContainsKey(clocks[0]))
                {
                    mMoveDay = day;
                    mMoveOrgDate = DoipTableManager.Instance.DoipTable.clocks[clocks[0]].Date;
                    mMoveStart = p;
                    MovingClock = true;
                }
            }
            else
            {
                SelectedClocks.Clear();
                cmsSelectClock.Items.Clear();
                foreach (int key in clocks)
                {
                    SelectedClocks.Add(key);
                    cmsSelectClock.Items.Add(DoipTableManager.Instance.DoipTable.clocks[key].MakeNodeText(DoipTableManager.Instance.DoipTable));
                }
                cmsSelectClock.Show(tlpWeek, p);
            }
        }

        /// <summary>
        /// Moves the selected clock with the mouse along its day.
        /// </summary>
        private void panel_MouseMove(object sender, MouseEventArgs e)
        {
            if (!MovingClock || e.Button != MouseButtons.Left)
            {
                return;
            }
            TIMESOFT_Day_Panel dayPanel = mDayPanels[mMoveDay];
            Point p = GetWeekPoint();
            if (p.X == mMoveStart.X)
            {
                return;
            }
            int x = GetDayPanelX(dayPanel, p);
            if (mViewMode == 1)
            {
                dayPanel.SetSelectedClokPosition(CalculateDateTimeFromPoint(p, GetStartOfWeek().AddDays(mMoveDay)), x);
            }
            else
            {
                // a clock panel is centred on its time
                dayPanel.SetSelectedClokPosition(x - (int)(dayPanel.GetSelectedClockWidth() / 2));
            }
        }

        /// <summary>
        /// Gives the moved clock the time where it was dropped. A click that doesn't move the mouse
        /// and a time at which another clock already switches the same output leave the clock at
        /// its time.
        /// </summary>
        private void panel_MouseUp(object sender, MouseEventArgs e)
        {
            if (!MovingClock)
            {
                return;
            }
            MovingClock = false;
            if (!DoipTableManager.Instance.DoipTable.clocks.ContainsKey(mSelectedClock))
            {
                return;
            }
            TTClockLine clock = DoipTableManager.Instance.DoipTable.clocks[mSelectedClock];
            Point p = GetWeekPoint();
            if (p.X == mMoveStart.X)
            {
                // a click: the clock was not moved, and its panel stays for a double click
                return;
            }
            DateTime dropped = CalculateDateTimeFromPoint(p, GetStartOfWeek().AddDays(mMoveDay));
            DateTime newDate = mMoveOrgDate.Date.Add(dropped.TimeOfDay);
            if (newDate == mMoveOrgDate || GetConflictinClockForClock(clock, newDate) != null)
            {
                clock.Date = mMoveOrgDate;
            }
            else
            {
                clock.Date = newDate;
                clock.RecalToPast();
                Saved = false;
            }
            UpdateAll();
        }

        /// <summary>
        /// Opens the clock under the mouse. The second press of the double click moves nothing: its
        /// release goes to the clock form.
        /// </summary>
        private void panel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || mCentrale == null)
            {
                return;
            }
            MovingClock = false;
            Point p = GetWeekPoint();
            TIMESOFT_Day_Panel dayPanel = mDayPanels[GetHoveredDay(p.Y)];
            List<int> clocks = dayPanel.GetClocksAtX(p.X - dayPanel.Left, false);
            if (clocks.Contains(mSelectedClock))
            {
                EditClock(mSelectedClock);
            }
            else if (clocks.Count > 0)
            {
                EditClock(clocks[0]);
            }
        }

        /// <summary>
        /// A right click in the week offers to add a clock at that day and time.
        /// </summary>
        private void tlpWeek_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right || mCentrale == null)
            {
                return;
            }
            mNewClockPoint = GetWeekPoint();
            bool allLists = mViewMode != 1;
            addContiniousClockToolStripMenuItem1.Visible = allLists;
            addPresSimulationClockToolStripMenuItem1.Visible = allLists;
            addSpecialClockToolStripMenuItem1.Visible = allLists;
            // one menu holds the items: an item handed to a second menu is no longer drawn in it
            if (mWeekMenu == null)
            {
                mWeekMenu = new ContextMenuStrip();
                mWeekMenu.Items.AddRange(new ToolStripItem[] {
                    addContiniousClockToolStripMenuItem1,
                    addWorkdayClockToolStripMenuItem1,
                    addWeekendClockToolStripMenuItem1,
                    addPresSimulationClockToolStripMenuItem1,
                    addSpecialClockToolStripMenuItem1 });
            }
            mWeekMenu.Show(tlpWeek, (Point)mNewClockPoint);
        }

        #endregion
    }
}
