/*
 * Reads a GUI description from a directory and adds it to a DoipTable. ReadXorFileStream supplies
 * the content as a memory stream, which is loaded as XML with external resolution turned off. The
 * first GuiTableMainDataHolder element's attributes fill a new DoipGuiTable, and guilicensed
 * elements add licences straight into the table. Each guipage element becomes a GuiPage holding
 * its button, copybutton and gotobutton children, each wired up through ApplyButtonFunction, and
 * function-1004 buttons also register an RGB dimmer and set the shared mRGB_GUI_RECALL flag. Page
 * targets are linked and indexes checked only after every page is read, and the GUI is attached
 * last, so any uncaught failure yields null without attaching it.
 */
using System;
using System.IO;
using System.Xml;
using System.Drawing;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.nbtbase.classes;
using be.cyladex.guitable.guitable;



namespace be.cyladex.nbtfile.doip
{
    public partial class IniReader : IPassWordRequester
    {
        /// <summary>
        /// Returns tabel with the GUI added, tabel untouched when no stream was produced, or null
        /// when anything outside the local try blocks throws. Licences and RGB dimmers go into
        /// tabel as they are read, so a null result can still leave some of them behind in tabel.
        /// </summary>
        public DoipTable ReadGuiV1(DoipTable tabel, DirectoryInfo dirinf)
        {
            // Declared outside the try so the outer catch can close it.
            MemoryStream mStream = null;
            try
            {
                // Map all our controls...
                XmlTextReader doc = null;
                XmlDocument xmlDoc = null;
                // A null stream means there is nothing to parse, so tabel comes back as is and no
                // GUI is added.
                mStream = this.ReadXorFileStream(dirinf);
                if (mStream == null)
                    return tabel;
                DoipGuiTable guitabel = new DoipGuiTable();
                // Get all our controls...
                doc = new XmlTextReader(mStream);
                // Clearing the resolver on both the reader and the document stops DTDs or external
                // entities from being fetched while loading.
                doc.XmlResolver = null;
                xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(doc);

                // GuiTableMainDataHolder
                XmlNodeList mlist = xmlDoc.GetElementsByTagName(@"GuiTableMainDataHolder");

                // Only the first GuiTableMainDataHolder is read; if there is none, Item(0) is
                // null, the Attributes access throws, and the outer catch returns null.
                XmlNamedNodeMap map = mlist.Item(0).Attributes;

                // Each optional attribute sits in its own try: a missing attribute makes
                // GetNamedItem return null and .Value throw, so the field simply keeps its
                // default.
                try
                {
                    guitabel.TDS = Int32.Parse(map.GetNamedItem(@"TDS").Value);
                }
                catch (Exception) { }
                try
                {
                    guitabel.mPath = map.GetNamedItem(@"path").Value;
                }
                catch (Exception) { }
                // Only the directory's name is stored, not its full path.
                guitabel.mSavePath = dirinf.Name;
                try
                {
                    // Boolean.Parse accepts "true"/"false" in any case; anything else, or a
                    // missing attribute, gives false.
                    guitabel.mUseLocationIP = Boolean.Parse(map.GetNamedItem(@"uselocationip").Value);
                }
                catch (Exception)
                {
                    guitabel.mUseLocationIP = false;
                }
                try
                {
                    guitabel.mIPAddress = map.GetNamedItem(@"ipadres").Value;
                }
                catch (Exception) { }
                try
                {
                    // XML attribute names are case-sensitive, so "skin" and "Skin" are separate
                    // attributes; both parses share one try, so if either fails both fall back to
                    // skin 1 and key 0.
                    guitabel.mSkin = Int32.Parse(map.GetNamedItem(@"skin").Value);
                    guitabel.mKey = Int32.Parse(map.GetNamedItem(@"Skin").Value);
                }
                catch (Exception)
                {
                    guitabel.mSkin = 1;
                    guitabel.mKey = 0;
                }
                // From here on the attributes are required: a missing or malformed one ends the
                // whole read with null.
                guitabel.mPortNr = Int32.Parse(map.GetNamedItem(@"poortnr").Value);
                guitabel.mFullscreen = Boolean.Parse(map.GetNamedItem(@"fullscreen").Value);
                guitabel.mGuiDescription.mWidth = Int32.Parse(map.GetNamedItem(@"width").Value);
                guitabel.mGuiDescription.mHeight = Int32.Parse(map.GetNamedItem(@"height").Value);
                guitabel.mAudio = Boolean.Parse(map.GetNamedItem(@"audio").Value);

                //Name:
                guitabel.SetName(map.GetNamedItem(@"name").Value);

                // Get all the licensed controls:
                mlist = xmlDoc.GetElementsByTagName(@"guilicensed");
                // All four attributes are required for each licence, and one already found by the
                // list's Contains check is not added again, so repeated entries do not pile up.
                for (int i = 0; i < mlist.Count; i++)
                {
                    map = mlist[i].Attributes;
                    string controlname = map.GetNamedItem(@"controlname").Value;
                    string controlsucces = map.GetNamedItem(@"succes").Value;
                    string controlexpire = map.GetNamedItem(@"expire").Value;
                    string controlseriel = map.GetNamedItem(@"seriel").Value;
                    GuiLicense licentie = new GuiLicense(controlname, controlsucces, controlexpire, controlseriel);
                    if (!tabel.guilics.Contains(licentie))
                        tabel.guilics.Add(licentie);
                }

                // Get all the gui pages:
                mlist = xmlDoc.GetElementsByTagName(@"guipage");
                // Pages come back in document order and are added in that order.
                for (int i = 0; i < mlist.Count; i++)
                {
                    map = mlist[i].Attributes;
                    string pagename = map.GetNamedItem(@"name").Value;
                    GuiPage gPage;
                    try
                    {
                        // Without a usable index attribute the page gets its one-based position,
                        // so the third guipage gets index 3.
                        int pageindex = Int32.Parse(map.GetNamedItem(@"index").Value);
                        gPage = new GuiPage(pagename, pageindex);
                    }
                    catch (Exception)
                    {
                        gPage = new GuiPage(pagename, i + 1);
                    }

                    // The colour channels are required, and Color.FromArgb throws for values
                    // outside 0 to 255, which fails the whole read.
                    int mR = Int32.Parse(map.GetNamedItem(@"r").Value);
                    int mG = Int32.Parse(map.GetNamedItem(@"g").Value);
                    int mB = Int32.Parse(map.GetNamedItem(@"b").Value);
                    gPage.mBackColor = Color.FromArgb(mR, mG, mB);
                    // Takes the second '/'-separated segment, so "pages/plan.png" gives
                    // "plan.png"; a value with no '/' throws. The name is then joined to the
                    // directory's full path with a backslash.
                    string imageName = map.GetNamedItem(@"image").Value.Split('/')[1];
                    gPage.SetImage(dirinf.FullName + @"\" + imageName);

                    // Voeg toe aan pagina-list:
                    guitabel.mPages.Add(gPage);

                    // Get all the Buttons for this particulair page:
                    XmlNodeList knoppenlist = ((XmlElement)mlist[i]).GetElementsByTagName(@"button");
                    // The search runs on this page's element, so it finds button descendants of
                    // this page only.
                    for (int j = 0; j < knoppenlist.Count; j++)
                    {
                        XmlNamedNodeMap knoppenmap = knoppenlist[j].Attributes;

                        // The address is not part of the function set; it is handed to
                        // ApplyButtonFunction further down.
                        int adres = Int32.Parse(knoppenmap.GetNamedItem(@"adres").Value);

                        // Optional and 0 by default; the fnc checks below may raise it.
                        int decodeadres = 0;
                        try
                        {
                            decodeadres = Int32.Parse(knoppenmap.GetNamedItem(@"decodeadres").Value);
                        }
                        catch (Exception) { }
                        
                        int fnc = Int32.Parse(knoppenmap.GetNamedItem(@"fnc").Value);
                        int typ = Int32.Parse(knoppenmap.GetNamedItem(@"typ").Value);



                        // Codes 20 and 21 both end as 20, and for them and 31 a decode address of
                        // zero or less becomes 1.
                        if (fnc == 20)
                        {
                            fnc = 20;
                            if (decodeadres <= 0)
                                decodeadres = 1;
                        }
                        if (fnc == 21)
                        {
                            // 21 -> 20
                            fnc = 20;
                            if (decodeadres <= 0)
                                decodeadres = 1;
                        }
                        // With changedAudioZoneLoad set, the decode address goes into the high
                        // byte of typ: decodeadres 2 and typ 5 give (2 << 8) | 5 = 517, which fits
                        // the later short cast.
                        if (fnc == 31)
                        {
                            fnc = 31;
                            if (decodeadres <= 0)
                                decodeadres = 1;
                            if (changedAudioZoneLoad)
                            {
                                typ = (decodeadres << 8) | typ;
                            }
                        }
                        // For 1004 only an exact 0 is replaced; the function set built from it is
                        // swapped out further down anyway.
                        if (fnc == 1004)
                        {
                            if (decodeadres == 0)
                                decodeadres = 1;
                        }
                        int val1 = Int32.Parse(knoppenmap.GetNamedItem(@"val1").Value);
                        int val2 = Int32.Parse(knoppenmap.GetNamedItem(@"val2").Value);
                        int controltag = Int32.Parse(knoppenmap.GetNamedItem(@"controltag").Value);
                        // From "x/lamp-floorplan.png" this gives imageonly "lamp" and
                        // imageidentify "-floorplan.png"; an image name without '-' makes
                        // Substring(0, -1) throw and the read return null.
                        string imagetpath = knoppenmap.GetNamedItem(@"image").Value.Split('/')[1];
                        string imageonly = imagetpath.Substring(0, imagetpath.LastIndexOf('-'));
                        string imageidentify = imagetpath.Substring(imagetpath.LastIndexOf('-'));
                        GuiButton curbutton = null;
                        // In floor-plan mode the "-floorplan" marker in the image name picks the
                        // boolean passed to GuiButton, and the image is checked against the
                        // folder's files.
                        if (guitabel.IsFloorPlanBased())
                        {
                            if (imageidentify.Contains(@"-floorplan"))
                            {
                                curbutton = new GuiButton(new TTFncSet((byte)fnc, (short)typ, (byte)decodeadres, 0, (byte)val1, (byte)val2),
                                    controltag, true, imageonly);
                                curbutton.mFncSet.CheckTTFncSet();
                                this.ValidateImageFromFolder(curbutton, dirinf);
                                imagetpath = imagetpath.Replace(@"-floorplan", @"-nobit");
                            }
                            else
                            {
                                curbutton = new GuiButton(new TTFncSet((byte)fnc, (short)typ, (byte)decodeadres, 0, (byte)val1, (byte)val2),
                                    controltag, false, imageonly);
                                curbutton.mFncSet.CheckTTFncSet();
                                this.ValidateImageFromFolder(curbutton, dirinf);
                            }
                        }
                        else
                        {
                            // Outside floor-plan mode every button starts from the built-in
                            // "wit_rond" image and gets its function set afterwards, with no
                            // folder image check.
                            curbutton = new GuiButton((Image)ImageResources.GetObject("wit_rond"), controltag);
                            curbutton.mFncSet = new TTFncSet((byte)fnc, (short)typ, (byte)decodeadres, 0, (byte)val1, (byte)val2);
                            curbutton.mFncSet.CheckTTFncSet();
                        }

                        // This runs before position, size, text and display settings are applied,
                        // so ApplyButtonFunction sees only the function set, image and tag.
                        this.ApplyButtonFunction(curbutton, adres, -1, null, tabel);


                        curbutton.mShowImage = Boolean.Parse(knoppenmap.GetNamedItem(@"showimage").Value);
                        curbutton.mScaleImage = Boolean.Parse(knoppenmap.GetNamedItem(@"scaleimage").Value);
                        int mimagewidth = Int32.Parse(knoppenmap.GetNamedItem(@"imagewidth").Value);
                        int mimageheight = Int32.Parse(knoppenmap.GetNamedItem(@"imageheight").Value);
                        curbutton.SetImage(mimagewidth, mimageheight);

                        // Stored coordinates are shifted by 10 and clamped at zero: locx 40 gives
                        // Left 30, locx 5 gives 0.
                        curbutton.Left = Int32.Parse(knoppenmap.GetNamedItem(@"locx").Value) - 10;
                        curbutton.Top = Int32.Parse(knoppenmap.GetNamedItem(@"locy").Value) - 10;
                        if (curbutton.Left < 0)
                            curbutton.Left = 0;
                        if (curbutton.Top < 0)
                            curbutton.Top = 0;
                        curbutton.Width = Int32.Parse(knoppenmap.GetNamedItem(@"width").Value);
                        curbutton.Height = Int32.Parse(knoppenmap.GetNamedItem(@"height").Value);
                        curbutton.Text = knoppenmap.GetNamedItem(@"name").Value;

                        curbutton.mTextLoc = Int32.Parse(knoppenmap.GetNamedItem(@"textloc").Value);
                        curbutton.mDefaultOpen = Boolean.Parse(knoppenmap.GetNamedItem(@"defaultopen").Value);
                        try
                        {
                            // Optional; when missing, the button keeps whatever GuiButton sets by
                            // default.
                            curbutton.mAllDefaultOpen = Boolean.Parse(knoppenmap.GetNamedItem(@"standardglobalopen").Value);
                        }
                        catch (Exception) { }
                        curbutton.SetDisplayRectWidth(Int32.Parse(knoppenmap.GetNamedItem(@"displaywidth").Value));
                        curbutton.SetDisplayRectHeight(Int32.Parse(knoppenmap.GetNamedItem(@"displayheight").Value)); ;
                        // The display rectangle is shifted by 10 like the button; a button that is
                        // not open by default gets X and Y of -1 whatever was stored, otherwise
                        // negatives are clamped to 0.
                        curbutton.SetDisplayRectX(Int32.Parse(knoppenmap.GetNamedItem(@"displaylocx").Value) - 10);
                        curbutton.SetDisplayRectY(Int32.Parse(knoppenmap.GetNamedItem(@"displaylocy").Value) - 10);
                        if (!curbutton.mDefaultOpen)
                        {
                            curbutton.SetDisplayRectX(-1);
                            curbutton.SetDisplayRectY(-1);
                        }
                        else
                        {
                            if (curbutton.GetDisplayRect().X < 0)
                                curbutton.SetDisplayRectX(0);
                            if (curbutton.GetDisplayRect().Y < 0)
                                curbutton.SetDisplayRectY(0);
                        }
                        curbutton.mReadOnly = Boolean.Parse(knoppenmap.GetNamedItem(@"readonly").Value);

                        // For function 1004 a new RGB dimmer is built at the table's next free
                        // function address for 217. Its red, green and blue channels take typ,
                        // val2 and val1 as their addresses, and it is registered under that id.
                        // The button's function set is then replaced by a 217 set pointing at the
                        // dimmer, after ApplyButtonFunction and CheckTTFncSet already ran on the
                        // original set.
                        if (fnc == 1004)
                        {
                            mRGB_GUI_RECALL = true;
                            // Dit is een opbouw met een rgb-button
                            int dimmerid = tabel.GetNextFunctionAdress(217);
                            TTRGBDimmer tTRGBDimmer = new TTRGBDimmer(@"RGB in gui." + dimmerid, (short)dimmerid, 1);
                            tTRGBDimmer.mRood = new TTFncSet((byte)2, (short)typ, (byte)1, (byte)2, (byte)100, (byte)49);
                            tTRGBDimmer.mGroen = new TTFncSet((byte)2, (short)val2, (byte)1, (byte)2, (byte)100, (byte)49);
                            tTRGBDimmer.mBlauw = new TTFncSet((byte)2, (short)val1, (byte)1, (byte)2, (byte)100, (byte)49);
                            tabel.rgbDimmers.Add(dimmerid, tTRGBDimmer);
                            curbutton.mFncSet = new TTFncSet((byte)217, (short)dimmerid, 1, 2, 255, 0);
                        }

                        // The switch uses the final function set, so a 1004 button reaches the
                        // handler as 217 and a 21 button as 20; nothing is called when no handler
                        // is attached.
                        switch (curbutton.mFncSet.mFnc)
                        {
                            case 2:
                            case 20:
                            case 31:
                            case 217:
                                if (ButtonReadHandler != null)  
                                    ButtonReadHandler(guitabel.mSkin, curbutton, tabel);
                                break;
                        }

                        // Voeg knop toe aan host pagina
                        gPage.mItems.Add(curbutton);
                    }

                    // En nu voor copy-knoppen
                    knoppenlist = ((XmlElement)mlist[i]).GetElementsByTagName(@"copybutton");
                    // Copy buttons build no function set here: the fnc attribute goes to
                    // ApplyButtonFunction as its address, and the target is kept as a raw string.
                    for (int j = 0; j < knoppenlist.Count; j++)
                    {
                        XmlNamedNodeMap knoppenmap = knoppenlist[j].Attributes;
                        int fnc = Int32.Parse(knoppenmap.GetNamedItem(@"fnc").Value);
                        string target = knoppenmap.GetNamedItem(@"target").Value;
                        int controltag = Int32.Parse(knoppenmap.GetNamedItem(@"controltag").Value);
                        string imagetpath = knoppenmap.GetNamedItem(@"image").Value.Split('/')[1];
                        string imageonly = imagetpath.Substring(0, imagetpath.LastIndexOf('-'));
                        GuiButton curbutton = null;

                        // Floor-plan GUIs take the copy button's image from the folder; otherwise
                        // the built-in "wit_rond" image is used.
                        if (guitabel.IsFloorPlanBased())
                        {
                            curbutton = new GuiButton(controltag, imageonly);
                            this.ValidateImageFromFolder(curbutton, dirinf);
                        }
                        else
                            curbutton = new GuiButton((Image)ImageResources.GetObject("wit_rond"), controltag);

                        this.ApplyButtonFunction(curbutton, fnc, -1, null, tabel);
                        curbutton.mTarget = target;
                        curbutton.mShowImage = Boolean.Parse(knoppenmap.GetNamedItem(@"showimage").Value);
                        curbutton.mScaleImage = Boolean.Parse(knoppenmap.GetNamedItem(@"scaleimage").Value);
                        int mimagewidth = Int32.Parse(knoppenmap.GetNamedItem(@"imagewidth").Value);
                        int mimageheight = Int32.Parse(knoppenmap.GetNamedItem(@"imageheight").Value);
                        curbutton.SetImage(mimagewidth, mimageheight);

                        // Position and display handling follow the same shift-by-10 and clamping
                        // rules as ordinary buttons.
                        curbutton.Left = Int32.Parse(knoppenmap.GetNamedItem(@"locx").Value) - 10;
                        curbutton.Top = Int32.Parse(knoppenmap.GetNamedItem(@"locy").Value) - 10;
                        if (curbutton.Left < 0)
                            curbutton.Left = 0;
                        if (curbutton.Top < 0)
                            curbutton.Top = 0;
                        curbutton.Width = Int32.Parse(knoppenmap.GetNamedItem(@"width").Value);
                        curbutton.Height = Int32.Parse(knoppenmap.GetNamedItem(@"height").Value);
                        curbutton.Text = knoppenmap.GetNamedItem(@"name").Value;

                        curbutton.mTextLoc = Int32.Parse(knoppenmap.GetNamedItem(@"textloc").Value);
                        curbutton.mDefaultOpen = Boolean.Parse(knoppenmap.GetNamedItem(@"defaultopen").Value);
                        try
                        {
                            curbutton.mAllDefaultOpen = Boolean.Parse(knoppenmap.GetNamedItem(@"standardglobalopen").Value);
                        }
                        catch (Exception) { }
                        curbutton.SetDisplayRectWidth(Int32.Parse(knoppenmap.GetNamedItem(@"displaywidth").Value));
                        curbutton.SetDisplayRectHeight(Int32.Parse(knoppenmap.GetNamedItem(@"displayheight").Value)); ;
                        curbutton.SetDisplayRectX(Int32.Parse(knoppenmap.GetNamedItem(@"displaylocx").Value) - 10);
                        curbutton.SetDisplayRectY(Int32.Parse(knoppenmap.GetNamedItem(@"displaylocy").Value) - 10);
                        if (!curbutton.mDefaultOpen)
                        {
                            curbutton.SetDisplayRectX(-1);
                            curbutton.SetDisplayRectY(-1);
                        }
                        else
                        {
                            if (curbutton.GetDisplayRect().X < 0)
                                curbutton.SetDisplayRectX(0);
                            if (curbutton.GetDisplayRect().Y < 0)
                                curbutton.SetDisplayRectY(0);
                        }
                        curbutton.mReadOnly = Boolean.Parse(knoppenmap.GetNamedItem(@"readonly").Value);

                        // Voeg knop toe aan host pagina
                        gPage.mItems.Add(curbutton);
                    }

                    // En nu voor gotopagina-knoppen
                    knoppenlist = ((XmlElement)mlist[i]).GetElementsByTagName(@"gotobutton");
                    // Goto buttons always use address 1002 and always load their image from the
                    // folder, whatever the floor-plan mode.
                    for (int j = 0; j < knoppenlist.Count; j++)
                    {
                        XmlNamedNodeMap knoppenmap = knoppenlist[j].Attributes;

                        int adres = 1002;
                        int targetindex = -1;
                                                
                        try
                        {
                            // Without an index, the zero-based target attribute is turned into a
                            // one-based index, so target 0 gives 1, matching the page fallback; if
                            // both are missing the read returns null.
                            targetindex = Int32.Parse(knoppenmap.GetNamedItem(@"index").Value);
                        }
                        catch (Exception)
                        {
                            targetindex = Int32.Parse(knoppenmap.GetNamedItem(@"target").Value) + 1;
                        }

                        
                        int controltag = Int32.Parse(knoppenmap.GetNamedItem(@"controltag").Value);
                        string imagetpath = knoppenmap.GetNamedItem(@"image").Value.Split('/')[1];
                        string imageonly = imagetpath.Substring(0, imagetpath.LastIndexOf('-'));

                        GuiButton curbutton = new GuiButton(controltag, imageonly);
                        this.ValidateImageFromFolder(curbutton, dirinf);
                        this.ApplyButtonFunction(curbutton, adres, -1, null, tabel);

                        // Stored as text, so index 3 becomes "3"; LinkPageTargets works on these
                        // values once all pages exist.
                        curbutton.mTarget = targetindex + "";

                        curbutton.mShowImage = Boolean.Parse(knoppenmap.GetNamedItem(@"showimage").Value);
                        curbutton.mScaleImage = Boolean.Parse(knoppenmap.GetNamedItem(@"scaleimage").Value);
                        int mimagewidth = Int32.Parse(knoppenmap.GetNamedItem(@"imagewidth").Value);
                        int mimageheight = Int32.Parse(knoppenmap.GetNamedItem(@"imageheight").Value);
                        curbutton.SetImage(mimagewidth, mimageheight);

                        curbutton.Left = Int32.Parse(knoppenmap.GetNamedItem(@"locx").Value) - 10;
                        curbutton.Top = Int32.Parse(knoppenmap.GetNamedItem(@"locy").Value) - 10;
                        if (curbutton.Left < 0)
                            curbutton.Left = 0;
                        if (curbutton.Top < 0)
                            curbutton.Top = 0;
                        curbutton.Width = Int32.Parse(knoppenmap.GetNamedItem(@"width").Value);
                        curbutton.Height = Int32.Parse(knoppenmap.GetNamedItem(@"height").Value);
                        curbutton.Text = knoppenmap.GetNamedItem(@"name").Value;

                        // Goto buttons read no display rectangle, default-open or read-only
                        // attributes, so those keep GuiButton's defaults.
                        curbutton.mTextLoc = Int32.Parse(knoppenmap.GetNamedItem(@"textloc").Value);

                        // Voeg knop toe aan host pagina
                        gPage.mItems.Add(curbutton);
                    }
                }
                // Linking runs only after every page is loaded, so a target can point at a page
                // that comes later in the file.
                this.LinkPageTargets(guitabel);

                guitabel.CheckPageIndexen();
                // The GUI is attached only after parsing and page checks succeed, so a failed read
                // never adds a partial GUI.
                tabel.AddGUI(guitabel);
            }
            catch (Exception)
            {
                // The stream is closed before null is returned.
                if (mStream != null)
                    mStream.Close();
                return null;
            }
            return tabel;
        }
    }
}
