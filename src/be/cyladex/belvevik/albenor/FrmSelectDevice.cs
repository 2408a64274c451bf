/*
 * Lets the user pick a device type, grouped by brand, from the shared SerialLibrary, and either
 * adds it to a SerialOutput's device list or writes it into that list. Both constructors call
 * Initialize and then Fill, which builds the list view from SerialLibrary.mSerialBrands, filtered
 * by the current SerialFunctionType and, when an output is given, by its physical protocol.
 * Selection changes set the button states and the two comment panes. The add, edit and notes
 * buttons open child forms, and delete changes the library; afterwards the list is refilled. Save
 * and refresh requests from child forms are passed on through this form's own events. The
 * _initialisation flag stops Fill and selection handling while the code itself changes the list or
 * the radio buttons. The chosen device is written to the output only in FormClosing, after OK.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.interfaces;
using be.cyladex.belvevik.albenor.albenor.userControls;

#endregion

namespace be.cyladex.belvevik.albenor
{
    #region

    using be.cyladex.communication.socket;
    using be.cyladex.resources.Resources;

    #endregion

    /// <summary>
    /// Raised before a type is removed from the library; any subscriber that sets the
    /// CancelEventArgs Cancel flag stops the deletion.
    /// </summary>
    public delegate void SerialTypeDeletedEventHandler(object sender, SerialBrand brand, SerialType serialType, CancelEventArgs a);

    public partial class FrmSelectDevice : Form
    {
        #region Fields

        private readonly IDoipTableManager _doipTableManager;
        /// <summary>
        /// Re-entrancy guard: while true, Fill returns at once, the selection handler does nothing,
        /// and the SerialFunctionType setter does not refill.
        /// </summary>
        private bool _initialisation = false;
        /// <summary>
        /// Device list that receives the choice; may be null, in which case no protocol filter is
        /// applied and nothing is written on close.
        /// </summary>
        private SerialOutput _output;
        private EventHandler _saveIRDBNeeded;
        private EventHandler _refreshOutputsNeeded;
        private SerialTypeDeletedEventHandler _serialTypeDeleted;
        public ResourceManager resourceManager;
        /// <summary>
        /// Physical protocol used to filter the list and to pick the write-back branch in
        /// FormClosing. The second constructor overwrites it from the output, and the first forces
        /// IR.
        /// </summary>
        private SerialOutputType _serialOutputType = SerialOutputType.RS232;
        /// <summary>
        /// Position in _output.mDevices that is overwritten when editing rather than adding.
        /// </summary>
        private int _index;
        private bool _add;
        /// <summary>
        /// Backing field for SerialFunctionType; it starts as AV until a radio button or the first
        /// constructor changes it.
        /// </summary>
        private SerialFunctionType _serialFunctionType = SerialFunctionType.AV;
        private SortedList<int, TdsPortWrapper> _connectionInfo;

        #endregion

        #region Constructors
        

        /// <summary>
        /// Add-mode constructor for a fixed function type. HVAC locks the dialog to function-code
        /// learning and any other type locks it to serial learning, and both cases filter on the IR
        /// protocol.
        /// </summary>
        public FrmSelectDevice(SerialOutput output, int index, SerialFunctionType type, SortedList<int, TdsPortWrapper> connectionInfo, IDoipTableManager doipTableManager)
        {
            _doipTableManager = doipTableManager;
            Initialize(output, index, true, connectionInfo);
            groupBox1.Visible = true;
            // Checking a radio below raises CheckedChanged, which sets SerialFunctionType; with
            // the flag set, the setter does not call Fill, so the list is built only once, at the
            // end.
            _initialisation = true;
            if (type == SerialFunctionType.HVAC)
            {
                rbtFnCodesLearning.Checked = true;
                rbtnLearningSerial.Enabled = false;
                _serialOutputType = SerialOutputType.IR;
            } else
            {
                rbtnLearningSerial.Checked = true;
                rbtFnCodesLearning.Enabled = false;
                _serialOutputType = SerialOutputType.IR;
            }
            _initialisation = false;

            // The cancel button is hidden, so the only button left on the panel is OK.
            btnOKCancel.CancelButton.Visible = false;

            Fill();
        }

        /// <summary>
        /// General constructor; add selects between appending a new device and replacing the device
        /// at index.
        /// </summary>
        public FrmSelectDevice(SerialOutput output, int index, bool add, SortedList<int, TdsPortWrapper> connectionInfo, IDoipTableManager doipTableManager)
        {
            _doipTableManager = doipTableManager;
            Initialize(output, index, add, connectionInfo);

            if (_output != null)
            {
                // The filter follows the output's own protocol, so only compatible types are
                // listed.
                _serialOutputType = _output.SerialOutputType;
            } else
            {
                btnOKCancel.CancelButton.Visible = false;
            }

            Fill();

            // When editing, the list starts with the output's current device at _index selected.
            if (!_add && _output != null)
            {
                Select(_output.mDevices[_index].mBrand, _output.mDevices[_index].mType);
            }

            if (!add)
            {
                groupBox1.Visible = true;
                // If this changes the check state, CheckedChanged sets SerialFunctionType to AV,
                // and because _initialisation is false here, the setter calls Fill again.
                rbtnLearningSerial.Checked = true;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shared setup; InitializeComponent must run first because every control field is null
        /// until it does.
        /// </summary>
        private void Initialize(SerialOutput output, int index, bool add, SortedList<int, TdsPortWrapper> connectionInfo)
        {
            InitializeComponent();
            // Enter triggers OK and Escape triggers cancel through the embedded OK/Cancel panel.
            AcceptButton = btnOKCancel.OKButton;
            CancelButton = btnOKCancel.CancelButton;
            btnOKCancel.OKButton.Click += btnOK_Click;
            _index = index;
            _add = add;
            _output = output;
            _connectionInfo = connectionInfo;
            resourceManager = new ResourceManager(typeof(BelvevikNames).Namespace + ".BelvevikNames", typeof(BelvevikNames).Assembly);
        }

        private void btnOK_Click(object sender, EventArgs e )
        {
            btnOKCancel.OKButton.Focus();
            // With an output to fill, OK does nothing until an item is selected, because
            // FormClosing reads SelectedItems[0]. Without an output, the dialog closes with OK
            // even if nothing is selected.
            if (_output != null && lvSortie.SelectedItems.Count == 0)
            {
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Writes the selection into the output; it runs only when closing with OK and an output
        /// exists.
        /// </summary>
        private void FrmSelectDevice_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK && _output != null)
            {
                // RS232 outputs hold one device: slot 0 is created if the list is empty and is
                // then overwritten with the selected brand (the group header) and type (the item
                // text).
                if (_serialOutputType == SerialOutputType.RS232)
                {
                    if (_output.mDevices.Count == 0)
                    {
                        _output.mDevices.Add(new TTSerialDevice());
                    }
                    _output.mDevices[0].mBrand = lvSortie.SelectedItems[0].Group.Header;
                    _output.mDevices[0].mType = lvSortie.SelectedItems[0].Text;
                } else if (_serialOutputType == SerialOutputType.IR)
                {
                    // For IR, adding the same brand/type pair twice is refused. Setting e.Cancel
                    // keeps the dialog open so the user can choose again.
                    if (_add)
                    {
                        TTSerialDevice device = new TTSerialDevice();
                        device.mBrand = lvSortie.SelectedItems[0].Group.Header;
                        device.mType = lvSortie.SelectedItems[0].Text;
                        foreach (TTSerialDevice dev in _output.mDevices)
                        {
                            if (dev.mBrand == device.mBrand && dev.mType == device.mType)
                            {
                                TTMessageBox.Show(string.Format(resourceManager.GetString("AlreadyIncluded"), device.mBrand + "/" + device.mType));
                                e.Cancel = true;
                                return;
                            }
                        }
                        _output.mDevices.Add(device);
                    } else
                    {
                        _output.mDevices[_index].mBrand = lvSortie.SelectedItems[0].Group.Header;
                        _output.mDevices[_index].mType = lvSortie.SelectedItems[0].Text;
                    }
                } else
                {
                    // For other protocols, the selected type is looked up in the library. A
                    // duplicate brand/type is refused only when its driver is not UNIVERSAL, so a
                    // universal type may be added several times.
                    if (_add)
                    {
                        TTSerialDevice device = new TTSerialDevice(lvSortie.SelectedItems[0].Group.Header, lvSortie.SelectedItems[0].Text);
                        SerialTypeAV serialType = (SerialTypeAV) SerialLibrary.mSerialBrands[device.mBrand].mTypes[device.mType];
                        
                        foreach (TTSerialDevice dev in _output.mDevices)
                        {
                            if (dev.mBrand == device.mBrand && dev.mType == device.mType && serialType.mDriver != DedicatedDriver.UNIVERSAL)
                            {
                                TTMessageBox.Show(string.Format(resourceManager.GetString("AlreadyIncluded"), device.mBrand + "/" + device.mType)); //avec universal your peut sélectionner plusieur fois la même
                                e.Cancel = true;                                                                                        //sélection même type même marque
                                return;
                            }
                        }
                        _output.mDevices.Add(device);
                    } else
                    {
                        _output.mDevices[_index].mBrand = lvSortie.SelectedItems[0].Group.Header;
                        _output.mDevices[_index].mType = lvSortie.SelectedItems[0].Text;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the buttons and the comment panes in step with the selection; it is skipped while
        /// Fill clears and rebuilds the items.
        /// </summary>
        private void Fill_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_initialisation)
            {
                return;
            }

            // When nothing is selected, every action that needs a type is disabled and both panes
            // are emptied.
            if (lvSortie.SelectedItems.Count == 0)
            {
                btnNotes.Enabled = false;
                btnDelete.Enabled = false;
                btnEdit.Enabled = false;
                tbxCommentaire.Text = "";
                tbxListBoxProperties.Text = "";
                return;
            }

            SerialType serialType = (SerialType) lvSortie.SelectedItems[0].Tag;
            // Library-supplied types (mCyladex) cannot be deleted and their notes cannot be
            // opened.
            if (serialType.mCyladex == true)
            {
                btnDelete.Enabled = false;
                btnNotes.Enabled = false;
            } else
            {
                btnDelete.Enabled = true;
                btnNotes.Enabled = true;
            }

            // Types whose protocol string is exactly "MultiNumbers/Text" cannot be edited; every
            // other type can.
            if (serialType.mProtocolAsString == "MultiNumbers/Text")
            {
                btnEdit.Enabled = false;
            } else
            {
                btnEdit.Enabled = true;
            }

            FillComments();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The new-device form receives the function type chosen on this form.
            FrmNewDevice newDeviceForm = new FrmNewDevice(SerialFunctionType, _output, _connectionInfo);
            ShowNewDeviceForm(newDeviceForm);
        }

        /// <summary>
        /// Opens the editor for the selected type. After OK, it requests a database save and then
        /// shows the record form read-only for whatever item ShowNewDeviceForm has reselected.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (lvSortie.SelectedItems.Count == 0)
            {
                return;
            }

            FrmNewDevice edit = new FrmNewDevice((SerialBrand) lvSortie.SelectedItems[0].Group.Tag, (SerialType) lvSortie.SelectedItems[0].Tag, _output, _connectionInfo);
            if (ShowNewDeviceForm(edit) == DialogResult.OK)
            {
                OnSaveIRDBNeeded();

                // ShowNewDeviceForm refilled the list and reselected by the edited brand and type
                // names; if no item matched, no record form is shown.
                if (lvSortie.SelectedItems.Count > 0)
                {
                    FrmRecord record = CreateFrmRecord((SerialType) lvSortie.SelectedItems[0].Tag, (SerialBrand) lvSortie.SelectedItems[0].Group.Tag, true);
                    record.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Shows a device editor with its save and refresh requests passed on through this form. On
        /// OK, it rebuilds the list and selects the brand and type the user entered, then returns
        /// the dialog result to the caller.
        /// </summary>
        private DialogResult ShowNewDeviceForm(FrmNewDevice frmNewDevice)
        {
            frmNewDevice.RefreshOutputsNeeded += frm_RefreshOutputsNeeded;
            frmNewDevice.SaveIRDBNeeded += frmNewDevice_SaveIRDBNeeded;
            DialogResult result = frmNewDevice.ShowDialog();
            if (result == DialogResult.OK)
            {
                Fill();
                string newType = frmNewDevice.txbType.Text;
                string newBrand = frmNewDevice.cmbBrand.Text;
                Select(newBrand, newType);
            }
            return result;
        }

        /// <summary>
        /// Opens the editable record form for a user-defined type; types from the library
        /// (mCyladex) are ignored.
        /// </summary>
        private void btnNotes_Click(object sender, EventArgs e)
        {
            SerialType serialType = (SerialType) lvSortie.SelectedItems[0].Tag;
            if (serialType.mCyladex)
            {
                return;
            }
            FrmRecord frmRecord = CreateFrmRecord(serialType, (SerialBrand) lvSortie.SelectedItems[0].Group.Tag, false);
            // On Cancel, the item's Tag is replaced by the current library object for the same
            // brand and type names; if that lookup throws, the old Tag is kept.
            if (frmRecord.ShowDialog() == DialogResult.Cancel)
            {
                try
                {
                    lvSortie.SelectedItems[0].Tag = SerialLibrary.mSerialBrands[((SerialBrand) lvSortie.SelectedItems[0].Group.Tag).mName].mTypes[serialType.mName];
                } catch (Exception)
                {
                }
            }
            FillComments();
        }

        /// <summary>
        /// Builds a record form for the given type and brand, with ReadOnly passed through, and
        /// wires its save and refresh requests to this form's relays.
        /// </summary>
        private FrmRecord CreateFrmRecord(SerialType type, SerialBrand brand, bool ReadOnly)
        {
            FrmRecord frmRecord = new FrmRecord(type, brand, ReadOnly, _output, _connectionInfo);
            frmRecord.RefreshOutputsNeeded += frm_RefreshOutputsNeeded;
            frmRecord.SaveIRDBNeeded += frmNewDevice_SaveIRDBNeeded;
            return frmRecord;
        }

        private void frmNewDevice_SaveIRDBNeeded(object sender, EventArgs e)
        {
            OnSaveIRDBNeeded();
        }

        /// <summary>
        /// Passes the refresh request on with this form as the sender but with the child's original
        /// arguments.
        /// </summary>
        private void frm_RefreshOutputsNeeded(object sender, EventArgs args)
        {
            if (_refreshOutputsNeeded != null)
            {
                _refreshOutputsNeeded.Invoke(this, args);
            }
        }

        private void OnSaveIRDBNeeded()
        {
            if (_saveIRDBNeeded != null)
            {
                _saveIRDBNeeded.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Asks the SerialTypeDeleted subscribers for permission. With no subscribers, or none
        /// setting Cancel, it returns true.
        /// </summary>
        private bool Delete(SerialBrand brand, SerialType serialType)
        {
            CancelEventArgs args = new CancelEventArgs();
            if (_serialTypeDeleted != null)
            {
                _serialTypeDeleted(this, brand, serialType, args);
            }
            if (args.Cancel)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// After confirmation and no veto, it removes the type from its brand and removes the brand
        /// once it has no types, saves the library, then refills. A veto only shows a message.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (lvSortie.SelectedItems.Count > 0)
            {
                SerialType serialType = (SerialType) lvSortie.SelectedItems[0].Tag;
                SerialBrand serialBrand = (SerialBrand) lvSortie.SelectedItems[0].Group.Tag;
                if (TTMessageBox.Show(string.Format(resourceManager.GetString("AreYouSureYouWantToDelete"), serialBrand.mName + "/" + serialType.mName), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    if (Delete(serialBrand, serialType))
                    {
                        serialBrand.mTypes.Remove(serialType.mName);
                        if (serialBrand.mTypes.Count == 0)
                        {
                            SerialLibrary.mSerialBrands.Remove(serialBrand.mName);
                        }
                        // A save failure is shown to the user, but the in-memory removal stays and
                        // the list is still refilled.
                        try
                        {
                            SerialLibrary library = new SerialLibrary();
                            library.SaveIRDB("", false);
                        } catch (Exception ex)
                        {
                            TTMessageBox.Show(ex.Message);
                        }
                        Fill();
                    } else
                    {
                        TTMessageBox.Show(string.Format(resourceManager.GetString("ErrorWhenDeletingDevice"), serialBrand.mName + "/" + serialType.mName), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the grouped list from the library and resets the buttons and panes, because
        /// clearing the items drops the selection.
        /// </summary>
        private void Fill()
        {
            if (_initialisation)
            {
                return;
            }

            // Clearing and adding items raises SelectedIndexChanged; the flag makes those calls
            // return at once.
            _initialisation = true;
            lvSortie.Items.Clear();
            lvSortie.Groups.Clear();

            // The general brand is added first so its group comes before the brands that follow in
            // the library's order.
            if (SerialLibrary.mSerialBrands.ContainsKey(SerialLibrary.GENERAL_SERIAL_NAME))
            {
                SerialBrand brand = SerialLibrary.mSerialBrands[SerialLibrary.GENERAL_SERIAL_NAME];
                AddBrand(brand);
            }

            foreach (SerialBrand brand in SerialLibrary.mSerialBrands.Values)
            {
                if (brand.mName != SerialLibrary.GENERAL_SERIAL_NAME)
                {
                    AddBrand(brand);
                }
            }

            btnEdit.Enabled = false;
            btnDelete.Enabled = false;
            btnNotes.Enabled = false;
            tbxCommentaire.Text = "";
            tbxListBoxProperties.Text = "";
            _initialisation = false;
        }

        /// <summary>
        /// Adds one brand's matching types. The group is created only when the first type passes
        /// the filters, so brands with no matching type get no group.
        /// </summary>
        private void AddBrand(SerialBrand brand)
        {
            ListViewGroup group = null;
            foreach (SerialType serialType in brand.mTypes.Values)
            {
                if (SerialFunctionType == serialType.SerialFunctionType)
                {
                    // Types pass if no output is set or if their physical protocol equals
                    // _serialOutputType.
                    if (_output == null || _serialOutputType == serialType.GetPhysicalProtocolString())
                    {
                        // The "F_Up_F_Down" type of the general brand is never listed.
                        if (brand.mName == SerialLibrary.GENERAL_SERIAL_NAME && serialType.mName == "F_Up_F_Down")
                        {
                            continue;
                        }
                        if (group == null)
                        {
                            group = new ListViewGroup(brand.mName);
                            group.Tag = brand;
                            lvSortie.Groups.Add(group);
                        }
                        ListViewItem item = new ListViewItem(serialType.mName);
                        item.Tag = serialType;
                        // Each item is added both to its group, for the grouping, and to the list
                        // view's Items, for display.
                        group.Items.Add(item);
                        lvSortie.Items.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Selects the first item whose text equals type inside the first group whose header equals
        /// brand. The search stops after that group even if no item matches, leaving nothing
        /// selected.
        /// </summary>
        private void Select(string brand, string type)
        {
            lvSortie.SelectedItems.Clear();
            foreach (ListViewGroup group in lvSortie.Groups)
            {
                if (group.Header.Equals(brand))
                {
                    foreach (ListViewItem item in group.Items)
                    {
                        if (item.Text.Equals(type))
                        {
                            // Selecting raises SelectedIndexChanged, which updates the buttons and
                            // panes unless _initialisation is set.
                            item.Selected = true;
                            break;
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Shows the selected type's comments and properties; the caller must make sure an item is
        /// selected.
        /// </summary>
        private void FillComments()
        {
            SerialType type = (SerialType) lvSortie.SelectedItems[0].Tag;
            tbxCommentaire.SetComments(type);
            tbxListBoxProperties.Initialize(type, true, false, false);
        }

        /// <summary>
        /// In add mode a double-click accepts the item as OK does, and FormClosing still handles
        /// the write and the duplicate check; otherwise it opens the notes.
        /// </summary>
        private void lvSortie_DoubleClick(object sender, EventArgs e)
        {
            if (_add)
            {
                btnOKCancel.OKButton.Focus();
                DialogResult = DialogResult.OK;
                Close();
            } else
            {
                btnNotes_Click(sender, e);
            }
        }

        /// <summary>
        /// CheckedChanged also fires on the radio that becomes unchecked, so only the checked one
        /// sets the type.
        /// </summary>
        private void rbtnLearningSerial_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnLearningSerial.Checked)
            {
                SerialFunctionType = SerialFunctionType.AV;
            }
        }

        private void rbtFnCodesLearning_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtFnCodesLearning.Checked)
            {
                SerialFunctionType = SerialFunctionType.HVAC;
            }
        }

        #endregion



        #region Events

        /// <summary>
        /// Lock-free subscription: it combines the handler with a snapshot of the field and swaps
        /// the result in with CompareExchange. If another thread changed the field in between, the
        /// returned value differs from the snapshot and the loop retries with the new value.
        /// </summary>
        public event EventHandler SaveIRDBNeeded
        {
            add
            {
                EventHandler handler;
                EventHandler current = _saveIRDBNeeded;
                do
                {
                    handler = current;
                    var handler2 = (EventHandler) Delegate.Combine(handler, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _saveIRDBNeeded, handler2, handler);
                } while (current != handler);
            }
            // Same retry loop as add, but using Delegate.Remove; removing a handler that was never
            // added leaves the list unchanged.
            remove
            {
                EventHandler handler;
                EventHandler current = _saveIRDBNeeded;
                do
                {
                    handler = current;
                    var handler2 = (EventHandler) Delegate.Remove(handler, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _saveIRDBNeeded, handler2, handler);
                } while (current != handler);
            }
        }

        #endregion
        /// <summary>
        /// Uses the same compare-and-swap subscription pattern as SaveIRDBNeeded, for requests that
        /// child forms pass through frm_RefreshOutputsNeeded.
        /// </summary>
        public event EventHandler RefreshOutputsNeeded
        {
            add
            {
                EventHandler handler;
                EventHandler current = _refreshOutputsNeeded;
                do
                {
                    handler = current;
                    var handler2 = (EventHandler) Delegate.Combine(handler, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _refreshOutputsNeeded, handler2, handler);
                } while (current != handler);
            }
            remove
            {
                EventHandler handler;
                EventHandler current = _refreshOutputsNeeded;
                do
                {
                    handler = current;
                    var handler2 = (EventHandler) Delegate.Remove(handler, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _refreshOutputsNeeded, handler2, handler);
                } while (current != handler);
            }
        }

        /// <summary>
        /// Same compare-and-swap subscription pattern; Delete invokes the combined handlers, and
        /// any one of them can veto.
        /// </summary>
        public event SerialTypeDeletedEventHandler SerialTypeDeleted
        {
            add
            {
                SerialTypeDeletedEventHandler handler;
                SerialTypeDeletedEventHandler current = _serialTypeDeleted;
                do
                {
                    handler = current;
                    var handler2 = (SerialTypeDeletedEventHandler) Delegate.Combine(handler, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _serialTypeDeleted, handler2, handler);
                } while (current != handler);
            }
            remove
            {
                SerialTypeDeletedEventHandler handler;
                SerialTypeDeletedEventHandler current = _serialTypeDeleted;
                do
                {
                    handler = current;
                    var handler2 = (SerialTypeDeletedEventHandler) Delegate.Remove(handler, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _serialTypeDeleted, handler2, handler);
                } while (current != handler);
            }
        }

        /// <summary>
        /// Setting the function type immediately refills the list unless the _initialisation flag
        /// is set, so the radio buttons re-filter the list as they change.
        /// </summary>
        private SerialFunctionType SerialFunctionType
        {
            get
            {
                return _serialFunctionType;
            }
            set
            {
                _serialFunctionType = value;
                if (!_initialisation)
                {
                    Fill();
                }
            }
        }
    }
}
