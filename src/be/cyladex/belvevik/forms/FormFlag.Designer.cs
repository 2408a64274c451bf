using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtbase.classes;
using NBTTABLE;
using be.cyladex.nbtbase;

namespace be.cyladex.belvevik.forms
{
    public class FormFlag : Form
    {
        //**********************************************************************************
        #region ui vars
        private System.Resources.ResourceManager RsmPS = null;
        private System.Resources.ResourceManager RsmF = null;
        #endregion

        //**********************************************************************************
        #region private vars
        FormList FrmList;
        private int mKey;
        private bool mNew;
        private TTFlag mFlag;
        #endregion
        //**********************************************************************************
        #region constructors and initializer
        public FormFlag(int key, FormList parent)
        {
            FrmList = parent;
            mKey = key;
            Initialize();
        }
        public FormFlag(int key, FormMain parent)
        {
            FrmList = new FormList(parent, 206);
            mKey = key;
            Initialize();
        }

        private void Initialize()
        {
            if (mKey == -1) mNew = true;
            InitializeComponent();

            RsmPS = new System.Resources.ResourceManager("be.cyladex.resources.Resources.BelvevikNames", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
            RsmF = new System.Resources.ResourceManager("be.cyladex.resources.Resources.FlagForm", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
            this.SetLayout();

            makeTempFlag();

            this.txbName.Text = mFlag.Name;
            for (int i = 0; i < this.cmbIcon.Items.Count; i++)
            {
                if (((CmbObject)this.cmbIcon.Items[i]).Index == mFlag.Icon) { this.cmbIcon.SelectedIndex = i; break; }
            }
            for (int i = 0; i < this.cmbRoom.Items.Count; i++)
            {
                if (((CmbObject)this.cmbRoom.Items[i]).Index == mFlag.Room) { this.cmbRoom.SelectedIndex = i; return; }
            }
        }
        private void makeTempFlag()
        {
            if (mNew)
            {
                mKey = DoipTableManager.Instance.DoipTable.GetNextFunctionAdress(15);
                if (mKey == -1)
                {
                    throw new Exception(RsmF.GetString("msbText1"));
                }
                System.Resources.ResourceManager tmpRsmPS = new System.Resources.ResourceManager("be.cyladex.resources.NBTRes.BelveVikRes", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
                mFlag = new TTFlag(tmpRsmPS.GetString("IDS_Flag") + " " + mKey, (short)mKey);
            }
            else
            {
                mFlag = (TTFlag)DoipTableManager.Instance.DoipTable.flags[mKey].Clone();
            }
        }


        private void SetLayout()
        {
            this.lblIcon.Visible = true;
            this.lblRoom.Visible = true;
            this.cmbIcon.Visible = true;
            this.cmbRoom.Visible = true;
            this.txbName.Width = 172;

            this.cmbRoom.Items.Clear();
            this.cmbIcon.Items.Clear();

            ObjectList<int, Room> tmp = DoipTableManager.Instance.DoipTable.rooms;
            if (tmp == null) tmp = new ObjectList<int, Room>();
            for (int i = 0; i < tmp.Count; i++)
            {
                this.cmbRoom.Items.Add(new CmbObject(tmp.Keys[i], tmp.Values[i].Name));
            }

            this.cmbIcon.Items.Add(new CmbObject(0, RsmPS.GetString("ICON_None")));
            this.cmbIcon.Items.Add(new CmbObject(8, RsmPS.GetString("ICON_Control")));
            this.cmbIcon.Items.Add(new CmbObject(2, RsmPS.GetString("ICON_Light")));
            this.cmbIcon.Items.Add(new CmbObject(1, RsmPS.GetString("ICON_Device")));
            this.cmbIcon.Items.Add(new CmbObject(7, RsmPS.GetString("ICON_Mood")));
        }

        #endregion
        //**********************************************************************************
        #region component overrides
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFlag));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblName = new System.Windows.Forms.Label();
            this.txbName = new System.Windows.Forms.TextBox();
            this.lblRoom = new System.Windows.Forms.Label();
            this.lblIcon = new System.Windows.Forms.Label();
            this.cmbRoom = new System.Windows.Forms.ComboBox();
            this.cmbIcon = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // txbName
            // 
            resources.ApplyResources(this.txbName, "txbName");
            this.txbName.Name = "txbName";
            this.txbName.Leave += new System.EventHandler(this.txbName_Leave);
            // 
            // lblRoom
            // 
            resources.ApplyResources(this.lblRoom, "lblRoom");
            this.lblRoom.Name = "lblRoom";
            // 
            // lblIcon
            // 
            resources.ApplyResources(this.lblIcon, "lblIcon");
            this.lblIcon.Name = "lblIcon";
            // 
            // cmbRoom
            // 
            this.cmbRoom.FormattingEnabled = true;
            resources.ApplyResources(this.cmbRoom, "cmbRoom");
            this.cmbRoom.Name = "cmbRoom";
            this.cmbRoom.SelectedIndexChanged += new System.EventHandler(this.cmbRoom_SelectedIndexChanged);
            // 
            // cmbIcon
            // 
            this.cmbIcon.FormattingEnabled = true;
            resources.ApplyResources(this.cmbIcon, "cmbIcon");
            this.cmbIcon.Name = "cmbIcon";
            this.cmbIcon.SelectedIndexChanged += new System.EventHandler(this.cmbIcon_SelectedIndexChanged);
            // 
            // FormFlag
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.cmbIcon);
            this.Controls.Add(this.cmbRoom);
            this.Controls.Add(this.lblIcon);
            this.Controls.Add(this.lblRoom);
            this.Controls.Add(this.txbName);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormFlag";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        //**********************************************************************************
        #region events
        private void txbName_Leave(object sender, EventArgs e)
        {
            if (!txbName.Text.Trim().Equals(""))
            {
                mFlag.Name = txbName.Text.Trim();
            }
            else
            {
                txbName.Text = mFlag.Name;
            }
        }

        private void cmbRoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            mFlag.Room = ((CmbObject)cmbRoom.SelectedItem).Index;
        }

        private void cmbIcon_SelectedIndexChanged(object sender, EventArgs e)
        {
            mFlag.Icon = ((CmbObject)cmbIcon.SelectedItem).Index;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (mNew)
            {
                DoipTableManager.Instance.DoipTable.flags.Remove(mKey);
            }
            FrmList.FillDataGrid();
            this.Close();
            this.Dispose();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            btnOK.Focus();
            FrmList.FrmMain.SetSaved(false);
            if (mNew)
            {
                DoipTableManager.Instance.DoipTable.flags.Add(mKey, mFlag);
                FrmList.FillDataGrid(mKey);
            }
            else
            {
                DoipTableManager.Instance.DoipTable.flags[mKey] = mFlag;
                FrmList.FillDataGrid();
            }
            this.Close();
            this.Dispose();
        }

        #endregion

        //**********************************************************************************
        #region layout objects
        private System.ComponentModel.IContainer components;
        private Button btnOK;
        private Button btnCancel;
        private Label lblName;
        private TextBox txbName;
        private Label lblRoom;
        private Label lblIcon;
        private ComboBox cmbRoom;
        private ComboBox cmbIcon;
        #endregion
    }
}
