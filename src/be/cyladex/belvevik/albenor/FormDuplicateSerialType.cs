/*
 * Shows a serial type read from a file next to the matching library type and asks whether to keep
 * the file's version or replace it with the library's. The constructor fills two read-only boxes
 * with each type's description lines and picks the message texts from the library type's mCyladex
 * flag. The two radio handlers keep the choice exclusive and enable the copy checkbox only when
 * the file is kept. Callers read the result through getKeepFile and getKeepCopy.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.resources.Resources;

namespace be.cyladex.belvevik.albenor
{
    public partial class FormDuplicateSerialType : Form
    {
        private SerialType mFileDeviceType, mLibDeviceType;

        public System.Resources.ResourceManager Resources;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FormDuplicateSerialType(SerialType fileDev, SerialType libDev, string brand)
        {
            InitializeComponent();
            Resources = new System.Resources.ResourceManager("be.cyladex.resources.Resources.Resources",typeof(BelvevikNames).Assembly);
            // The designer hides the Cancel button, so OK is the only button that closes the
            // dialog.
            OKCancelPanel.OKButton.Click += new EventHandler(OKButton_Click);
            AcceptButton = OKCancelPanel.OKButton;

            // Both arguments must be non-null: fileDev.mName and mLibDeviceType.mCyladex are read
            // without checks.
            mFileDeviceType = fileDev;
            mLibDeviceType = libDev;

            // With mCyladex set on the library type, the copy checkbox is hidden and the alternate
            // texts are shown; getKeepCopy relies on this.
            if (mLibDeviceType.mCyladex)
            {
                MessageLabel.Text = string.Format(Resources.GetString("DeviceFileFoundAlt"), brand, fileDev.mName);
                KeepCopyCheckbox.Visible = false;
                ReplaceWithLibRadio.Text = Resources.GetString("ReplaceWithLibraryAlt");
                KeepFileRadio.Text = Resources.GetString("KeepDeviceFileAlt");
            }
            else
            {
                MessageLabel.Text = string.Format(Resources.GetString("DeviceFileFound"), brand, fileDev.mName);
            }

            SetLines(FileDevice, mFileDeviceType);
            SetLines(LibraryDevice, mLibDeviceType);
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetLines(TextBox device, SerialType deviceType)
        {
            // Clearing first leaves an empty box when the type is null.
            device.Text = "";
            if (deviceType != null)
                device.Lines = deviceType.GetDescriptionLines(false, true, true).ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void KeepFileRadio_CheckedChanged(object sender, EventArgs e)
        {
            // The two radios sit in separate panels, so WinForms does not group them and these
            // handlers keep them exclusive. Checking KeepFileRadio sets ReplaceWithLibRadio to
            // false. Its handler then sets KeepFileRadio to true, which it already is, so no
            // further event fires.
            ReplaceWithLibRadio.Checked = !KeepFileRadio.Checked;
            KeepCopyCheckbox.Enabled = KeepFileRadio.Checked;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReplaceWithLibRradio_CheckedChanged(object sender, EventArgs e)
        {
            KeepFileRadio.Checked = !ReplaceWithLibRadio.Checked;
            KeepCopyCheckbox.Enabled = KeepFileRadio.Checked;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool getKeepFile()
        {
            // ReplaceWithLibRadio starts checked, so this returns false unless the user picks the
            // file.
            return KeepFileRadio.Checked;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool getKeepCopy()
        {
            // When the library type has mCyladex set, the checkbox is hidden, so its state is
            // ignored and a copy is always reported as kept.
            if(mLibDeviceType.mCyladex)
                return true; //keepcopy checkbox isn't visible !!
            return KeepCopyCheckbox.Checked;
        }

        //Events

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OKButton_Click(object sender, System.EventArgs e)
        {
            // No DialogResult is set here; callers read the choice through the getters.
            Close();
        }
    }
}
