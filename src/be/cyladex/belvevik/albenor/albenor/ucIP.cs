/*
 * A panel for an IP audio output that shows that output's devices as rows and lets the user add
 * one. Adding a device runs the device picker and, for the DENON_HEOS driver over avtcp, UPnP
 * discovery through FrmUPnPDiscovery. Zones, sources and extra devices are then created through
 * IDoipTableManager, and for the DENON_AVR and SONOS drivers a config dialog is shown before
 * ReCalChilds rebuilds the rows. ReCalChilds builds one control per device in mOutput.mDevices and
 * chooses the control type by serial type. Amplifier rows raise SearchBtnClicked to reopen
 * discovery or configuration, and only they receive source lists from UpdateSources and
 * FullUpdate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using System.Resources;
using be.cyladex.nbtfile.doip;
using be.cyladex.belvevik.albenor.albenor.classes;
using be.cyladex.belvevik.albenor.albenor.forms;
using be.cyladex.resources.Resources;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip.interfaces.audio;
using be.cyladex.nbtfile.interfaces;
using be.cyladex.irtable.irtable.serialtype;
using Irtable = be.cyladex.irtable.irtable;

namespace be.cyladex.belvevik.albenor.albenor
{
    public class ucIP : ucAudioOutput
    {
        private IDoipTableManager mDoipTableManager;

        /// <summary>
        /// Leaves mDoipTableManager null and does not wire the add button.
        /// </summary>
        public ucIP()
        {
        }

        public ucIP(Irtable.IPOutput r, FrmALBENOR parent, IDoipTableManager doipTableManager)
            : base(r, parent)
        {
            this.mDoipTableManager = doipTableManager;
            pnIpType.Text = BelvevikNames.IpDevices;
            btnAddDevice.Click += new EventHandler(btnAddDevice_Click);
        }

        void btnAddDevice_Click(object sender, EventArgs e)
        {
            // Taken before the picker dialog opens, so it is the interface that was selected when
            // the button was clicked.
            InputInterface iInterface = this.formAV_Soft.GetSelectedInterface();

            if (ShowFormSelectDevice() != DialogResult.OK)
                return;

            // After the picker returns OK, the last entry in mDevices is treated as the device
            // just chosen, and its brand and type keys look up the serial type in SerialLibrary.
            Irtable.TTSerialDevice ttDevice = mOutput.mDevices[mOutput.mDevices.Count - 1];
            Irtable.SerialBrand serialBrand = Irtable.SerialLibrary.mSerialBrands[ttDevice.mBrand];
            Irtable.serialtype.SerialTypeAV sType = (Irtable.serialtype.SerialTypeAV)serialBrand.mTypes[ttDevice.mType];

            if (!CheckCanAddDevice(iInterface, sType))
                return;

            btnAddDevice.Enabled = false;

            //UPNP DISCOVERY
            if (sType.mProtocolAsString.Equals(BelvevikNames.avtcp) && sType.mDriver == DedicatedDriver.DENON_HEOS)
            {
                // remove is true, so cancelling the discovery dialog removes the device just added
                // and clears the interface IP. The check below then stops the add when no devices
                // remain.
                UPNPDiscovery(ref iInterface, true, sType.mDriver);
                //USER CANCELED uPNP DISCOVERY
                if (mOutput.mDevices.Count < 1)
                    return;
            }

            //Zones
            if (iInterface is AlbeNorInterface)
            {
                // An AlbeNorInterface is filled as a whole; any other interface goes to
                // AddAudioZones, which is given the interface cast with "as" and so gets null for
                // it.
                mDoipTableManager.FillAlbeNorInterface((AlbeNorInterface)iInterface);
            }
            else
            {
                mDoipTableManager.AddAudioZones(iInterface as AlbeNorInterface, serialBrand, sType, ttDevice);
            }

            //SOURCES
            if (ttDevice.mSources == null || !ttDevice.mSources.Any())
            {
                // Predefined sources are added only when the device brought none of its own.
                mDoipTableManager.AddAudioSources(iInterface as AlbeNorInterface, serialBrand, sType, mOutput, BelvevikNames.TXT_PREDEFINED);
            }

            //Extra Device
            if (sType is Irtable.serialtype.SerialTypeOther)
            {
                mDoipTableManager.AddOtherDevices(iInterface, serialBrand, sType, mOutput, BelvevikNames.TXT_PREDEFINED);
            }

            //CONFIG FORMS for denon and sonos
            if (sType.mProtocolAsString.Equals(BelvevikNames.avtcp))
            {
                if (sType.mDriver == DedicatedDriver.DENON_AVR || sType.mDriver == DedicatedDriver.SONOS)
                {
                    ShowConfigForm(ref iInterface, sType.mDriver);
                }
            }

            // Rebuilds the rows, which also sets the add button's state again.
            ReCalChilds();

            this.formAV_Soft.FillLvSources(false);
        }

        private void UPNPDiscovery(ref InputInterface iInterface, bool remove, DedicatedDriver driver)
        {
            FrmUPnPDiscovery frdUPnP = new FrmUPnPDiscovery();
            // The dialog result is read after ShowDialog returns: Cancel or any other result
            // counts as cancel, OK means a device was found, and Ignore means a manual entry.
            frdUPnP.ShowDialog();

            //Cancel
            if (!(frdUPnP.DialogResult == DialogResult.OK || frdUPnP.DialogResult == DialogResult.Ignore))
            {
                //CLEAR
                if (remove)
                {
                    btnAddDevice.Enabled = true;
                    // Undoes the add that the picker made; only the add-button path passes remove
                    // = true.
                    mOutput.mDevices.RemoveAt(mOutput.mDevices.Count - 1);

                    //Reset IP
                    iInterface.Address.IpAddress = null;
                }
                return;
            }

            //Device Found
            if (frdUPnP.DialogResult == DialogResult.OK)
            {
                iInterface.Address.IpAddress = frdUPnP.SelectedUPnPDevice.IpAddress;
                iInterface.Address.IpPort = frdUPnP.SelectedUPnPDevice.IpPort;
                iInterface.Address.UUID = frdUPnP.SelectedUPnPDevice.UUID;
            }
            //Manual Added
            else
            {
                // With no device found, the address gets the FileNotFound and ManualAdded marker
                // values instead of a real IP and UUID.
                iInterface.Address.IpAddress = BelvevikNames.FileNotFound;
                iInterface.Address.UUID = BelvevikNames.ManualAdded;
            }
            // Runs for both OK and Ignore, so the interface view shows the new address either way.
            formAV_Soft.UpdateActiveInterface(iInterface);
        }

        private void ShowConfigForm(ref InputInterface iInterface, DedicatedDriver driver)
        {
            if (driver == DedicatedDriver.DENON_AVR)
            {
                FrmDenonConfig frmDenonConfig = new FrmDenonConfig(iInterface.Address);
                frmDenonConfig.ShowDialog();
            }
            else if (driver == DedicatedDriver.SONOS)
            {
                FrmSonosConfig frmSonosConfig = new FrmSonosConfig(iInterface.Address);
                frmSonosConfig.ShowDialog();
            }
            //Update interfaces
            formAV_Soft.UpdateActiveInterface(iInterface);
        }

        public override void ReCalChilds()
        {
            // All rows are thrown away and rebuilt from mOutput.mDevices on every call.
            pnTableLayoutPanel.Controls.Clear();
            pnTableLayoutPanel.RowCount = 0;

            if (mOutput.mDevices.Count == 0)
            {
                btnAddDevice.Enabled = true;
                Refresh();
                return;
            }

            btnAddDevice.Enabled = true;

            // Devices with an empty brand or type are skipped without a row. The add button ends
            // up disabled as soon as one device resolves to a serial type, so it stays enabled
            // only while no device resolves.
            for (int i = 0; i < mOutput.mDevices.Count; i++)
            {
                if (!mOutput.mDevices[i].mBrand.Equals("") && !mOutput.mDevices[i].mType.Equals(""))
                {
                    try
                    {
                        // A brand or type missing from SerialLibrary throws KeyNotFoundException,
                        // which is handled below.
                        Irtable.serialtype.SerialTypeAV sType = (Irtable.serialtype.SerialTypeAV)Irtable.SerialLibrary.mSerialBrands[mOutput.mDevices[i].mBrand].mTypes[mOutput.mDevices[i].mType];

                        btnAddDevice.Enabled = false;
                        if (sType is Irtable.serialtype.SerialTypeAmplifier)
                        {
                            //Driver
                            ucAmpDevice c = null;

                            if (sType.mProtocolAsString.Equals(BelvevikNames.avtcp))
                            {
                                // The true argument gives avtcp amplifiers a search button, and
                                // that button is routed to ucAmpDevice_SearchBtnClicked.
                                c = new ucAmpDevice(mOutput, formAV_Soft.DoIpTable.Audsources, this.formAV_Soft, i, true);
                                c.SearchBtnClicked += new EventHandler(ucAmpDevice_SearchBtnClicked);

                                //update search button txt
                                if (sType.mDriver == DedicatedDriver.DENON_AVR || sType.mDriver == DedicatedDriver.SONOS)
                                {
                                    ResourceManager rm = new System.Resources.ResourceManager("twWU10vIpbirbcDRNL.GvWOR8qc8FLwlToaKp", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
                                    c.SearchButton.Text = rm.GetString("BtnIpAdvanced_txt");
                                }
                            }
                            else
                            {
                                c = new ucAmpDevice(mOutput, formAV_Soft.DoIpTable.Audsources, this.formAV_Soft, i, false);
                            }

                            pnTableLayoutPanel.RowCount += 1;
                            pnTableLayoutPanel.Controls.Add(c);
                            c.Dock = DockStyle.Fill;
                        }
                        else if (sType is Irtable.serialtype.SerialTypeSource)
                        {
                            ucSrcDevice c = new ucSrcDevice(mOutput, this.formAV_Soft, i);
                            pnTableLayoutPanel.RowCount += 1;
                            pnTableLayoutPanel.Controls.Add(c);
                            c.Dock = DockStyle.Fill;
                        }
                        //Extra Device
                        else
                        {
                            ucOtherDevice c = new ucOtherDevice(mOutput, this.formAV_Soft, i);
                            pnTableLayoutPanel.RowCount += 1;
                            pnTableLayoutPanel.Controls.Add(c);
                            c.Dock = DockStyle.Fill;
                        }
                    }
                    catch (KeyNotFoundException)
                    {
                        // The unknown device is removed from the output, and i is stepped back so
                        // the next device, now moved into this index, is still checked. Example:
                        // with devices [A, X, C] where X is unknown, i = 1 removes X, i goes to 0
                        // and then back to 1, and C is processed.
                        mOutput.mDevices.RemoveAt(i);
                        i--;
                    }
                }
            }

            this.formAV_Soft.UpdateSources();
            Refresh();
        }

        void ucAmpDevice_SearchBtnClicked(object sender, EventArgs e)
        {
            ucAmpDevice uc = (ucAmpDevice)sender;

            // The row's mIndex is the position that ReCalChilds passed, so it matches
            // mOutput.mDevices as it was when the rows were last built.
            Irtable.TTSerialDevice ttDevice = mOutput.mDevices[uc.mIndex];
            Irtable.SerialBrand serialBrand = Irtable.SerialLibrary.mSerialBrands[ttDevice.mBrand];
            Irtable.serialtype.SerialTypeAV sType = (Irtable.serialtype.SerialTypeAV)serialBrand.mTypes[ttDevice.mType];

            // The interface comes from the item currently selected in lsbAudInterfaces, not from
            // the row.
            InputInterface iInterface = formAV_Soft.DoIpTable.iinterfaces[((CmbObject)formAV_Soft.lsbAudInterfaces.SelectedItem).Index];

            if (sType.mDriver == DedicatedDriver.DENON_AVR || sType.mDriver == DedicatedDriver.SONOS)
            {
                ShowConfigForm(ref iInterface, sType.mDriver);
            }
            else
            {
                // remove is false, so cancelling here leaves the existing device and its address
                // unchanged.
                UPNPDiscovery(ref iInterface, false, sType.mDriver);
            }
        }

        internal override void UpdateSources(System.Collections.Generic.SortedList<int, be.cyladex.nbtfile.doip.TTAudioSource> sortedList)
        {
            // GetType() == typeof matches ucAmpDevice exactly, so a subclass of ucAmpDevice would
            // be skipped. Source and other-device rows get no sources.
            foreach (Control c in pnTableLayoutPanel.Controls)
                if (c.GetType() == typeof(ucAmpDevice))
                    ((ucAmpDevice)c).populateSourceSelectors(sortedList);
        }

        internal override void FullUpdate(System.Collections.Generic.SortedList<int, be.cyladex.nbtfile.doip.TTAudioSource> sortedList)
        {
            // Same exact-type filter as UpdateSources, but each row's layout is rebuilt with
            // initLayout instead of only refilling its source selectors.
            foreach (Control c in pnTableLayoutPanel.Controls)
                if (c.GetType() == typeof(ucAmpDevice))
                    ((ucAmpDevice)c).initLayout(sortedList);
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label pnIpType;
        public System.Windows.Forms.Button btnAddDevice;
        private System.Windows.Forms.TableLayoutPanel pnTableLayoutPanel;
        private System.Windows.Forms.Panel pnHeader;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a header with the type label and the add button sits above the table
        /// panel that ReCalChilds fills. The minimum width is 350 pixels.
        /// </summary>
        public override void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucIP));
            this.pnIpType = new System.Windows.Forms.Label();
            this.btnAddDevice = new System.Windows.Forms.Button();
            this.pnTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.pnHeader = new System.Windows.Forms.Panel();
            this.pnHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnIpType
            // 
            resources.ApplyResources(this.pnIpType, "pnIpType");
            this.pnIpType.Name = "pnIpType";
            // 
            // btnAddDevice
            // 
            resources.ApplyResources(this.btnAddDevice, "btnAddDevice");
            this.btnAddDevice.Name = "btnAddDevice";
            this.btnAddDevice.UseVisualStyleBackColor = true;
            // 
            // pnTableLayoutPanel
            // 
            resources.ApplyResources(this.pnTableLayoutPanel, "pnTableLayoutPanel");
            this.pnTableLayoutPanel.Name = "pnTableLayoutPanel";
            // 
            // pnHeader
            // 
            resources.ApplyResources(this.pnHeader, "pnHeader");
            this.pnHeader.BackColor = System.Drawing.Color.Transparent;
            this.pnHeader.Controls.Add(this.pnIpType);
            this.pnHeader.Controls.Add(this.btnAddDevice);
            this.pnHeader.Name = "pnHeader";
            // 
            // ucIP
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.pnTableLayoutPanel);
            this.Controls.Add(this.pnHeader);
            this.MinimumSize = new System.Drawing.Size(350, 0);
            this.Name = "ucIP";
            this.pnHeader.ResumeLayout(false);
            this.pnHeader.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
