/*
 * A base WinForms control for one serial audio output. It keeps the output and its parent form,
 * and exposes virtual hooks that subclasses override to rebuild child rows and push source lists.
 * The parameterized constructor stores both fields before building the layout and calling
 * ReCalChilds, so overrides can use them. Adding a device takes two steps: ShowFormSelectDevice
 * opens the picker and routes its save and refresh events to the parent form, then
 * CheckCanAddDevice validates zone use and capacity.
 */
namespace be.cyladex.belvevik.albenor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using be.cyladex.irtable.irtable;
    using be.cyladex.irtable.irtable.serialtype;
    using System.Windows.Forms;
    using System.Drawing;
    using be.cyladex.nbtbase.usercontrols;
    using be.cyladex.nbtfile.interfaces;
    using be.cyladex.nbtbase.classes;
    using be.cyladex.nbtfile.doip.interfaces.audio;
    using be.cyladex.nbtfile.doip;

    public class ucAudioOutput : UserControl
    {
        /// <summary>
        /// The output whose device list this control shows and edits; the parameterless constructor
        /// leaves it null.
        /// </summary>
        public be.cyladex.irtable.irtable.SerialOutput mOutput;
        public FrmALBENOR formAV_Soft;
        private System.ComponentModel.IContainer components;

        public ucAudioOutput()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fields are set before InitializeComponent and ReCalChilds run, because a subclass's
        /// ReCalChilds reads mOutput and formAV_Soft.
        /// </summary>
        public ucAudioOutput(be.cyladex.irtable.irtable.SerialOutput output, FrmALBENOR parent)
        {
            mOutput = output;
            formAV_Soft = parent;
            InitializeComponent();
            ReCalChilds();
        }

        /// <summary>
        /// Empty in the base; subclasses rebuild their child controls from mOutput.mDevices here.
        /// </summary>
        public virtual void ReCalChilds()
        {
        }

        virtual internal void UpdateSources(SortedList<int, TTAudioSource> sortedList)
        {

        }

        virtual internal void FullUpdate(SortedList<int, TTAudioSource> sortedList)
        {

        }

        /// <summary>
        /// The current device count is passed to the dialog, and its two events are forwarded to
        /// the parent form's IR database save and output refresh.
        /// </summary>
        protected DialogResult ShowFormSelectDevice()
        {
            FrmSelectDevice form = new FrmSelectDevice(mOutput, mOutput.mDevices.Count, true, formAV_Soft.getcomPort(), DoipTableManager.Instance);
            form.SaveIRDBNeeded += new EventHandler(form_SaveIRDB);
            form.RefreshOutputsNeeded += new EventHandler(form_RefreshOutputs);

            return form.ShowDialog();
        }

        /// <summary>
        /// On refusal, this shows a message and removes the last entry of mOutput.mDevices, so the
        /// caller must return without registering anything.
        /// </summary>
        protected bool CheckCanAddDevice(InputInterface inputInterface, SerialTypeAV type)
        {
            // The first check asks the parent form's table whether the zone currently in use is
            // free among its audio zones.
            if (!formAV_Soft.DoIpTable.AudioFree(formAV_Soft.GetUseZone(), formAV_Soft.DoIpTable.audiozones))
            {
                TTMessageBox.Show(formAV_Soft.RsmText.GetString("USED_ZONE"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                mOutput.mDevices.RemoveAt(mOutput.mDevices.Count - 1);
                return false;
            }

            // Each device kind must fit its own per-interface limit. For example, an amplifier
            // with mZoneCount 4 on an interface that already has 6 zones and allows 8 gives 6 + 4
            // = 10 > 8, so it is refused.
            if (
                !(inputInterface.mAudZones.Count + GetZonesInDevice(type) <= inputInterface.mAudZoneCount) ||
                !(inputInterface.mAudSources.Count + GetSoucesInDevice(type) <= inputInterface.mAudSourceCount) ||
                !(inputInterface.mOtherDevs.Count + GetOtherInDevice(type) <= inputInterface.mOtherCount))
            {
                TTMessageBox.Show(formAV_Soft.RsmText.GetString("MAX_COUNT_REACHED"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                mOutput.mDevices.RemoveAt(mOutput.mDevices.Count - 1);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only amplifiers add zones; every other type counts 0.
        /// </summary>
        private int GetZonesInDevice(SerialTypeAV e)
        {
            if (e is SerialTypeAmplifier)
                return ((SerialTypeAmplifier)e).mZoneCount;
            else
                return 0;
        }

        /// <summary>
        /// Amplifiers count their internal sources, source devices their source count, and anything
        /// else 0.
        /// </summary>
        private int GetSoucesInDevice(SerialTypeAV e)
        {
            if (e is SerialTypeAmplifier)
                return ((SerialTypeAmplifier)e).mInternalSourceCount;
            else if (e is SerialTypeSource)
                return ((SerialTypeSource)e).mSourceCount;
            else
                return 0;
        }

        private int GetOtherInDevice(SerialTypeAV e)
        {
            if (e is SerialTypeOther)
                return ((SerialTypeOther)e).mOtherCount;
            else
                return 0;
        }

        private void form_SaveIRDB(object sender, EventArgs e)
        {
            formAV_Soft.SaveIRDatabase();
        }

        private void form_RefreshOutputs(object sender, EventArgs e)
        {
            formAV_Soft.RefreshOutputs(true);
        }

        /// <summary>
        /// Releases the designer container only on an explicit dispose, then lets the base control
        /// clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public virtual void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucAudioOutput));
            this.SuspendLayout();
            // 
            // ucAudioOutput
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ucAudioOutput";
            this.ResumeLayout(false);
        }
    }
}
