using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using be.cyladex.belvevik.Classes;
using NBTTABLE;
using Color = System.Drawing.Color;

namespace be.cyladex.belvevik.forms.gui
{
    /// <summary> An output load item. </summary>
    public partial class OutputLoadItem : UserControl, IDisposable, INotifyPropertyChanged
    {
        private bool _mouseEnter;
        private Interfaces _ttInterface;
        private bool _selectedLastAddedItem;
        private TTOutput _output;
        private ResourceManager _rmsNames;
        private int _loadNumber;

        /// <summary> Raised when a property changes. </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary> Gets or sets the load label. </summary>
        /// <value> The load label. </value>
        public string LoadLabel
        {
            get { return label0.Text; }
            set { label0.Text = value; }
        }

        /// <summary> Gets or sets the output. </summary>
        /// <value> The output. </value>
        public TTOutput Output
        {
            get { return _output; }
            set
            {
                // Assigning the same instance again does not refresh the controls. Assign another
                // instance to reload them.
                if (ReferenceEquals(_output, value)) return;
                _output = value;
                OnOuptputChanged();
            }
        }

        /// <summary> Gets or sets the load number. </summary>
        /// <value> The load number. </value>
        public int LoadNumber
        {
            get { return _loadNumber; }
            set
            {
                // _loadNumber starts at 0, so setting 0 on a new control keeps the designer text
                // "161". LoadLabel writes the label without updating _loadNumber.
                if (_loadNumber == value) return;
                _loadNumber = value;
                OnLoadNumberChanged();
            }
        }

        /// <summary> Gets or sets the rFileIdentifier to the rms names. </summary>
        /// <value> The resourcemanager that contains the icon langauge combo box. </value>
        public ResourceManager RmsNames
        {
            get { return _rmsNames; }
            set
            {
                if (ReferenceEquals(value, _rmsNames)) return;
                _rmsNames = value;
                FillIcons();
            }
        }

        /// <summary> Gets or sets the tt interface. </summary>
        /// <value> The tt interface. </value>
        public Interfaces TTInterface
        {
            get { return _ttInterface; }
            set
            {
                if (_ttInterface == value) return;
                _ttInterface = value;
                FillIcons();
            }
        }

        /// <summary> true to gotoTextField. </summary>
        private bool _gotoTextField = true;

