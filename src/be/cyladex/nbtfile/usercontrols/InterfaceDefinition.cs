using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.usercontrols;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using be.cyladex.resources.Resources;
using be.cyladex.irtable.irtable;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.nbtfile.userControls
{
    public partial class InterfaceDefinition : UserControl
    {
        private static System.Resources.ResourceManager BelvevikNames = new System.Resources.ResourceManager("be.cyladex.resources.Resources.BelvevikNames", typeof(BelvevikNames).Assembly);
        private DoipTable mDoipTable;
        private InputInterface mInterface;

        /* *gets the filled in data and returns a new or changed InputInterface */
        public InputInterface GetDisplayedInputInterface()
        {
            try
            {
                mInterface.Name = NameTextBox.Text;
                if (mInterface.Address.IsIpAddress())
                {
                    // An IP interface that already has a uuid keeps its address; the name set above
                    // is the only change returned.
                    if (mInterface.Address.HasUuid()) { return mInterface; } //if the uuid has already been set it should not be changed.
                    // The typed uuid and port replace the address only when at least one output of
                    // the board's table drives a device; otherwise the IP address stays as it was.
                    if (mInterface.mIRtable.mOutputs.Where(o=>o.mDevices.Any()).Any())
                    {
                        mInterface.Address.SetIpAddress(uuidTxtBx.Text); //if a board is programmed to output any device it is an IP interface
                        mInterface.Address.SetIpPort(portTxtBx.Text);    //in this case the IP addres is the fixed uuid
                    }
                }
                else
                {
                    // A scratch address is built from the controls so the duplicate check can
                    // compare it without touching the stored address.
                    BusAdres temp = new BusAdres(0,0,0);
                    temp.SetAutobusNr(((CmbObject)autobusCmbBx.SelectedItem).Index.ToString());
                    temp.SetAutobusAddress(busAddressTxtBx.Text);
                    temp.SetCentralUnit(((CmbObject)unitCmbBx.SelectedItem).Index.ToString());

                    // An unchanged address would be found in the table as itself, so it is
                    // returned before the duplicate check.
                    if (temp.Equals(mInterface.Address))
                    { //plugins are registered in the cmbBox in exact the same way as in the table
                      //So If they are the same there is no need to actually check the address.
                      //Just return the current mInterface
                        return mInterface;
                    }

                    //Validate this address by verifying itself it does not already exist in the table
                    if (ValidateAddress(temp))
                    {
                        // Only autobus number and bus address are copied; the central unit stays
                        // as stored because its box is disabled.
                        mInterface.Address.SetAutobusNr(((CmbObject)autobusCmbBx.SelectedItem).Index.ToString());
                        mInterface.Address.SetAutobusAddress(busAddressTxtBx.Text);
                    }
                    else
                        throw new FormatException(BelvevikNames.GetString("ERROR_An-NBT-object-with-this-address-already-existed"));
                    //In this case it is a  non IP address
                    //Autobus nr and BusAddress are the relevant fields
                }
                return mInterface;
            }
            catch (FormatException)
            {
                // Rethrown as is so the caller can show the duplicate-address message.
                throw;
            }
        }
        public InterfaceDefinition()
        {
            InitializeComponent();
            /* The text boxes for IP addressing should not be visible from start */
            autobusLbl.Visible = false;
            ipLbl.Visible = false;
            autobusCmbBx.Visible = false;
            busAddressTxtBx.Visible = false;
            uuidTxtBx.Visible = false;
            portTxtBx.Visible = false;
        }
        /// <summary>
        /// A null interface only resets and enables the uuid box, leaving the previous interface
        /// and table in place.
        /// </summary>
        public void SetInterfaceDefinition( InputInterface activeInterface, SortedList<int, CentralUnit> centrales, DoipTable table, bool overrideCurrentIp = true)
        {
            if (activeInterface == null)
            {   //This means the board was not found in the table.
                uuidTxtBx.Enabled = true;
                uuidTxtBx.SetForeGroundColor(Color.Black);
                uuidTxtBx.Text = "";
                return;
            }
            mInterface = activeInterface;
            mDoipTable = table;
            NameTextBox.Text = activeInterface.Name;
            BusAdres address = activeInterface.Address;
            FillInUnits(centrales, address.CentralUnit);
            // A fixed uuid hides the bus controls; it is shown read-only when the address is IP
            // with a non-empty value, otherwise hidden too.
            if (activeInterface.Address.HasUuid())
            {
                uuidTxtBx.Text = address.IpAddress;
                portTxtBx.Visible = false;
                autobusCmbBx.Visible =
                busAddressTxtBx.Visible =
                autobusLbl.Visible = false;
                if (address.IsIpAddress() & address.IpAddress!="")
                {
                    uuidTxtBx.Visible = ipLbl.Visible = true;
                    uuidTxtBx.Enabled = false;
                    uuidTxtBx.SetForeGroundColor(Color.LightGray);
                }
                else
                {
                    uuidTxtBx.Visible = ipLbl.Visible = false;
                }
            }
            else if (address.IsIpAddress())
            {
                // With overrideCurrentIp false the typed uuid is kept and only the port is
                // reloaded.
                if (overrideCurrentIp)
                {
                    uuidTxtBx.Text = address.IpAddress;
                }
                portTxtBx.Text = address.IpPort.ToString();
                uuidTxtBx.Enabled = true;
                uuidTxtBx.SetForeGroundColor(Color.Black);
                uuidTxtBx.Visible = ipLbl.Visible = true;
                // Aurus interfaces do not show a port box.
                portTxtBx.Visible = (!(activeInterface.Kind == Interfaces.AURUS));
                autobusCmbBx.Visible =
                busAddressTxtBx.Visible =
                autobusLbl.Visible = false;
            }
            else
            {
                // Indexing by the central unit throws KeyNotFoundException if the list holds no
                // such unit.
                FillInAutobusses(activeInterface, centrales[address.CentralUnit]);
                busAddressTxtBx.Text = address.AutobusAddress.ToString();
                autobusCmbBx.Visible =
                busAddressTxtBx.Visible =
                autobusLbl.Visible = true;
                uuidTxtBx.Visible =
                portTxtBx.Visible =
                ipLbl.Visible = false;
            }
        }
        private void FillInUnits(SortedList<int, CentralUnit> centrales, int selectedCunit)
        {
            unitCmbBx.Items.Clear();
            // Items follow the sorted key order; each item's Index is the unit key, which is what
            // is matched against selectedCunit.
            for (int i = 0; i < centrales.Count; i++)
            {
                unitCmbBx.Items.Add(new CmbObject(centrales.Keys[i], centrales.Values[i].ToLongString()));
            }
            for (int i = 0; i < unitCmbBx.Items.Count; i++)
            {
                if (((CmbObject)unitCmbBx.Items[i]).Index == selectedCunit)
                {
                    unitCmbBx.SelectedIndex = i;
                    break;
                }
            }
            // The unit is shown but cannot be changed here.
            unitCmbBx.Enabled = false;
            unitCmbBx.BackColor = Color.White;
        }
        private void FillInAutobusses(InputInterface activeInterface, CentralUnit centraleUnit)
        {
            autobusCmbBx.Items.Clear();
            // If the current autobus is not among the available numbers no item is selected, and
            // reading SelectedItem later fails.
            foreach (int ia in centraleUnit.GetAvailableAutobusNumbers())
            {
                autobusCmbBx.Items.Add(new CmbObject(ia, be.cyladex.resources.Resources.BelvevikNames.ElectricalAutobus + ia));
            }
            for (int i = 0; i < autobusCmbBx.Items.Count; i++)
            {
                if (activeInterface.Address.Autobus == ((CmbObject)autobusCmbBx.Items[i]).Index)
                {
                    autobusCmbBx.SelectedIndex = i;
                    break;
                }
            }
        }
        private bool ValidateAddress(BusAdres address)
        {
            // The table is queried by the address's hash code, so the check relies on equal
            // addresses giving equal hashes.
            int addressHashCode = address.GetHashCode();
            // save: true is passed with the check, so a free result may already have an effect on
            // the table.
            return mDoipTable.InterfaceFree(addressHashCode, save: true);
        }

        private void NameTextBox_TextChanged(object sender, EventArgs e)
        {
            // Writes the name on every keystroke, so mInterface must be set before the text box is
            // edited.
            mInterface.Name = NameTextBox.Text;
        }
    }

}
