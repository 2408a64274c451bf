/*
 * Loads the GUI icon library from folders next to the executable and from the shared library path.
 * It pairs each icon's state images by file name, then fills the ten default icon slots. It also
 * builds the room list of buttons for the icon view, fills the GUI selector and menu, and lays out
 * page buttons for the active GUI. The dictionary mGuiIcons, keyed by GuiIconKey, is shared by all
 * of these: reading adds to it, and the default slots and the doorphone button look icons up in
 * it. ReadGuiIcons must therefore run before the lookups in SetDefaultGuiIcons and
 * BuildGuiRoomList. AddToGuiRoom reads imgDefaultIcons, so it only gets images once the defaults
 * are set.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using be.cyladex.guitable.guitable;
using be.cyladex.guitable.guilibrary;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.screentables;
using System.Drawing;
using System.IO;
using be.cyladex.belvevik.forms.gui;
using System.Drawing.Imaging;

#endregion

namespace be.cyladex.belvevik.forms {
    public partial class FormMain : Form {
        /// <summary>
        /// Rebuilds the icon library from scratch. The Cyladex folder is read first, so its icons
        /// win when a later folder yields the same key. The shared library is read after that, and
        /// the User folder is migrated into it whenever that folder still exists.
        /// </summary>
        private void ReadGuiIcons()
        {
            // A full reload empties the list view and the dictionary, then replaces the default
            // slots with a fresh array of ten nulls, so no icon from a previous read survives.
            lsvGuiIcons.Items.Clear();
            mGuiIcons.Clear();
            imgDefaultIcons = new GuiIcon[10];

            var dirpath = new FileInfo(Application.ExecutablePath);

            // Everything below needs the GUI Icons folder beside the executable. Without it
            // nothing is read and all ten default slots stay null.
            if (Directory.Exists(dirpath.DirectoryName + "\\GUI Icons"))
            {
                //first read cyladex icons
                readGuiIconsFolder(dirpath.DirectoryName + "\\GUI Icons\\Cyladex", true);

                //then read from the combined folder
                if (Directory.Exists(GuiImageLibrary.GetLibraryPathForIcon("")))
                {
                    // The library root is read before the User folder is migrated. Icons already
                    // there keep their keys, and a later read of the same path adds nothing for
                    // them.
                    readGuiIconsFolder(GuiImageLibrary.GetLibraryPathForIcon(""), false);
                }
                //check if folder User exists, then move items to combined folder
                if (Directory.Exists(dirpath.DirectoryName + "\\GUI Icons\\User"))
                {
                    // Moves each User subfolder's files into a library folder of the same name.
                    // Any failure abandons the rest of the move, leaves the User folder in place
                    // and reads the icons still in it from there.
                    try
                    {
                        // The library root must exist before subfolders are created under it and
                        // files are moved into it.
                        if (!Directory.Exists(GuiImageLibrary.GetLibraryPathForIcon("")))
                            Directory.CreateDirectory(GuiImageLibrary.GetLibraryPathForIcon(""));

                        // Only subfolders of User are migrated. Loose files directly in User are
                        // not moved, and Directory.Delete with recursive set to true removes them
                        // with the folder.
                        string[] subdirectories = Directory.GetDirectories(dirpath.DirectoryName + "\\GUI Icons\\User");

                        for (int i = 0; i < subdirectories.Length; i++)
                        {
                            string[] iconstate = Directory.GetFiles(subdirectories[i]);

                            string foldername = new DirectoryInfo(subdirectories[i]).Name;

                            // CreateDirectory does nothing when the folder already exists, so a
                            // User subfolder whose name matches an existing library category
                            // merges into it.
                            Directory.CreateDirectory(GuiImageLibrary.GetLibraryPathForIcon(foldername));

                            for (int j = 0; j < iconstate.Length; j++)
                            {
                                string filename = (new FileInfo(iconstate[j])).Name;
                                // File.Move throws when a file of that name is already at the
                                // target. The catch then takes over, and files moved before that
                                // point stay in the library.
                                File.Move(iconstate[j], GuiImageLibrary.GetLibraryPathForIcon(foldername) + "\\" + filename);
                                // Each moved file gets its permission set at its new location,
                                // using the same path it was moved to.
                                ClsGlb.SetFilePermission(GuiImageLibrary.GetLibraryPathForIcon(foldername) + "\\" + filename);
                            }
                        }
                        //delete User folder
                        Directory.Delete(dirpath.DirectoryName + "\\GUI Icons\\User", true);
                    }
                    catch (Exception ex)
                    {
                        // Reached when any step of the migration fails. The User folder then still
                        // exists, and the icons left in it are read from their old place.
                        readGuiIconsFolder(dirpath.DirectoryName + "\\GUI Icons\\User", false);
                    }
                }
                // Reads the library again so that icons moved in from User are added. Keys already
                // in mGuiIcons from the first read are skipped by the ContainsKey checks in
                // readGuiIconsStates.
                readGuiIconsFolder(GuiImageLibrary.GetLibraryPathForIcon(""), false);

                // The default slots are filled only after every folder has been read, because the
                // library branch looks up paths in mGuiIcons.
                SetDefaultGuiIcons();
            }
        }
        /// <summary>
        /// TDS 15101 screens use built-in resource images as defaults. Every other screen, or no
        /// active screen, uses the Cyladex library files.
        /// </summary>
        private void SetDefaultGuiIcons()
        {
            //check if 15101 needed
            if (GetActiveGui() != null && GetActiveGui().TDS == 15101)
            {
                // GetActiveGui is called twice in the condition. A null active GUI falls through
                // to the library branch.
                SetDefaultGuiIcons(15101);
            }
            else
            {
                SetDefaultGuiIcons(15100);
            }
        }

        /// <summary>
        /// Fills imgDefaultIcons, the slots AddToGuiRoom picks by category number. If the first
        /// attempt throws, the library lookups are repeated once, and a second failure only shows a
        /// message box. Any slots assigned before the failure keep their values.
        /// </summary>
        private void SetDefaultGuiIcons(int TDS)
        {
            var dirpath = new FileInfo(Application.ExecutablePath);

            try
            {
                if (TDS == 15101)
                {
                    // Every slot in this branch is built from the same resource image "item"; only
                    // the number passed to GuiIcon differs.
                    imgDefaultIcons[0] = new GuiIcon((Image)RsmPic.GetObject("item"), 0);
                    imgDefaultIcons[1] = new GuiIcon((Image)RsmPic.GetObject("item"), 1);
                    imgDefaultIcons[2] = new GuiIcon((Image)RsmPic.GetObject("item"), 2);
                    imgDefaultIcons[3] = new GuiIcon((Image)RsmPic.GetObject("item"), 3);
                    imgDefaultIcons[4] = new GuiIcon((Image)RsmPic.GetObject("item"), 4);
                    imgDefaultIcons[5] = new GuiIcon((Image)RsmPic.GetObject("item"), 5);
                    imgDefaultIcons[6] = new GuiIcon((Image)RsmPic.GetObject("item"), 6);
                    imgDefaultIcons[7] = new GuiIcon((Image)RsmPic.GetObject("item"), 7);
                    // Slot 8 is built with the number 4 here, the same as slot 4. Slot 9 is not
                    // assigned in this branch.
                    imgDefaultIcons[8] = new GuiIcon((Image)RsmPic.GetObject("item"), 4);
                }
                else
                {
                    // Each indexer lookup throws KeyNotFoundException when that file was not
                    // loaded, for example when its -off partner is missing. That jumps to the
                    // catch below. Slots 0 and 1 share the same spotlight icon.
                    imgDefaultIcons[0] = mGuiIcons[GuiIconKey(dirpath.DirectoryName + "\\GUI Icons\\Cyladex\\Lights\\SpotLight001-S-on.gif")];
                    imgDefaultIcons[1] = mGuiIcons[GuiIconKey(dirpath.DirectoryName + "\\GUI Icons\\Cyladex\\Lights\\SpotLight001-S-on.gif")];
                    imgDefaultIcons[2] = mGuiIcons[GuiIconKey(dirpath.DirectoryName + "\\GUI Icons\\Cyladex\\Devices\\WallSocket001-S-on.gif")];
                    imgDefaultIcons[3] = mGuiIcons[GuiIconKey(dirpath.DirectoryName + "\\GUI Icons\\Cyladex\\Moods\\Mood001-S-on.gif")];
                    imgDefaultIcons[4] = mGuiIcons[GuiIconKey(dirpath.DirectoryName + "\\GUI Icons\\Cyladex\\Motors\\SunShade001-S-opening.gif")];
                    imgDefaultIcons[5] = mGuiIcons[GuiIconKey(dirpath.DirectoryName + "\\GUI Icons\\Cyladex\\Sensors\\Thermostat008-S-on.gif")];
                    imgDefaultIcons[6] = mGuiIcons[GuiIconKey(dirpath.DirectoryName + "\\GUI Icons\\Cyladex\\Audio\\Speaker007-S-on.gif")];
                    imgDefaultIcons[7] = mGuiIcons[GuiIconKey(dirpath.DirectoryName + "\\GUI Icons\\Cyladex\\Urls\\Camera001-S-on.gif")];
                    imgDefaultIcons[8] = mGuiIcons[GuiIconKey(dirpath.DirectoryName + "\\GUI Icons\\Cyladex\\Motors\\Motor001-S-on.gif")];
                    imgDefaultIcons[9] = mGuiIcons[GuiIconKey(dirpath.DirectoryName + "\\GUI Icons\\Cyladex\\Urls\\Camera002-S-on.gif")];
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // This repeats the library lookups of the other branch. It mainly helps when
                    // the resource images failed in the 15101 branch; after a failed library
                    // lookup it fails again the same way.
                    imgDefaultIcons[0] = mGuiIcons[GuiIconKey(dirpath.DirectoryName + "\\GUI Icons\\Cyladex\\Lights\\SpotLight001-S-on.gif")];
                    imgDefaultIcons[1] = mGuiIcons[GuiIconKey(dirpath.DirectoryName + "\\GUI Icons\\Cyladex\\Lights\\SpotLight001-S-on.gif")];
                    imgDefaultIcons[2] = mGuiIcons[GuiIconKey(dirpath.DirectoryName + "\\GUI Icons\\Cyladex\\Devices\\WallSocket001-S-on.gif")];
                    imgDefaultIcons[3] = mGuiIcons[GuiIconKey(dirpath.DirectoryName + "\\GUI Icons\\Cyladex\\Moods\\Mood001-S-on.gif")];
                    imgDefaultIcons[4] = mGuiIcons[GuiIconKey(dirpath.DirectoryName + "\\GUI Icons\\Cyladex\\Motors\\SunShade001-S-opening.gif")];
                    imgDefaultIcons[5] = mGuiIcons[GuiIconKey(dirpath.DirectoryName + "\\GUI Icons\\Cyladex\\Sensors\\Thermostat008-S-on.gif")];
                    imgDefaultIcons[6] = mGuiIcons[GuiIconKey(dirpath.DirectoryName + "\\GUI Icons\\Cyladex\\Audio\\Speaker007-S-on.gif")];
                    imgDefaultIcons[7] = mGuiIcons[GuiIconKey(dirpath.DirectoryName + "\\GUI Icons\\Cyladex\\Urls\\Camera001-S-on.gif")];
                    imgDefaultIcons[8] = mGuiIcons[GuiIconKey(dirpath.DirectoryName + "\\GUI Icons\\Cyladex\\Motors\\Motor001-S-on.gif")];
                    imgDefaultIcons[9] = mGuiIcons[GuiIconKey(dirpath.DirectoryName + "\\GUI Icons\\Cyladex\\Urls\\Camera002-S-on.gif")];

                }
                catch (Exception e)
                {
                    // Only a message is shown. The slots that could not be set stay as they were,
                    // and AddToGuiRoom skips setting images on null slots.
                    MessageBox.Show("Failed to load default GUI Icons, check installed GUI Icons", "CYLADEX");
                }

            }
        }

        /// <summary>
        /// Makes sure the folder and its seven category subfolders exist, ignoring any failure such
        /// as a read-only location. It then reads every subfolder it finds, not just the seven, so
        /// an extra user-made folder is read as well, with type 0.
        /// </summary>
        private void readGuiIconsFolder(string folder, bool cyladex)
        {
            try
            {
                // CreateDirectory creates missing parent folders and does nothing for folders that
                // already exist, so calling it on every read is harmless.
                Directory.CreateDirectory(folder);
                Directory.CreateDirectory(folder + "\\Lights");
                Directory.CreateDirectory(folder + "\\Devices");
                Directory.CreateDirectory(folder + "\\Moods");
                Directory.CreateDirectory(folder + "\\Motors");
                Directory.CreateDirectory(folder + "\\Sensors");
                Directory.CreateDirectory(folder + "\\Audio");
                Directory.CreateDirectory(folder + "\\Urls");
            }
            catch (Exception e)
            {
                //ignore
            }
            // This is checked because the creation above may have failed silently.
            if (Directory.Exists(folder))
            {
                string[] subdirectories = Directory.GetDirectories(folder);

                for (int i = 0; i < subdirectories.Length; i++)
                {
                    readGuiIconsStates(subdirectories[i], cyladex);
                }
            }

        }

        /// <summary>
        /// Each file whose state part is -on or -opening starts an icon, and its partner states are
        /// loaded from files with the same base name. Other state files are only read as partners.
        /// Any exception skips just that file, so one broken or oddly named file does not stop the
        /// rest.
        /// </summary>
        private void readGuiIconsStates(string folder, bool cyladex)
        {
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            // Only files directly in the category folder are listed; deeper subfolders are not
            // read.
            string[] iconstate = Directory.GetFiles(folder);


            for (int j = 0; j < iconstate.Length; j++)
            {
                try
                {
                    // The name is the full path up to the last '-', and the state runs from that
                    // '-' up to the last '.'. Example: ...\Lights\SpotLight001-S-on.gif gives the
                    // name ...\Lights\SpotLight001-S, the state -on and the extension .gif. A path
                    // with no '-' makes Substring throw, and the file is skipped.
                    string name = iconstate[j].Substring(0, iconstate[j].LastIndexOf('-'));
                    string state = iconstate[j].Substring(iconstate[j].LastIndexOf('-'), iconstate[j].LastIndexOf('.') - iconstate[j].LastIndexOf('-'));

                    if (state.Equals("-on"))
                    {
                        // The extension is always taken as 4 characters, so .gif and .png work,
                        // while .jpeg is cut to .jpe and its partner lookups then fail. An
                        // extension shorter than 3 letters throws, and the file is skipped.
                        string ext = iconstate[j].Substring(iconstate[j].LastIndexOf('.'), 4);

                        Image imgON = GetImage(name + "-on" + ext);
                        Image imgOFF = GetImage(name + "-off" + ext);

                        // An on image without a matching off file, or one that cannot be decoded,
                        // is dropped without any message.
                        if (imgON != null && imgOFF != null)
                        {
                            // FileInfo on the name without its state gives the category from its
                            // parent folder. Its Name, for example SpotLight001-S, becomes the
                            // icon's display name.
                            var dirpath = new FileInfo(name);
                            // A folder name outside the seven cases leaves type 0.
                            int type = 0;

                            switch (dirpath.Directory.Name)
                            {
                                case "Lights":
                                    type = 1;
                                    break;
                                case "Devices":
                                    type = 2;
                                    break;
                                case "Moods":
                                    type = 3;
                                    break;
                                case "Motors":
                                    type = 4;
                                    break;
                                case "Sensors":
                                    type = 5;
                                    break;
                                case "Audio":
                                    type = 6;
                                    break;
                                case "Urls":
                                    type = 7;
                                    break;
                            }

                            int fon = GetTimeFrameCount(imgON);
                            int foff = GetTimeFrameCount(imgOFF);
                            bool animate = false;
                            // The icon is marked animated when either state has more than one time
                            // frame.
                            if (fon > 1 || foff > 1)
                            {
                                animate = true;
                            }

                            // For files with a 4-character extension, name + state + ext rebuilds
                            // the original path. The first folder read wins for a given key,
                            // because later duplicates are not added.
                            string key = GuiIconKey(name + state + ext);
                            if (!mGuiIcons.ContainsKey(key))
                            {
                                var icon = new GuiIcon(name + state + ext, dirpath.Name, imgON, type, cyladex, false, animate);
                                mGuiIcons.Add(key, icon);
                            }
                        }
                    }
                    else if (state.Equals("-opening"))
                    {
                        // Same extension rule as the -on branch: exactly 4 characters are taken.
                        string ext = iconstate[j].Substring(iconstate[j].LastIndexOf('.'), 4);

                        Image imgopened = GetImage(name + "-opened" + ext);
                        Image imgopening = GetImage(name + "-opening" + ext);
                        Image imgclosed = GetImage(name + "-closed" + ext);
                        Image imgclosing = GetImage(name + "-closing" + ext);

                        // All four motion states must load; if any one of them is missing, nothing
                        // is added for this name.
                        if (imgopened != null && imgopening != null && imgclosed != null && imgclosing != null)
                        {
                            var dirpath = new FileInfo(name);
                            // The type is fixed at 4 whatever folder the files are in, unlike the
                            // -on branch, which reads the type from the folder.
                            int type = 4;

                            int fopened = GetTimeFrameCount(imgopened);
                            int fopening = GetTimeFrameCount(imgopening);
                            int fclosed = GetTimeFrameCount(imgclosed);
                            int fclosing = GetTimeFrameCount(imgclosing);
                            bool animate = false;
                            if (fopened > 1 || fopening > 1 || fclosed > 1 || fclosing > 1)
                            {
                                animate = true;
                            }

                            string key = GuiIconKey(name + state + ext);
                            if (!mGuiIcons.ContainsKey(key))
                            {
                                // The opening image is the one passed, and the sixth argument is
                                // true here where the -on branch passes false.
                                var icon = new GuiIcon(name + state + ext, dirpath.Name, imgopening, type, cyladex, true, animate);
                                mGuiIcons.Add(key, icon);
                            }
                        }
                    }
                }
                catch (System.Exception ex) { }
            }
        }

        /// <summary>
        /// The key of an icon in mGuiIcons: its file, with the separators of this system. Mono
        /// lists the files of a folder given with backslashes with slashes after it.
        /// </summary>
        private static string GuiIconKey(string path)
        {
            // On Windows the path comes back unchanged. Under Mono on Linux, ...\GUI
            // Icons\Cyladex\Urls\Camera002-S-on.gif becomes the same path with '/', which matches
            // what Directory.GetFiles returned when the folder was read.
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// The number of time frames of an animation, 1 for a still picture. Mono's GDI+ gives a
        /// still GIF no time dimension, and asking its time frames would throw.
        /// </summary>
        private static int GetTimeFrameCount(Image image)
        {
            foreach (Guid dimension in image.FrameDimensionsList)
            {
                if (dimension == FrameDimension.Time.Guid)
                {
                    // An animated GIF with, for example, 12 frames returns 12. A still image has
                    // no time dimension and falls through to return 1.
                    return image.GetFrameCount(FrameDimension.Time);
                }
            }
            return 1;
        }

        /// <summary>
        /// Returns an in-memory copy of the image, or null on any failure. The copy is re-encoded
        /// into a MemoryStream so the file is not kept locked, which a Bitmap built from a file
        /// path does for its lifetime. GDI+ opens the file itself, so it gets this system's
        /// separators (MONO_IOMAP maps only the framework's own file calls).
        /// </summary>
        private Image GetImage(string filename)
        {
            Image image = null;
            try
            {
                image = new Bitmap(GuiIconKey(filename));
                ImageFormat format = image.RawFormat;
                // Saving needs an encoder for the decoded format. If none is installed for it, the
                // copy is written as PNG instead.
                if (Array.Find(ImageCodecInfo.GetImageEncoders(), codec => codec.FormatID == format.Guid) == null)
                {
                    format = ImageFormat.Png;
                }
                MemoryStream ms = new MemoryStream();
                image.Save(ms, format);
                // The stream is rewound so FromStream reads from the start. It is not disposed,
                // because GDI+ needs the source stream for as long as the image exists.
                ms.Position = 0;
                Image img = Image.FromStream(ms);
                image.Dispose();
                image = null;
                return img;
            }
            catch (System.Exception ex)
            {
                // Disposing the partly built bitmap releases the file handle even when the copy
                // fails.
                if (image != null)
                {
                    image.Dispose();
                    image = null;
                }
                return null;
            }
        }

        private void BuildGuiRoomList()
        {
            DoipGuiTable gui = new DoipGuiTable();
            gui.AutoGenerated = true;
            // CheckScreenTable fills the new table from the current DoipTable before the
            // visualiser is initialised on it.
            new ScreenBuilder(DoipTableManager.Instance.DoipTable).CheckScreenTable(gui);
            ScreenVisualiser sv = new ScreenVisualiser(DoipTableManager.Instance.DoipTable);
            sv.init(gui);

            this.Cursor = Cursors.WaitCursor;
            // The camera button is added only when the selected GUI has TDS 15105 and none of its
            // buttons on any page has function 216 with action 218. Any exception in this check is
            // swallowed, leaving addCamera as it was at that moment.
            bool addCamera = false;
            try
            {
                if (ListGuitoolStripComboBox.SelectedItem != null)
                {
                    DoipGuiTable guiSel = DoipTableManager.Instance.DoipTable.guis[((CmbObject)ListGuitoolStripComboBox.SelectedItem).Index];

                    if (guiSel.TDS == 15105)
                    {
                        addCamera = true;
                        foreach (GuiPage page in guiSel.mPages)
                        {
                            foreach (GuiButton gb in page.mItems)
                            {
                                if (gb.mFncSet.mFnc == 216 && gb.mFncSet.Act == 218)
                                {
                                    addCamera = false;
                                    break;
                                }
                            }

                            // The inner break only leaves the button loop, so the outer loop is
                            // left here too once a match is found.
                            if (!addCamera)
                                break;
                        }
                    }
                }
            }
            catch (Exception ex) { }

            // guirooms is replaced on each call. SortedList.Add throws on a duplicate key, so two
            // rooms reporting the same number would abort the build.
            guirooms = new SortedList<int, GuiRoom>();

            foreach (RoomVisual rv in sv.Rooms)
            {

                GuiRoom GR = new GuiRoom(rv.RoomName);

                guirooms.Add(rv.GetRoomNr(), GR);

                // The visualiser must be switched to this room before its items are read by
                // AddToGuiRoom.
                sv.SetRoom(rv.GetRoomNr());

                // Calls for categories 1 to 7 in order, so each room's items are grouped by
                // category in that order.
                AddToGuiRoom(1, sv, GR);
                AddToGuiRoom(2, sv, GR);
                AddToGuiRoom(3, sv, GR);
                AddToGuiRoom(4, sv, GR);
                AddToGuiRoom(5, sv, GR);
                AddToGuiRoom(6, sv, GR);
                AddToGuiRoom(7, sv, GR);
            }
            cmbRooms.Items.Clear();
            // The SortedList yields rooms by ascending room number, which sets their order in
            // cmbRooms.
            foreach (GuiRoom gr in guirooms.Values)
            {
                var dirpath = new FileInfo(Application.ExecutablePath);

                if (addCamera && mGuiIcons.ContainsKey(GuiIconKey(dirpath.DirectoryName + "\\GUI Icons\\Cyladex\\Urls\\Camera002-S-on.gif")))
                {
                    // Skipped if Camera002 was not loaded into mGuiIcons.
                    GuiButton ndoor = new GuiButton(mGuiIcons[GuiIconKey(dirpath.DirectoryName + "\\GUI Icons\\Cyladex\\Urls\\Camera002-S-on.gif")], 7);
                    // This function set uses the same 216 and 218 values that the check above
                    // looks for, so a GUI that already has such a button gets no second one.
                    ndoor.mFncSet = new TTFncSet(216, 0, 0, 218, 0, 0);
                    ndoor.mDisplayName = "Video Doorphone";
                    ndoor.Text = "Video Doorphone";

                    gr.Items.Add(ndoor);
                }
                cmbRooms.Items.Add(gr);
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Sets the visualiser's Icon to the category, then makes a button for each item it lists.
        /// Each button's function set carries the address's function, number and Centrale, with
        /// zeros for the rest. The image comes from the default slot with the category's number,
        /// and nothing is set when that slot is null.
        /// </summary>
        private void AddToGuiRoom(int icon, ScreenVisualiser sv, GuiRoom gr)
        {
            sv.Icon = icon;
            foreach (ItemVisual iv in sv.Items)
            {
                byte fnc = iv.GetAdres().mFnc;

                GuiButton gb = new GuiButton(new TTFncSet(fnc, iv.GetAdres().mNr, iv.GetAdres().Centrale, 0, 0, 0), icon, iv.ItemName, iv.ItemToolTip);

                if (icon == 4) //MOTORS
                {
                    if (iv.GetAdres().IsMotorFunction)
                    {
                        if (imgDefaultIcons[icon] != null)
                        {
                            gb.SetImage(imgDefaultIcons[icon]);
                        }
                        // mMotor is set only for motor functions, whether or not an image was
                        // available.
                        gb.mMotor = true;
                    }
                    else
                    {
                        // Non-motor items in the motor category get slot 8, but the null check
                        // here is on slot 4.
                        if (imgDefaultIcons[icon] != null)
                        {
                            gb.SetImage(imgDefaultIcons[8]);
                        }
                    }
                }
                else if (icon == 5) //SENSORS
                {
                    //only show tempsensors & thermostats
                    if (fnc != 20 && fnc != 19)
                    {
                        // continue skips the Add below, so sensors with other function codes get
                        // no button at all.
                        continue;
                    }
                    else
                    {
                        if (imgDefaultIcons[icon] != null)
                        {
                            gb.SetImage(imgDefaultIcons[icon]);
                        }
                    }
                }
                else
                {
                    if (imgDefaultIcons[icon] != null)
                    {
                        gb.SetImage(imgDefaultIcons[icon]);
                    }
                }

                gr.Items.Add(gb);
            }
        }
        // fill the ComboBox with all Guis
        private void fillGuiList()
        {
            // The selection is saved before the lists are cleared and restored at the end, so a
            // rebuild keeps the same position when it still exists.
            int index = ListGuitoolStripComboBox.SelectedIndex;

            ListGuitoolStripComboBox.Items.Clear();
            selectActiveGUIToolStripMenuItem.DropDownItems.Clear();

            foreach (DoipGuiTable gui in DoipTableManager.Instance.DoipTable.guis.Values)
            {
                string disp = "TDS" + gui.TDS + ": " + gui.GetName();
                // The combo entry carries the GUI's mKey, while the menu item's Tag below holds
                // the GUI's position among the values. The two are different values.
                ListGuitoolStripComboBox.Items.Add(new CmbObject(gui.mKey, disp));

                ToolStripMenuItem toolstripmenu = new ToolStripMenuItem(gui.GetName(), null, ActiveGuiMenuItem_Clicked);
                toolstripmenu.Tag = DoipTableManager.Instance.DoipTable.guis.IndexOfValue(gui);
                selectActiveGUIToolStripMenuItem.DropDownItems.Add(toolstripmenu);
            }

            if (DoipTableManager.Instance.DoipTable.guis.Count > 0)
            {
                ListGuitoolStripComboBox.Enabled = true;

                GuiPropertiestoolStripButton.Enabled = true;
                DeleteGuitoolStripButton.Enabled = true;
                spcGuisoft.Enabled = true;

                selectActiveGUIToolStripMenuItem.Enabled = true;
                DeleteGuiToolStripMenuItem.Enabled = true;
                EditGuiToolStripMenuItem.Enabled = true;
            }
            else
            {
                // erase pages
                foreach (RadioButton btn in mPageButtons)
                {
                    pnlGuiWithIconsRooms.Controls.Remove(btn);
                }
                mPageButtons.Clear();
                // erase items
                pnlGUI.Controls.Clear();

                ListGuitoolStripComboBox.Enabled = false;

                GuiPropertiestoolStripButton.Enabled = false;
                DeleteGuitoolStripButton.Enabled = false;
                selectActiveGUIToolStripMenuItem.Enabled = false;
                DeleteGuiToolStripMenuItem.Enabled = false;
                EditGuiToolStripMenuItem.Enabled = false;

                spcGuisoft.Enabled = false;
            }

            if (index != -1)
            {
                try
                {
                    // An index beyond the new list, for example 3 after shrinking to 2 GUIs,
                    // throws. The exception is swallowed, and the list is left with no selection.
                    ListGuitoolStripComboBox.SelectedIndex = index;
                }
                catch
                {
                }
            }
        }

        // fill the buttons with all pages of the active GUI
        private void fillGUIPages()
        {
            // Rebuilds the page buttons and lays out the screen panels for the active GUI:
            // floor-plan GUIs and TDS 15101 each have their own layout. It ends by activating page
            // 0, except when a 15101 GUI has no pages.
            pnlGuiWithIconsRooms.Location = new Point(0, 0);

            // erase pages
            foreach (RadioButton btn in mPageButtons)
            {
                pnlGuiWithIconsRooms.Controls.Remove(btn);
            }
            mPageButtons.Clear();

            // get the GUI that will be filled
            DoipGuiTable gui = GetActiveGui();

            // With no active GUI but GUIs listed, this selects the first one and returns without
            // building pages. The panel is hidden only when the list is empty.
            if (gui == null)
            {
                if (ListGuitoolStripComboBox.Items.Count > 0)
                {
                    ListGuitoolStripComboBox.SelectedIndex = 0;
                    return;
                }
                pnlGuiWithIconsRooms.Visible = false;
                return;
            }

            pnlGuiWithIconsRooms.Visible = true;

            if (gui.IsFloorPlanBased())
            {
                tstGuiRaster.Visible = true;

                // The outer panel adds margins around the screen, for example 877 x 545 for an 800
                // x 480 screen. The screen panel sits at 67, 55 inside it.
                pnlGuiWithIconsRooms.Size = new Size(gui.mGuiDescription.mWidth + 57 + 20, gui.mGuiDescription.mHeight + 45 + 20);
                pnlGuiScreen.Size = new Size(gui.mGuiDescription.mWidth, gui.mGuiDescription.mHeight);
                pnlGuiScreen.Left = 67;
                pnlGuiScreen.Top = 55;

                vScrollBar1.Maximum = pnlGuiWithIconsRooms.Height;
                hScrollBar1.Maximum = pnlGuiWithIconsRooms.Width;

                RecalculateScrollbars();

                int w = 0, wx = 0, h = 0, hy = 0;

                RechtHoeken = new List<InAccessiblePanel>();

                pnlGUI.RasterVisible = tsbShowRaster.Checked;

                tsnInterval.Value = pnlGUI.Interval;
                tsnOffsetX.Value = pnlGUI.OffsetX;
                // The offsets must stay below the interval, for example 0 to 19 for an interval of
                // 20.
                tsnOffsetX.Maximum = pnlGUI.Interval - 1;
                tsnOffsetY.Value = pnlGUI.OffsetY;
                tsnOffsetY.Maximum = pnlGUI.Interval - 1;

                // w, h, wx and hy give the free area of pnlGUI inside the screen. The rectangles
                // added to RechtHoeken mark the bands taken by the skin. Any skin other than 1 or
                // 2 leaves all four at 0 and adds no rectangles.
                switch (gui.mSkin)
                {
                    case 1:

                        // Skin 1 reserves a left band 67 wide and a top band 52 high, or 76 in
                        // fullscreen. For 800 x 480 in windowed mode, pnlGUI is at 67, 52 with
                        // size 733 x 428.
                        w = gui.mGuiDescription.mWidth - 67;
                        wx = 67;

                        h = gui.mGuiDescription.mHeight - 52;
                        hy = 52;
                        if (gui.mFullscreen)
                        {
                            h = gui.mGuiDescription.mHeight - 76;
                            hy = 76;
                        }

                        RechtHoeken.Add(new InAccessiblePanel(true, false, new Rectangle(0, 0, gui.mGuiDescription.mWidth, hy)));
                        RechtHoeken.Add(new InAccessiblePanel(false, false, new Rectangle(0, hy, wx, h)));

                        break;
                    case 2:

                        w = gui.mGuiDescription.mWidth;
                        wx = 0;

                        h = gui.mGuiDescription.mHeight - 45;
                        hy = 45;

                        if (gui.mFullscreen)
                        {
                            h = gui.mGuiDescription.mHeight - 69;
                            hy = 69;
                        }
                        RechtHoeken.Add(new InAccessiblePanel(true, false, new Rectangle(0, 0, gui.mGuiDescription.mWidth, hy)));
                        // Skin 2 reserves a top band of 45, or 69 in fullscreen, plus a 188 x 188
                        // square in the bottom-right corner.
                        RechtHoeken.Add(new InAccessiblePanel(false, true, new Rectangle(gui.mGuiDescription.mWidth - 188, gui.mGuiDescription.mHeight - 188, 188, 188)));

                        if (gui.TDS == 15111)
                        {
                            // For TDS 15111, a 300-wide band below the top band is also reserved,
                            // and pnlGUI starts to the right of it.
                            RechtHoeken.Add(new InAccessiblePanel(false, false, new Rectangle(0, hy, 300, gui.mGuiDescription.mHeight - hy)));
                            wx = 300;
                            w = gui.mGuiDescription.mWidth - wx;
                        }

                        break;
                }

                pnlGUI.Left = wx;
                pnlGUI.Top = hy;
                pnlGUI.Size = new Size(w, h);

                // create new pages
                foreach (GuiPage page in gui.mPages)
                {
                    RadioButton btn = new RadioButton();
                    btn.Appearance = Appearance.Button;
                    btn.AutoCheck = true;
                    btn.TextAlign = ContentAlignment.MiddleCenter;
                    btn.Text = page.mName;
                    btn.Tag = page.GetIndex();
                    btn.Click += new EventHandler(PageButton_Click);

                    mPageButtons.Add(btn);
                }

                btnRight.Location = new Point(gui.mGuiDescription.mWidth + 10, 0);

                // Integer division: for a width of 800, (800 - 114) / 180 gives 3 visible page
                // buttons.
                int numberpagesvisible = (gui.mGuiDescription.mWidth - 114) / 180;

                // need to be 1 at least
                if (numberpagesvisible < 1)
                {
                    numberpagesvisible = 1;
                }

                int totalpages = mPageButtons.Count;
                // The count is capped at the number of pages. With no pages it becomes 0; the
                // float division below then throws nothing, and the sizing loop has no buttons to
                // handle.
                if (numberpagesvisible > totalpages)
                {
                    numberpagesvisible = totalpages;
                }

                mLeftPage = 0;
                mNumberPages = numberpagesvisible;


                // Width 800 with 3 visible pages gives (800 - 114 - 8) / 3 = 226 per button,
                // leaving 2-pixel gaps.
                float w_button = ((float)(gui.mGuiDescription.mWidth - 114 - 2 * (numberpagesvisible + 1))) / ((float)numberpagesvisible);

                foreach (RadioButton btn in mPageButtons)
                {
                    int ind = mPageButtons.IndexOf(btn);

                    btn.Size = new Size((int)w_button, 45);

                    //place the visible ones
                    if (ind < numberpagesvisible)
                    {
                        // The buttons go at x = 126, 354 and 582 in the example. Buttons beyond
                        // the visible count stay in mPageButtons but are not added to the panel.
                        btn.Location = new Point(126 + ((int)w_button) * ind + 2 * ind, 0);

                        pnlGuiWithIconsRooms.Controls.Add(btn);
                        btn.BringToFront();
                    }

                }
            }
            else if (gui.TDS == 15101)
            {
                tstGuiRaster.Visible = false;

                RechtHoeken = new List<InAccessiblePanel>();

                pnlGUI.RasterVisible = false;

                // TDS 15101 uses a fixed 300 x 500 screen that pnlGUI fills completely, with no
                // raster and no reserved bands.
                pnlGuiWithIconsRooms.Size = new Size(300 + 77, 500 + 65);
                pnlGuiScreen.Size = new Size(300, 500);
                pnlGuiScreen.Left = 67;
                pnlGuiScreen.Top = 55;

                pnlGUI.Left = 0;
                pnlGUI.Top = 0;
                pnlGUI.Width = pnlGuiScreen.Width;
                pnlGUI.Height = pnlGuiScreen.Height;

                vScrollBar1.Maximum = pnlGuiWithIconsRooms.Height;
                hScrollBar1.Maximum = 0;

                RecalculateScrollbars();

                if (gui.AutoGenerated)
                {
                    new ScreenBuilder(DoipTableManager.Instance.DoipTable).CheckScreenTable(gui);
                    mVisualiser = new ScreenVisualiser(DoipTableManager.Instance.DoipTable);
                    mVisualiser.init(gui);

                    foreach (RoomVisual rv in mVisualiser.Rooms)
                    {
                        if (rv.RoomVisible)
                        {
                            Add_iSGUI_PageButton(rv.RoomName, rv.GetRoomNr());
                        }
                    }
                }
                else
                {
                    foreach (GuiPage page in gui.mPages)
                    {
                        Add_iSGUI_PageButton(page.mName, page.GetIndex());
                    }
                }

                int numberpagesvisible = 1;

                int totalpages = mPageButtons.Count;
                // Returning here also skips SetActivePageByIndex, so a 15101 GUI without pages
                // activates none.
                if (totalpages == 0) { return; }
                if (numberpagesvisible > totalpages) { numberpagesvisible = totalpages; }

                mLeftPage = 0;
                mNumberPages = numberpagesvisible;

                {
                    // Only the first page button is placed. The others stay in mPageButtons, off
                    // the panel.
                    RadioButton btn = mPageButtons[0];

                    btn.Location = new Point(btnLeft.Right + 5, 0);

                    pnlGuiWithIconsRooms.Controls.Add(btn);
                    btn.BringToFront();

                    // With the 377-wide panel, btnRight ends up at x = 310.
                    btnRight.Location = new Point(pnlGuiWithIconsRooms.Width - 57 - 10, 0);
                }

            }

            // GUIs that are neither floor-plan based nor TDS 15101 skip both layouts and arrive
            // here with their page buttons cleared.
            SetActivePageByIndex(0);
        }

        /// <summary>
        /// Only creates, sizes and records the button at a fixed 146 x 45. Placing it on the panel
        /// is left to fillGUIPages, which adds just the first one. The Tag holds either a room
        /// number or a page index, depending on the caller.
        /// </summary>
        private void Add_iSGUI_PageButton(string name, int roomnr)
        {
            RadioButton btn = new RadioButton();
            btn.Text = name;
            btn.Appearance = Appearance.Button;
            btn.TextAlign = ContentAlignment.MiddleCenter;
            btn.Tag = roomnr;

            mPageButtons.Add(btn);

            btn.Size = new Size(146, 45);
        }
    }
}