        /// <summary> Initializes a new instance of the &lt;see cref="OutputLoadItem"/&gt; class. </summary>
        public OutputLoadItem()
        {
            InitializeComponent();
            btnEdit0.Enabled = false;
            if (DoipTableManager.Instance != null)
            {
                // The rooms collection outlives this row, so the handler stays attached until
                // disposal.
                var rooms = DoipTableManager.Instance.DoipTable.rooms;
                rooms.CollectionChanged += Rooms_CollectionChanged;
                Disposed += (s, e) => rooms.CollectionChanged -= Rooms_CollectionChanged;
                // A synthetic Reset fills the room list with the rooms that already exist. Without
                // an instance the room list stays empty.
                Rooms_CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        /// <summary>
        /// Unsubscribes from the shared rooms collection so later room changes no longer reach this
        /// control.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (DoipTableManager.Instance != null)
                DoipTableManager.Instance.DoipTable.rooms.CollectionChanged -= Rooms_CollectionChanged;
            base.Dispose();
        }

        /// <summary> Fill icons. </summary>
        private void FillIcons()
        {
            // Icons are only filled once both RmsNames and a non-zero interface are set. Each
            // setter calls this, so whichever arrives second fills the list.
            if (RmsNames == null) return;
            if (_ttInterface == 0) return;
            // Clearing drops the selection, which SetIcon restores at the end.
            cmbIcon0.Items.Clear();
            switch (_ttInterface)
            {
                case Interfaces.TypeIm8R:
                case Interfaces.TypeIm8L:
                case Interfaces.TypeIm16R:
                case Interfaces.TypeIm16L:
                case Interfaces.TypeIm1_0Ai1V:
                case Interfaces.TypeIm4R:
                case Interfaces.TypeIm4L:
                case Interfaces.TypeIm16Lo:
                case Interfaces.TypeIm8Lo_0V:
                case Interfaces.TypeIm8Lo_0A:
                case Interfaces.TypeIm10Ctc:
                case Interfaces.TypeIm8Ro:
                case Interfaces.TypeIm10Cto_0V:
                case Interfaces.TypeIm10Cto_0A:
                case Interfaces.TypeIm4L230:
                case Interfaces.TypeIm41LVip:
                case Interfaces.TypeIm41R:
                    // The first number of each item is the value stored in Output.Icon, not its
                    // position in the list.
                    cmbIcon0.Items.Add(new CmbObject(0, RmsNames.GetString("ICON_None")));
                    cmbIcon0.Items.Add(new CmbObject(1, RmsNames.GetString("ICON_Device")));
                    cmbIcon0.Items.Add(new CmbObject(2, RmsNames.GetString("ICON_Light")));
                    cmbIcon0.Items.Add(new CmbObject(3, RmsNames.GetString("ICON_Heat")));
                    cmbIcon0.Items.Add(new CmbObject(4, RmsNames.GetString("ICON_MotorP")));
                    cmbIcon0.Items.Add(new CmbObject(5, RmsNames.GetString("ICON_MotorD")));
                    break;
                case Interfaces.TypePlugIn:
                case Interfaces.TypePlugOut:
                case Interfaces.TypeIm10Mr:
                case Interfaces.TypeIm8IrMlvPs:
                case Interfaces.TypeIm4USvt:
                case Interfaces.TypeIm1_010V1:
                case Interfaces.TypeIm2Eco:
                case Interfaces.TypeIm1_0PwmAi2V:
                case Interfaces.TypeIm3R:
                case Interfaces.TypeIm1_0PwmAi2BLoV:
                case Interfaces.TypeIm1_0PwmAi2BCoV:
                case Interfaces.TypeIm1_0PwmAi2BWV:
                    cmbIcon0.Items.Add(new CmbObject(0, RmsNames.GetString("ICON_None")));
                    cmbIcon0.Items.Add(new CmbObject(1, RmsNames.GetString("ICON_Device")));
                    cmbIcon0.Items.Add(new CmbObject(2, RmsNames.GetString("ICON_Light")));
                    cmbIcon0.Items.Add(new CmbObject(3, RmsNames.GetString("ICON_Heat")));
                    break;
                case Interfaces.TypeIm1ShR:
                case Interfaces.TypeIm1ShRs:
                case Interfaces.TypeIm1ShRe:
                    cmbIcon0.Items.Add(new CmbObject(0, RmsNames.GetString("ICON_None")));
                    // Motor is stored as 6 here, skipping 1 to 5.
                    cmbIcon0.Items.Add(new CmbObject(6, RmsNames.GetString("ICON_Motor")));
                    break;
                case Interfaces.TypeIm2Fnl020C:
                    cmbIcon0.Items.Add(new CmbObject(0, RmsNames.GetString("ICON_None")));
                    cmbIcon0.Items.Add(new CmbObject(1, RmsNames.GetString("ICON_Device")));
                    cmbIcon0.Items.Add(new CmbObject(2, RmsNames.GetString("ICON_Light")));
                    break;
                case Interfaces.TypeIm2Fnl020CHvac:
                    cmbIcon0.Items.Add(new CmbObject(0, RmsNames.GetString("ICON_None")));
                    cmbIcon0.Items.Add(new CmbObject(1, RmsNames.GetString("ICON_Device")));
                    cmbIcon0.Items.Add(new CmbObject(2, RmsNames.GetString("ICON_Light")));
                    cmbIcon0.Items.Add(new CmbObject(6, RmsNames.GetString("ICON_Motor")));
                    // Heat is stored as 11 for this type but as 3 for the other types. Reusing 3
                    // here would change what is saved.
                    cmbIcon0.Items.Add(new CmbObject(11, RmsNames.GetString("ICON_Heat")));
                    cmbIcon0.Items.Add(new CmbObject(7, RmsNames.GetString("ICON_Mood")));
                    break;
            }
            // An interface type not listed above leaves the list empty, so no icon is selected.
            SetIcon();
        }

        /// <summary> Hight light control. </summary>
        public void HighLightControl()
        {
            txbName0.BackColor = Color.Yellow;
        }

        /// <summary> Reset hight light control. </summary>
        public void ResetHightLightControl()
        {
            txbName0.BackColor = System.Drawing.SystemColors.Window;
        }

        /// <summary> Sets the name. </summary>
        private void SetName()
        {
            if (Output == null) txbName0.Text = null;
            else
                txbName0.Text = Output.Name;
        }

        /// <summary> Sets the icon. </summary>
        private void SetIcon()
        {
            if (Output == null) cmbIcon0.SelectedItem = null;
            else
                cmbIcon0.SelectedItem = cmbIcon0.Items.OfType<CmbObject>().FirstOrDefault(x => x.Index == Output.Icon);
        }

        /// <summary> Sets the room. </summary>
        private void SetRoom()
        {
            if (Output == null) cmbRoom0.SelectedItem = null;
            else
                cmbRoom0.SelectedItem = cmbRoom0.Items.OfType<CmbObjectIdT<int, Room>>().FirstOrDefault(x => x.Id == Output.Room);
        }

        /// <summary> Fire when load number changed. </summary>
        private void OnLoadNumberChanged()
        {
            label0.Text = LoadNumber.ToString();
        }

        /// <summary> Fire when output changed. </summary>
        private void OnOuptputChanged()
        {
            // _output is already assigned here, so the selection handlers raised by these calls
            // write back into the new output.
            SetName();
            SetRoom();
            SetIcon();
        }

        /// <summary> Cmb icon 0 selected value changed. </summary>
        /// <param name="sender"> Source of the event. </param>
        /// <param name="e">      Event information. </param>
        private void cmbIcon0_SelectedValueChanged(object sender, EventArgs e)
        {
            var selected = (CmbObject)cmbIcon0.SelectedItem;
            if (selected == null || Output == null) return;
            Output.Icon = selected.Index;
        }

        /// <summary> Cmb room 0 selected value changed. </summary>
        /// <param name="sender"> Source of the event. </param>
        /// <param name="e">      Event information. </param>
        private void cmbRoom0_SelectedValueChanged(object sender, EventArgs e)
        {
            var selected = (CmbObjectIdT<int, Room>)cmbRoom0.SelectedItem;
            if (selected == null || Output == null) return;
            Output.Room = selected.Id;
            // Dummy rooms cannot be edited, so the edit button follows the selected room.
            btnEdit0.Enabled = !selected.DataObject.IsDummyRoom;
        }

        /// <summary> Btn new 0 click. </summary>
        /// <param name="sender"> Source of the event. </param>
        /// <param name="e">      Event information. </param>
        private void btnNew0_Click(object sender, EventArgs e)
        {
            try
            {
                // Stays true only while the dialog is open. A room added during that time is
                // selected in this row alone, because every other row has the flag false.
                _selectedLastAddedItem = true;
                DoipTableManager.Instance.DoipTable.RoomFree();
                FormRoom form = new FormRoom(null, Classes.Resources.ShortNames, Classes.Resources.ListFormRsm, Classes.Resources.BelveVikRsm, -1);
                form.ShowDialog();
            }
            finally
            {
                // Reset in finally so a failing dialog does not leave this row picking up later
                // additions.
                _selectedLastAddedItem = false;
            }
        }

        /// <summary> Btn edit 0 click. </summary>
        /// <param name="sender"> Source of the event. </param>
        /// <param name="e">      Event information. </param>
        private void btnEdit0_Click(object sender, EventArgs e)
        {
            if (cmbRoom0.SelectedItem == null) return;
            var selected = (CmbObjectIdT<int, Room>)cmbRoom0.SelectedItem;
            // Dummy rooms never open the room editor, even if the button is enabled.
            if (selected.DataObject.IsDummyRoom) return;
            FormRoom form = new FormRoom(null, Classes.Resources.ShortNames, Classes.Resources.ListFormRsm, Classes.Resources.BelveVikRsm, selected.Id);
            form.ShowDialog();
        }

        /// <summary> Rooms collection changed. </summary>
        /// <param name="sender"> Source of the event. </param>
        /// <param name="e">      Event information. </param>
        private void Rooms_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Reset and Replace rebuild the whole list and then reselect the output's room,
            // because Clear drops the selection.
            if (e.Action == NotifyCollectionChangedAction.Reset || e.Action == NotifyCollectionChangedAction.Replace)
            {
                cmbRoom0.Items.Clear();
                cmbRoom0.Items.AddRange(
                    DoipTableManager.Instance.DoipTable.rooms.Select(x => new CmbObjectIdT<int, Room>(x.Key, x.Value.Name, x.Key, x.Value)).ToArray());
                SetRoom();
            }
            else if (e.Action == NotifyCollectionChangedAction.Add)
            {
                var castedList = e.NewItems.OfType<KeyValuePair<int, Room>>();
                var addedItems = castedList.Select(x => new CmbObjectIdT<int, Room>(x.Key, x.Value.Name, x.Key, x.Value)).ToArray();
                cmbRoom0.Items.AddRange(addedItems);
                if (_selectedLastAddedItem)
                {
                    // Selecting the new room raises the change handler, which stores its key in
                    // Output.Room.
                    cmbRoom0.SelectedItem = addedItems.Last();
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                var castedList = e.OldItems.OfType<KeyValuePair<int, Room>>();
                // Removed rooms are matched by Room reference, not by key. ToList copies the
                // matches first, because removing items while enumerating Items would break the
                // enumeration.
                foreach (var removed in cmbRoom0.Items.OfType<CmbObjectIdT<int, Room>>().Where(x => castedList.Any(y => y.Value == x.DataObject)).ToList())
                    cmbRoom0.Items.Remove(removed);
            }
        }

        /// <summary> Control enter. </summary>
        /// <param name="sender"> Source of the event. </param>
        /// <param name="e">      Event information. </param>
        private void OutputLoadItem_Enter(object sender, EventArgs e)
        {
            // "Activated" is not a property. It tells listeners that focus entered this row.
            FirePropertyChanged("Activated");
        }

        /// <summary> Txb name 0 text changed. </summary>
        /// <param name="sender"> Source of the event. </param>
        /// <param name="e">      Event information. </param>
        private void txbName0_TextChanged(object sender, EventArgs e)
        {
            if (Output == null) return;
            // Runs on every keystroke, so Output.Name always matches the text box.
            Output.Name = txbName0.Text;
        }

        /// <summary> Raises the enabled changed event. </summary>
        /// <param name="e"> Event information to send to registered event handlers. </param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            cmbRoom0.Enabled = Enabled;
            cmbIcon0.Enabled = Enabled;
            btnEdit0.Enabled = Enabled;
            btnNew0.Enabled = Enabled;
            txbName0.Enabled = Enabled;
        }

