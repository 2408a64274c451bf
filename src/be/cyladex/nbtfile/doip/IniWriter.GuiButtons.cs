/*
 * Turns the buttons of a GUI page into XML: function buttons go under a "button" element, audio
 * and action buttons under "audiobutton", and page shortcuts under "pageshortcut". Each button
 * becomes an "item" element, and two shared helpers add its appearance and display-layout
 * attributes. Function and action items first pass an export filter that depends on the GUI
 * table's TDS value and the export mode. Function buttons also add lookup keys for some function
 * codes to lists the caller owns, so those lists grow across calls for several pages. ZoekCentrale
 * searches the device table recursively, with a depth limit, for the central unit tied to a
 * function code and load; SaveIrDatabases writes the collected IR and serial command lists to
 * files.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Resources;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtbase.classes;
using be.cyladex.irtable.irtable;

namespace be.cyladex.nbtfile.doip
{
    public partial class IniWriter
    {
        /// <summary>
        /// Writes one "button" container holding an item for each button that passes
        /// IsItemVisibleForExport. The numeric attributes come from the fnc set returned by
        /// CheckTTFncSetForWrite, with some function codes rewritten before output. The three key
        /// lists are only added to and never cleared here, so keys from pages written earlier stay
        /// in them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteFunctionButtons(XmlTextWriter writer, List<GuiButton> buttons, int exportMode, GuiPage page, DoipGuiTable guiTable, DoipTable table, List<int> fnc20Keys, List<int> audioZoneKeys, List<int> fnc6Keys)
        {
            // The container is written even when no button passes the filter, which gives an empty
            // element.
            writer.WriteStartElement("button");
            foreach (GuiButton button in buttons)
            {
                // A filtered-out button writes nothing and adds no keys.
                if (IsItemVisibleForExport(button.mFncSet.GetTTAdres(), page.GetIndex(), guiTable, exportMode))
                {
                    // The attributes below are read from this returned set, while the checks for
                    // act 112 and act 2 read the button's own mFncSet.
                    TTFncSet fncSet = button.mFncSet.CheckTTFncSetForWrite();
                    writer.WriteStartElement("item");
                    int fnc = fncSet.mFnc;
                    int load = fncSet.Load;
                    // Keys are taken from the set's stored mFnc, not from the local copy rewritten
                    // below, so codes 55 and 103 still go to the same list as 6.
                    this.CollectFncSetKeys(fncSet, fnc20Keys, fnc6Keys, audioZoneKeys);
                    switch (fnc)
                    {
                        // Codes 6, 55 and 103 are all exported as 6. A load above 65536 keeps only
                        // its low 16 bits, so 65541 becomes 5, while a load of exactly 65536 is
                        // written unchanged.
                        case 6:
                        case 55:
                        case 103:
                        {
                            fnc = 6;
                            if (load > 65536)
                            {
                                load &= 65535;
                            }
                            break;
                        }
                    }
                    // For act 112 the extra fnc set also adds keys, and the table's name for its
                    // address is written as "lvlname".
                    if (button.mFncSet.Act == 112)
                    {
                        TTFncSet extraFncSet = fncSet.GetExtraFncSet();
                        this.CollectFncSetKeys(extraFncSet, fnc20Keys, fnc6Keys, audioZoneKeys);
                        writer.WriteAttributeString("lvlname", table.GetName(extraFncSet.GetTTAdres()));
                    }
                    // A function 8 button whose own act is 2 is exported with function code 13
                    // instead.
                    if (fnc == 8 && button.mFncSet.Act == 2)
                    {
                        fnc = 13;
                    }
                    // The central unit, act, level and option are written as stored. Only the
                    // function code and load above may have been rewritten.
                    writer.WriteAttributeString("ldcentrunit", fncSet.mCentrale.ToString());
                    writer.WriteAttributeString("fnc", fnc.ToString());
                    writer.WriteAttributeString("ld", load.ToString());
                    writer.WriteAttributeString("act", fncSet.Act.ToString());
                    writer.WriteAttributeString("lvl", fncSet.Lvl.ToString());
                    writer.WriteAttributeString("opt", fncSet.mOpt.ToString());
                    // One attribute is written per data value, named data0, data1 and so on.
                    // Without a data array, none are written.
                    if (fncSet.mData != null)
                    {
                        for (int i = 0; i < fncSet.mData.Length; i++)
                        {
                            writer.WriteAttributeString("data" + i.ToString(), fncSet.mData[i].ToString());
                        }
                    }
                    // This is the raw room visibility, not the export filter's answer. In export
                    // mode 1, or when the TDS rule does not apply, an exported item can still
                    // carry visible="False".
                    writer.WriteAttributeString("visible", guiTable.GetItemVisibleOnRoom(button.mFncSet.GetTTAdres(), page.GetIndex()).ToString() ?? "");
                    this.WriteButtonAppearance(writer, button);
                    this.WriteButtonLayout(writer, button);
                    writer.WriteAttributeString("readonly", button.mReadOnly.ToString() ?? "");
                    // In export mode 2 locking is written as False and the button's protection ID
                    // is left out.
                    if (exportMode == 2)
                    {
                        writer.WriteAttributeString("allowlock", false.ToString() ?? "");
                    }
                    else
                    {
                        writer.WriteAttributeString("allowlock", button.GetProtectionID().ToString());
                    }
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Adds one lookup key for the fnc set to the list that matches its function code, skipping
        /// keys already present; other function codes add nothing. For code 20 the key is the
        /// load's low 16 bits ORed with the central unit shifted left by 12, so load 5 on central 2
        /// gives 5 | 8192 = 8197. For codes 6, 55 and 103 the shift is 16, so the same pair gives 5
        /// | 131072 = 131077. Code 31 uses TTAudioZone.GenerateLookUpKey.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CollectFncSetKeys(TTFncSet fncSet, List<int> fnc20Keys, List<int> fnc6Keys, List<int> audioZoneKeys)
        {
            switch (fncSet.mFnc)
            {
                case 20:
                {
                    // The (ushort) cast applies only to Load, so load bits above 16 are dropped
                    // before the OR.
                    if (!fnc20Keys.Contains((ushort)fncSet.Load | (fncSet.mCentrale << 12)))
                    {
                        fnc20Keys.Add((ushort)fncSet.Load | (fncSet.mCentrale << 12));
                        return;
                    }
                    return;
                }
                case 6:
                case 55:
                case 103:
                {
                    if (!fnc6Keys.Contains((ushort)fncSet.Load | (fncSet.mCentrale << 16)))
                    {
                        fnc6Keys.Add((ushort)fncSet.Load | (fncSet.mCentrale << 16));
                        return;
                    }
                    return;
                }
                case 31:
                {
                    int zoneKey = TTAudioZone.GenerateLookUpKey(fncSet.mCentrale, fncSet.Load);
                    if (!audioZoneKeys.Contains(zoneKey))
                    {
                        audioZoneKeys.Add(zoneKey);
                        return;
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Writes an "audiobutton" container with an item for each button that passes the export
        /// filter. Unlike function buttons, these items have no central unit, level, option or
        /// data, and add no keys. They carry a target string instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteActionButtons(XmlTextWriter writer, List<GuiButton> buttons, int exportMode, GuiPage page, DoipGuiTable guiTable, DoipTable table)
        {
            writer.WriteStartElement("audiobutton");
            foreach (GuiButton button in buttons)
            {
                if (IsItemVisibleForExport(button.mFncSet.GetTTAdres(), page.GetIndex(), guiTable, exportMode))
                {
                    writer.WriteStartElement("item");
                    string mTarget = button.mTarget;
                    // Function 218 with a positive load is exported as code 1003. If the load is a
                    // key in the table's videoDoorPhones map, that entry's Url replaces the
                    // button's mTarget, but only in this item.
                    if (button.mFncSet.mFnc == 218 && button.mFncSet.Load > 0)
                    {
                        writer.WriteAttributeString("fnc", 1003.ToString());
                        if (table.videoDoorPhones.ContainsKey(button.mFncSet.Load))
                        {
                            mTarget = table.videoDoorPhones[button.mFncSet.Load].Url;
                        }
                        // An act of 0 is changed to 113 on the button's own fnc set, so the change
                        // remains after export and the act attribute below already shows 113.
                        if (button.mFncSet.Act == 0)
                        {
                            button.mFncSet.Act = 113;
                        }
                    }
                    else
                    {
                        // For all other buttons, act 110 is exported as code 1005 and act 113 as
                        // 1003; any other act keeps the stored mFnc.
                        switch (button.mFncSet.Act)
                        {
                            case 110:
                                writer.WriteAttributeString("fnc", 1005.ToString());
                                break;
                            case 113:
                                writer.WriteAttributeString("fnc", 1003.ToString());
                                break;
                            default:
                                writer.WriteAttributeString("fnc", button.mFncSet.mFnc.ToString());
                                break;
                        }
                    }
                    writer.WriteAttributeString("act", button.mFncSet.Act.ToString());
                    writer.WriteAttributeString("ld", button.mFncSet.Load.ToString());
                    writer.WriteAttributeString("target", mTarget);
                    // As with function buttons, this writes the room visibility itself, whatever
                    // the export filter decided.
                    writer.WriteAttributeString("visible", guiTable.GetItemVisibleOnRoom(button.mFncSet.GetTTAdres(), page.GetIndex()).ToString() ?? "");
                    this.WriteButtonAppearance(writer, button);
                    this.WriteButtonLayout(writer, button);
                    writer.WriteAttributeString("readonly", button.mReadOnly.ToString() ?? "");
                    if (exportMode == 2)
                    {
                        writer.WriteAttributeString("allowlock", false.ToString() ?? "");
                    }
                    else
                    {
                        writer.WriteAttributeString("allowlock", button.GetProtectionID().ToString());
                    }
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a "pageshortcut" container with one item for each button that has an mPageTarget,
        /// giving the target page's index plus the appearance attributes. Nothing here filters by
        /// export mode, and no layout, visibility, read-only or lock attributes are written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WritePageLinks(XmlTextWriter writer, List<GuiButton> buttons)
        {
            writer.WriteStartElement("pageshortcut");
            foreach (GuiButton button in buttons)
            {
                if (button.mPageTarget != null)
                {
                    int targetIndex = button.mPageTarget.GetIndex();
                    writer.WriteStartElement("item");
                    writer.WriteAttributeString("target", targetIndex.ToString());
                    this.WriteButtonAppearance(writer, button);
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the attributes shared by all three item kinds: the icon, the image path and
        /// flags, the image size, the control's bounds, and the text with its location, angle and
        /// scale.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteButtonAppearance(XmlTextWriter writer, GuiButton button)
        {
            writer.WriteAttributeString("icon", button.mIcon.ToString() ?? "");
            // The image name is appended directly after the bitmapImages folder prefix and its
            // backslash.
            writer.WriteAttributeString("img", "bitmapImages\\" + button.GetImageNameForNbt());
            writer.WriteAttributeString("imgenabled", button.mShowImage.ToString() ?? "");
            writer.WriteAttributeString("imgauto", button.mScaleImage.ToString() ?? "");
            // A null Image throws while the width argument is being evaluated, before any size
            // attribute is written. The catch then writes both sizes as 0, so no attribute appears
            // twice.
            try
            {
                writer.WriteAttributeString("imgwidth", ((ButtonBase)button).Image.Width.ToString() ?? "");
                writer.WriteAttributeString("imgheight", ((ButtonBase)button).Image.Height.ToString() ?? "");
            }
            catch (NullReferenceException)
            {
                writer.WriteAttributeString("imgwidth", "0");
                writer.WriteAttributeString("imgheight", "0");
            }
            // Position and size are the Windows Forms control bounds, relative to the button's
            // parent control.
            writer.WriteAttributeString("x", ((Control)button).Left.ToString() ?? "");
            writer.WriteAttributeString("y", ((Control)button).Top.ToString() ?? "");
            writer.WriteAttributeString("width", ((Control)button).Width.ToString() ?? "");
            writer.WriteAttributeString("height", ((Control)button).Height.ToString() ?? "");
            writer.WriteAttributeString("text", button.Text);
            writer.WriteAttributeString("textloc", button.mTextLoc.ToString() ?? "");
            writer.WriteAttributeString("angle", button.mAngle.ToString() ?? "");
            writer.WriteAttributeString("scale", button.mScale.ToString() ?? "");
        }

        /// <summary>
        /// Writes the two default-open flags and the display rectangle as showx, showy, showw and
        /// showh. Function and action items use this; page shortcuts do not. GetDisplayRect is
        /// called again for each of the four values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteButtonLayout(XmlTextWriter writer, GuiButton button)
        {
            writer.WriteAttributeString("defaultopen", button.mDefaultOpen.ToString() ?? "");
            writer.WriteAttributeString("alldefaultopen", button.mAllDefaultOpen.ToString() ?? "");
            writer.WriteAttributeString("showx", button.GetDisplayRect().X.ToString() ?? "");
            writer.WriteAttributeString("showy", button.GetDisplayRect().Y.ToString() ?? "");
            writer.WriteAttributeString("showw", button.GetDisplayRect().Width.ToString() ?? "");
            writer.WriteAttributeString("showh", button.GetDisplayRect().Height.ToString() ?? "");
        }

        /// <summary>
        /// Pages are filtered only when the GUI table's TDS is 15101; for any other value every
        /// page is exported. With that TDS, export mode 1 still exports every page, and other modes
        /// follow the page's mVisible flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsPageVisibleForExport(GuiPage page, DoipGuiTable guiTable, int exportMode)
        {
            bool result;
            if (guiTable.TDS != 15101)
            {
                result = true;
            }
            else
            {
                if (exportMode == 1)
                {
                    result = true;
                }
                else
                {
                    result = page.mVisible;
                }
            }
            return result;
        }

        /// <summary>
        /// Same rule as IsPageVisibleForExport, applied to items. Under TDS 15101 with any mode
        /// other than 1, an item is kept only if the GUI table marks its address visible in that
        /// page's room.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsItemVisibleForExport(TTAdres address, int pageIndex, DoipGuiTable guiTable, int exportMode)
        {
            bool result;
            if (guiTable.TDS != 15101)
            {
                result = true;
            }
            else
            {
                if (exportMode == 1)
                {
                    result = true;
                }
                else
                {
                    result = guiTable.GetItemVisibleOnRoom(address, pageIndex);
                }
            }
            return result;
        }

        /// <summary>
        /// Holds a label with enabled, selected and alternate-form flags. Equals, Matches and
        /// CompareTo compare only the label and the enabled and selected flags; UsesAlternateForm
        /// plays no part in any of them.
        /// </summary>
        private class IconItem : IComparable
        {
            public string Label;

            public bool IsEnabled;

            public bool IsSelected;

            public bool UsesAlternateForm;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public IconItem(string label, bool isEnabled, bool isSelected)
            {
                this.Label = label;
                this.IsEnabled = isEnabled;
                this.IsSelected = isSelected;
                this.UsesAlternateForm = false;
            }

            /// <summary>
            /// The two-argument form marks the item as the alternate form and leaves IsEnabled at
            /// its default of false.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public IconItem(string label, bool isSelected)
            {
                this.Label = label;
                this.IsSelected = isSelected;
                this.UsesAlternateForm = true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override bool Equals(object obj)
            {
                bool result;
                if (obj == null)
                {
                    result = false;
                }
                else
                {
                    // The exact type is compared, so an instance of a derived type never counts as
                    // equal.
                    if (obj.GetType() != typeof(IconItem))
                    {
                        result = false;
                    }
                    else
                    {
                        IconItem other = (IconItem)obj;
                        if (other.Label.Equals(this.Label) && other.IsEnabled == this.IsEnabled && other.IsSelected == this.IsSelected)
                        {
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }
                    }
                }
                return result;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            /// <summary>
            /// Same comparison as Equals, but it takes an IconItem directly and returns false for
            /// null.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool Matches(IconItem other)
            {
                bool result;
                if (other == null)
                {
                    result = false;
                }
                else
                {
                    if (other.Label.Equals(this.Label) && other.IsEnabled == this.IsEnabled && other.IsSelected == this.IsSelected)
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
                return result;
            }

            /// <summary>
            /// Returns 0 for the same label and flags, 1 for any other IconItem, and -1 for any
            /// other type. It reports only equal or not equal and does not order items by label.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public int CompareTo(object obj)
            {
                int result;
                if (obj.GetType() != typeof(IconItem))
                {
                    result = -1;
                }
                else
                {
                    IconItem other = (IconItem)obj;
                    if (other.Label.Equals(this.Label) && other.IsEnabled == this.IsEnabled && other.IsSelected == this.IsSelected)
                    {
                        result = 0;
                    }
                    else
                    {
                        result = 1;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Each input interface adds its serial devices to two sorted lists keyed by string. The
        /// first list is always saved as Irdb.irdb; the second is saved as SerialCMDs.irdb only in
        /// export mode 3. Each file name is appended directly to the string EnsureDataDirectory
        /// returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveIrDatabases(DoipTable table, int exportMode)
        {
            SortedList<string, List<string>> sortedList = new SortedList<string, List<string>>();
            SortedList<string, List<string>> sortedList2 = new SortedList<string, List<string>>();
            foreach (InputInterface inputInterface in table.iinterfaces.Values)
            {
                inputInterface.CollectSerialDevices(sortedList, sortedList2);
            }
            new SerialLibrary().SaveIRDB(this.EnsureDataDirectory() + "Irdb.irdb", false, sortedList, false);
            if (exportMode == 3)
            {
                new SerialLibrary().SaveIRDB(this.EnsureDataDirectory() + "SerialCMDs.irdb", false, sortedList2, true);
            }
        }

        /// <summary>
        /// Finds the central unit for a function code and load. It checks sensors first, then
        /// transfncs, buttons of iinterfaces, timedfncs, motionDetectors, localmoods, generalmoods,
        /// timedlmoods, stepfuncties, fanfncs, ifelsefncs and procesfncs, and clocks last; the
        /// first match returns. Sensors, buttons and clocks give a central unit directly. Any other
        /// matching object is searched for in turn, under its own function code with its table key
        /// as the load, which is how the owner of an intermediate function is found. count tracks
        /// the recursion depth.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ZoekCentrale(int fnc, int ld, DoipTable tabel, int count)
        {
            int result;
            // At depth 20 the search stops and returns 1, so a chain of function objects that
            // refer to one another cannot recurse without end.
            if (count >= 20)
            {
                result = 1;
            }
            else
            {
                count++;
                // key stays 1 unless a recursive search runs. A recursive result of 0 is not taken
                // and the scan goes on, and whatever value is left in key is returned when nothing
                // else matches.
                int key = 1;
                int pass;
                for (pass = 0; pass < tabel.sensors.Count; pass++)
                {
                    TTDeviceList<int, TTSensor> sensors = tabel.sensors;
                    for (int i = 0; i < sensors.Count; i++)
                    {
                        TTSensor sensor = sensors.Values[i];
                        // These sensors have two function slots, j = 0 and 1, and each slot is
                        // checked against the requested code.
                        if (sensor.IsCyladexTemperatureSensor())
                        {
                            for (int j = 0; j < 2; j++)
                            {
                                switch (fnc)
                                {
                                    // For code 1, a slot matches when its function is 1 or 2 and
                                    // its first load equals ld, or when its function is 56 or 57
                                    // and any of its three loads equals ld.
                                    case 1:
                                    {
                                        int sensorFnc = sensor.GetFnc(j);
                                        if (sensorFnc <= 2)
                                        {
                                            switch (sensorFnc)
                                            {
                                                case 1:
                                                case 2:
                                                {
                                                    if (sensor.GetLd1(j) == ld)
                                                    {
                                                        result = sensor.Centrale;
                                                        return result;
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            switch (sensorFnc)
                                            {
                                                case 56:
                                                case 57:
                                                {
                                                    if (sensor.GetLd1(j) == ld || sensor.GetLd2(j) == ld || sensor.GetLd3(j) == ld)
                                                    {
                                                        result = sensor.Centrale;
                                                        return result;
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                        break;
                                    }
                                    // For code 2, only a slot with function 2 whose second load
                                    // equals ld matches.
                                    case 2:
                                    {
                                        if (sensor.GetFnc(j) == 2 && sensor.GetLd2(j) == ld)
                                        {
                                            result = sensor.Centrale;
                                            return result;
                                        }
                                        break;
                                    }
                                    // Codes 8 and 15 need the same function code in the slot and
                                    // ld as its first load. Other codes never match on these
                                    // sensors.
                                    case 8:
                                    case 15:
                                    {
                                        if (sensor.GetFnc(j) == fnc && sensor.GetLd1(j) == ld)
                                        {
                                            result = sensor.Centrale;
                                            return result;
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Other sensors use slot 0 only. Types 6 and 101 are skipped, and a
                            // match needs the same function code and ld as the first load.
                            if (sensor.GetSensType() != 6 && sensor.GetSensType() != 101 && sensor.GetFnc(0) == fnc)
                            {
                                if (sensor.GetLd1(0) == ld)
                                {
                                    result = sensor.Centrale;
                                    return result;
                                }
                            }
                        }
                    }
                }
                TTDeviceList<int, TTTransFnc> transfncs = tabel.transfncs;
                for (int i = 0; i < transfncs.Count; i++)
                {
                    // A transfncs entry whose output drives this load is itself searched for as
                    // code 11, using its table key as the load.
                    if (transfncs.Values[i].mOutput.mFnc == fnc && transfncs.Values[i].mOutput.Load == ld)
                    {
                        key = this.ZoekCentrale(11, transfncs.Keys[i], tabel, count);
                        if (key != 0)
                        {
                            result = key;
                            return result;
                        }
                    }
                }
                foreach (InputInterface inputInterface in tabel.iinterfaces.Values)
                {
                    foreach (TTButton button in inputInterface.GetButtons().Values)
                    {
                        if (button != null)
                        {
                            // A button matches through either getSFncSet or getLFncSet. The
                            // interface's own address then gives the central unit, with no
                            // recursion.
                            if ((button.getSFncSet().mFnc == fnc && button.getSFncSet().Load == ld) || (button.getLFncSet().mFnc == fnc && button.getLFncSet().Load == ld))
                            {
                                int centralUnit = inputInterface.Address.CentralUnit;
                                result = centralUnit;
                                return result;
                            }
                        }
                    }
                }
                TTDeviceList<int, TTTimedFnc> timedfncs = tabel.timedfncs;
                for (int i = 0; i < timedfncs.Count; i++)
                {
                    if (timedfncs.Values[i].mOutput.mFnc == fnc && timedfncs.Values[i].mOutput.Load == ld)
                    {
                        key = this.ZoekCentrale(5, timedfncs.Keys[i], tabel, count);
                        if (key != 0)
                        {
                            result = key;
                            return result;
                        }
                    }
                }
                foreach (KeyValuePair<int, TTMotionDetector> detector in tabel.motionDetectors)
                {
                    // The output, the light condition or the extra condition can match; the
                    // detector is then searched for as code 12.
                    if ((detector.Value.Output.mFnc == fnc && detector.Value.Output.Load == ld) || (detector.Value.LightCondition.mFnc == fnc && detector.Value.LightCondition.Load == ld) || (detector.Value.ExtraCondition.mFnc == fnc && detector.Value.ExtraCondition.Load == ld))
                    {
                        key = this.ZoekCentrale(12, detector.Key, tabel, count);
                        if (key != 0)
                        {
                            result = key;
                            return result;
                        }
                    }
                }
                TTDeviceList<int, TTLocalMood> localmoods = tabel.localmoods;
                for (int i = 0; i < localmoods.Count; i++)
                {
                    bool flag = false;
                    // Each local mood is checked over ten outputs. One match is enough to search
                    // for the mood itself as code 8.
                    for (int j = 0; j < 10; j++)
                    {
                        if (localmoods.Values[i].mOutput[j].mFnc == fnc && localmoods.Values[i].mOutput[j].Load == ld)
                        {
                            flag = true;
                            break;
                        }
                    }
                    if (flag)
                    {
                        key = this.ZoekCentrale(8, localmoods.Keys[i], tabel, count);
                        if (key != 0)
                        {
                            result = key;
                            return result;
                        }
                    }
                }
                TTDeviceList<int, TTGeneralMood> generalmoods = tabel.generalmoods;
                for (int i = 0; i < generalmoods.Count; i++)
                {
                    bool flag = false;
                    // General moods are checked over five extra functions, and a match is searched
                    // for as code 10.
                    for (int j = 0; j < 5; j++)
                    {
                        if (generalmoods.Values[i].GetExtFncs(j).mFnc == fnc && generalmoods.Values[i].GetExtFncs(j).Load == ld)
                        {
                            flag = true;
                            break;
                        }
                    }
                    if (flag)
                    {
                        key = this.ZoekCentrale(10, generalmoods.Keys[i], tabel, count);
                        if (key != 0)
                        {
                            result = key;
                            return result;
                        }
                    }
                }
                // timedlmoods are searched for as code 9 and stepfuncties as code 118, each
                // checked over ten outputs.
                TTDeviceList<int, TTLocalMood> timedlmoods = tabel.timedlmoods;
                for (int i = 0; i < timedlmoods.Count; i++)
                {
                    bool flag = false;
                    for (int j = 0; j < 10; j++)
                    {
                        if (timedlmoods.Values[i].mOutput[j].mFnc == fnc && timedlmoods.Values[i].mOutput[j].Load == ld)
                        {
                            flag = true;
                            break;
                        }
                    }
                    if (flag)
                    {
                        key = this.ZoekCentrale(9, timedlmoods.Keys[i], tabel, count);
                        if (key != 0)
                        {
                            result = key;
                            return result;
                        }
                    }
                }
                TTDeviceList<int, TTLocalMood> stepfuncties = tabel.stepfuncties;
                for (int i = 0; i < stepfuncties.Count; i++)
                {
                    bool flag = false;
                    for (int j = 0; j < 10; j++)
                    {
                        if (stepfuncties.Values[i].mOutput[j].mFnc == fnc && stepfuncties.Values[i].mOutput[j].Load == ld)
                        {
                            flag = true;
                            break;
                        }
                    }
                    if (flag)
                    {
                        key = this.ZoekCentrale(118, stepfuncties.Keys[i], tabel, count);
                        if (key != 0)
                        {
                            result = key;
                            return result;
                        }
                    }
                }
                TTDeviceList<int, TTFanFnc> fanfncs = tabel.fanfncs;
                for (int i = 0; i < fanfncs.Count; i++)
                {
                    // A match on either mOutplight or mOutpfan leads to a search as code 7.
                    if (fanfncs.Values[i].mOutplight.mFnc == fnc && fanfncs.Values[i].mOutplight.Load == ld || (fanfncs.Values[i].mOutpfan.mFnc == fnc && fanfncs.Values[i].mOutpfan.Load == ld))
                    {
                        key = this.ZoekCentrale(7, fanfncs.Keys[i], tabel, count);
                        if (key != 0)
                        {
                            result = key;
                            return result;
                        }
                    }
                }
                TTDeviceList<int, TTIfElseFnc> ifelsefncs = tabel.ifelsefncs;
                for (int i = 0; i < ifelsefncs.Count; i++)
                {
                    // A match on either mConfalse or mContrue leads to a search as code 4; a
                    // procesfncs match below uses code 3.
                    if (ifelsefncs.Values[i].mConfalse.mFnc == fnc && ifelsefncs.Values[i].mConfalse.Load == ld || (ifelsefncs.Values[i].mContrue.mFnc == fnc && ifelsefncs.Values[i].mContrue.Load == ld))
                    {
                        key = this.ZoekCentrale(4, ifelsefncs.Keys[i], tabel, count);
                        if (key != 0)
                        {
                            result = key;
                            return result;
                        }
                    }
                }
                TTDeviceList<int, TTProcesFnc> procesfncs = tabel.procesfncs;
                for (int i = 0; i < procesfncs.Count; i++)
                {
                    if (procesfncs.Values[i].mOutp.mFnc == fnc && procesfncs.Values[i].mOutp.Load == ld)
                    {
                        key = this.ZoekCentrale(3, procesfncs.Keys[i], tabel, count);
                        if (key != 0)
                        {
                            result = key;
                            return result;
                        }
                    }
                }
                // Clocks end the chain, because the clock's own address gives the central unit
                // directly.
                foreach (TTClockLine clock in tabel.clocks.Values)
                {
                    if (clock.mOutput.mFnc == fnc && clock.mOutput.Load == ld)
                    {
                        int centralUnit = clock.mAdres.Centrale;
                        result = centralUnit;
                        return result;
                    }
                }
                result = key;
            }
            return result;
        }

        /// <summary>
        /// Runs once, before the first IniWriter is created or any static member is used, and fills
        /// the shared MarkerBytes array with the bytes exactly as listed.
        /// </summary>
        static IniWriter()
        {
            IniWriter.MarkerBytes = new byte[]
            {
                112,
                51,
                48,
                48
            };
        }
    }
}
