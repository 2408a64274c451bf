/*
 * Shows devices in a grid with a checkbox column and a read-only name column, bound to the
 * BindingList given to Init. Ticking a box writes back through data binding to the property named
 * by DeviceSelectedDescription.SELECTEDPROPERTY on that item.
 */
using System.ComponentModel;
using System.Windows.Forms;
using be.cyladex.nbtfile.classes;

namespace be.cyladex.belvevik.usercontrols
{
    public partial class TTDeviceSelector : UserControl
    {
        public TTDeviceSelector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds the two bound columns on every call, then sets the data source; the name column
        /// fills the remaining width and the checkbox column sizes to its cells.
        /// </summary>
        public void Init(BindingList<DeviceSelectedDescription> dd)
        {
            DataGridViewCheckBoxColumn mDataGridViewCheckBoxColumn1 = new DataGridViewCheckBoxColumn();
            mDataGridViewCheckBoxColumn1.DataPropertyName = DeviceSelectedDescription.SELECTEDPROPERTY;
            mDataGridViewCheckBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            dtgDevices.Columns.Add(mDataGridViewCheckBoxColumn1);

            DataGridViewTextBoxColumn mDataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            mDataGridViewTextBoxColumn1.DataPropertyName = DeviceSelectedDescription.DEVICENAMEPROPERTY;
            mDataGridViewTextBoxColumn1.ReadOnly = true;
            mDataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dtgDevices.Columns.Add(mDataGridViewTextBoxColumn1);

            dtgDevices.DataSource = dd;
        }
    }
}