        /// <summary> Raises the enter event. </summary>
        /// <param name="e"> Event information to send to registered event handlers. </param>
        protected override void OnEnter(EventArgs e)
        {
            // Re-armed each time focus enters the row. The room combo has the lowest tab index, so
            // it receives focus first.
            _gotoTextField = true;
            base.OnEnter(e);
        }

        /// <summary> Cmb room 0 enter. </summary>
        /// <param name="sender"> Source of the event. </param>
        /// <param name="e">      Event information. </param>
        private void cmbRoom0_Enter(object sender, EventArgs e)
        {
            // When focus arrives by keyboard, it moves on to the name box. A mouse over the combo
            // means the user clicked it, so focus stays. The flag is cleared so later moves within
            // the row are not redirected.
            if (_gotoTextField && !_mouseEnter) txbName0.Focus();
            _gotoTextField = false;
        }

        /// <summary> Cmb room 0 mouse enter. </summary>
        /// <param name="sender"> Source of the event. </param>
        /// <param name="e">      Event information. </param>
        private void cmbRoom0_MouseEnter(object sender, EventArgs e)
        {
            _mouseEnter = true;
        }

        /// <summary> Cmb room 0 leave. </summary>
        /// <param name="sender"> Source of the event. </param>
        /// <param name="e">      Event information. </param>
        private void cmbRoom0_Leave(object sender, EventArgs e)
        {
            // _mouseEnter is only cleared when the combo loses focus. A hover without a click
            // keeps it set until then.
            _mouseEnter = false;
        }

        /// <summary> Fire property changed event. </summary>
        /// <param name="propertyName"> Name of the property. </param>
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscribers, the event is skipped instead of invoking null.
            if (PropertyChanged == null) return;
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
