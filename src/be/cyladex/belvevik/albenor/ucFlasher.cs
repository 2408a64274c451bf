/*
 * A control for one flasher or RS232 output that lists the output's devices as rows and lets the
 * user add another. Adding runs the picker dialog, then the capacity check, then registers zones,
 * sources and other devices with the table manager, rebuilds the rows and marks the database
 * changed. ReCalChilds rebuilds the panel from mOutput.mDevices and drops devices whose brand or
 * type is no longer in the serial library. UpdateSources and FullUpdate pass source lists only to
 * amplifier rows.
 */
namespace be.cyladex.belvevik.albenor
{
    using System;
    using System.Collections.Generic;
    using be.cyladex.irtable.irtable;
    using be.cyladex.irtable.irtable.serialtype;
    using System.Windows.Forms;
    using System.Drawing;
    using be.cyladex.nbtbase.usercontrols;
    using be.cyladex.nbtfile.interfaces;
    using be.cyladex.nbtbase.classes;
    using be.cyladex.nbtfile.doip.interfaces.audio;
    using be.cyladex.nbtfile.doip;

    public class ucFlasher : ucAudioOutput
    {
        IDoipTableManager _pDoipTableManager;

        /// <summary>
        /// The table manager is stored here rather than taken from the base, which uses
        /// DoipTableManager.Instance for the dialog.
        /// </summary>
        public ucFlasher(SerialOutput f, FrmALBENOR parent, IDoipTableManager doipTableManager)
            : base(f, parent)
        {
            _pDoipTableManager = doipTableManager;

            // Flasher outputs show their index in the label; any other SerialOutput is labelled
            // RS232.
            lblEmitter.Text = f is Flasher ? "Flasher " + f.mIndex : "RS232";

            btnAdd.Click += new EventHandler(btnAdd_Click);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (ShowFormSelectDevice() != DialogResult.OK)
                return;

            AlbeNorInterface iInt = GetInterface();
            // After an OK result, the last device in the list is taken as the one just selected.
            TTSerialDevice device = mOutput.mDevices[mOutput.mDevices.Count - 1];
            SerialBrand brand = SerialLibrary.mSerialBrands[device.mBrand];
            SerialTypeAV type = (SerialTypeAV)brand.mTypes[device.mType];

            // CheckCanAddDevice has already removed the device on refusal, so returning here
            // leaves the tables untouched.
            if (!CheckCanAddDevice(iInt, type)) return;

            _pDoipTableManager.AddAudioZones(iInt, brand, type, device);
            _pDoipTableManager.AddAudioSources(iInt, brand, type, mOutput,"");

            // Other-device entries are registered only for SerialTypeOther.
            if (type is SerialTypeOther)
                _pDoipTableManager.AddOtherDevices(iInt, brand, type, mOutput,"");

            ReCalChilds();
            formAV_Soft.AddDatabaseChanged(false);
        }

        private AlbeNorInterface GetInterface()
        {
            // Resolves the interface from the parent form's current list selection; a null
            // selection throws when its Index is read.
            return (AlbeNorInterface)formAV_Soft.DoIpTable.iinterfaces[((CmbObject)formAV_Soft.lsbAudInterfaces.SelectedItem).Index];
        }

        public override void ReCalChilds()
        {
            pnAudSources.Controls.Clear();
            pnAudSources.RowCount = 0;

            for (int i = 0; i < mOutput.mDevices.Count; i++)
            {
                // Entries with an empty brand or type keep their place in the list but get no row.
                if (!mOutput.mDevices[i].mBrand.Equals("") && !mOutput.mDevices[i].mType.Equals(""))
                {
                    try
                    {
                        // Either dictionary lookup throws KeyNotFoundException if the brand or
                        // type is unknown, which leads to the catch below.
                        SerialType type = SerialLibrary.mSerialBrands[mOutput.mDevices[i].mBrand].mTypes[mOutput.mDevices[i].mType];

                        if (type is SerialTypeAmplifier)
                        {
                            ucAmpDevice ucAmp = new ucAmpDevice(mOutput, formAV_Soft.DoIpTable.Audsources, formAV_Soft, i, false);
                            // The row count grows by one per added child, so the panel has exactly
                            // as many rows as devices shown.
                            pnAudSources.RowCount++;
                            pnAudSources.Controls.Add(ucAmp);
                            ucAmp.Dock = DockStyle.Fill;
                        }
                        else if (type is SerialTypeSource)
                        {
                            ucSrcDevice ucAmp = new ucSrcDevice(mOutput, formAV_Soft, i);
                            pnAudSources.RowCount++;
                            pnAudSources.Controls.Add(ucAmp);
                            ucAmp.Dock = DockStyle.Fill;
                        }
                        else
                        {
                            ucOtherDevice ucOther = new ucOtherDevice(mOutput, formAV_Soft, i);
                            pnAudSources.RowCount++;
                            pnAudSources.Controls.Add(ucOther);
                            ucOther.Dock = DockStyle.Fill;
                        }
                    }
                    catch (KeyNotFoundException)
                    {
                        // Stepping i back keeps the shifted next entry from being skipped. With
                        // devices [A, B, C] and B unknown at i = 1, C moves to slot 1, and i goes
                        // to 0 then back to 1 to visit C.
                        mOutput.mDevices.RemoveAt(i);
                        i--;
                    }
                }
            }

            // Adding stays possible on multi-device outputs, or on single-device outputs that are
            // still empty. One device on a single-device output disables the button.
            if (GetInterface().SupportsMultipleDevicesOnOutput(mOutput.mIndex) || mOutput.mDevices.Count == 0)
                btnAdd.Enabled = true;
            else
                btnAdd.Enabled = false;

            // Only multi-device outputs trigger a source refresh on the parent form after the
            // rebuild.
            if (GetInterface().SupportsMultipleDevicesOnOutput(mOutput.mIndex))
                formAV_Soft.UpdateSources();

            this.Refresh();
        }

        internal override void UpdateSources(SortedList<int, TTAudioSource> sortedList)
        {
            foreach (Control c in pnAudSources.Controls)
            {
                // This is an exact type match, so only ucAmpDevice rows receive the new source
                // list.
                if (c.GetType() == typeof(ucAmpDevice))
                {
                    ((ucAmpDevice)c).populateSourceSelectors(sortedList);
                }
            }
        }

        internal override void FullUpdate(SortedList<int, TTAudioSource> sortedList)
        {
            foreach (Control c in pnAudSources.Controls)
            {
                // Unlike UpdateSources, this re-runs the amplifier row's full layout with the
                // given sources.
                if (c.GetType() == typeof(ucAmpDevice))
                {
                    ((ucAmpDevice)c).initLayout(sortedList);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public override void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucFlasher));
            this.lblEmitter = new System.Windows.Forms.Label();
            this.btnAdd = new System.Windows.Forms.Button();
            this.pnAudSources = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblEmitter
            // 
            resources.ApplyResources(this.lblEmitter, "lblEmitter");
            this.lblEmitter.Name = "lblEmitter";
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.UseVisualStyleBackColor = true;
            // 
            // pnAudSources
            // 
            resources.ApplyResources(this.pnAudSources, "pnAudSources");
            this.pnAudSources.Name = "pnAudSources";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.lblEmitter);
            this.tableLayoutPanel1.Controls.Add(this.btnAdd);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // ucFlasher
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.pnAudSources);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(330, 0);
            this.Name = "ucFlasher";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label lblEmitter;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.TableLayoutPanel pnAudSources;
        private System.Windows.Forms.Panel tableLayoutPanel1;
    }
}
