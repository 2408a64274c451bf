/*
 * Dialog that edits one entry of the shared message table held by
 * DoipTableManager.Instance.DoipTable. The entry is either new, under a freshly allocated address,
 * or a clone of an existing one. Construction loads resources, builds the working copy, then
 * checks the radio button for its type; that button's handler shows either the display panel or
 * the e-mail panel. Display lines update the copy on each keystroke, name and beep count update on
 * Leave, and e-mail fields update only on OK. btnOk_Click validates, stores the copy, refreshes
 * the list form's grid and closes, while Cancel just closes.
 */
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.resources.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace be.cyladex.belvevik.forms
{
	/// <summary>
	/// Edits a copy of one message and writes it back to the shared table only on OK, so Cancel
	/// leaves the table unchanged.
	/// </summary>
	public class FormMessage : Form
	{
		/// <summary>
		/// Key of the message in the table; for a new message it stays -1 until makeTempMessage
		/// replaces it.
		/// </summary>
		private int mKey;

		/// <summary>
		/// Set only in Initialize; it decides between adding and replacing the table entry on OK.
		/// </summary>
		private bool mNew;

		/// <summary>
		/// Supplies FrmMain, for FncShort and the unsaved flag, and FillDataGrid, which is called
		/// after OK.
		/// </summary>
		private FormList FrmList;

		/// <summary>
		/// Working copy that every handler writes into; it reaches the table only in btnOk_Click.
		/// </summary>
		private TTMessage mMessage;

		/// <summary>
		/// Holds the ListForm strings used for the tooltip and the message boxes.
		/// </summary>
		private ResourceManager Rsm;

		private IContainer components;

		private GroupBox grbName;

		private GroupBox grbMessageType;

		private Button btnOk;

		private Button btnCancel;

		private TextBox txbName;

		private Panel panel1;

		private Label lblLine2;

		private Label lblLine1;

		private RadioButton rdbMessage;

		private RadioButton rdbAlarm;

		private TextBox txbLine2;

		private TextBox txbLine1;

		private Label lblBeeps;

		private DomainUpDown dudBeeps;

		private CheckedListBox clbInterfaces;

		private RadioButton rdbEmail;

		private GroupBox grbMessageProperties;

		private GroupBox grbEmail;

		private TextBox txbMailBody;

		private TextBox txbSubject;

		private Label lblSubject;

		private TextBox txtTo;

		private Label lblTo;

		private ToolTip ttpTo;

		private Panel pnlTop;

		private Panel PnlMessageProperties;

		private Panel pnlMailProperties;

		/// <summary>
		/// Used from the list form, whose grid is refreshed after OK.
		/// </summary>
		public FormMessage(int key, FormList parent)
		{
			this.mKey = key;
			this.FrmList = parent;
			this.Initialize();
		}

		public FormMessage(int key, FormMain parent)
		{
			this.mKey = key;
			// Builds its own list form so FrmList.FrmMain and FillDataGrid are available when
			// opened from the main window.
			this.FrmList = new FormList(parent, 206);
			this.Initialize();
		}

		private void Initialize()
		{
			// A key of -1 means a new message; makeTempMessage then replaces it with a free
			// address.
			if (this.mKey == -1)
			{
				this.mNew = true;
			}
			this.InitializeComponent();
			// Must be loaded before makeTempMessage, which reads from it when no free address is
			// left.
			this.Rsm = new ResourceManager("be.cyladex.resources.Resources.ListForm", typeof(BelvevikNames).Assembly);
			// Must run before the radio buttons are checked below, since their handlers write
			// mMessage.mMessageType.
			this.makeTempMessage();
			// txbName's handler is wired to Leave, so setting the text here does not write
			// anything back.
			this.txbName.Text = this.mMessage.Name;
			this.ttpTo.SetToolTip(this.txtTo, this.Rsm.GetString("ToField"));
			// Type 2 is e-mail and 1 is alarm; anything else shows as a plain message. Checking a
			// radio button runs its handler, which shows the matching panel and sets the type
			// again.
			if (this.mMessage.mMessageType != 2)
			{
				this.InitMessage();
				if (this.mMessage.mMessageType == 1)
				{
					this.rdbAlarm.Checked = true;
				}
				else
				{
					this.rdbMessage.Checked = true;
				}
			}
			else
			{
				this.rdbEmail.Checked = true;
			}
		}

		private void makeTempMessage()
		{
			if (this.mNew)
			{
				// Code 54 also indexes FncShort for the default name: key 7 gives that short name,
				// a space and 7.
				this.mKey = DoipTableManager.Instance.DoipTable.GetNextFunctionAdress(54);
				if (this.mKey == -1)
				{
					// Thrown from the constructor, so no form is created when no address is free.
					throw new Exception(this.Rsm.GetString("msbText4"));
				}
				this.mMessage = new TTMessage(this.FrmList.FrmMain.GlbVar.FncShort[54] + " " + this.mKey, (short)this.mKey);
			}
			else
			{
				// Cloned so that typing, which updates mMessage at once, cannot change the stored
				// message before OK.
				this.mMessage = (TTMessage)DoipTableManager.Instance.DoipTable.messages[this.mKey].Clone();
			}
		}

		private void InitMessage()
		{
			// Runs before the list is built, because the checks below read mMessage.mInterfaces.
			this.mMessage.CheckLcdInfo(DoipTableManager.Instance.DoipTable.iinterfaces, DoipTableManager.Instance.DoipTable.guis, true);
			this.clbInterfaces.Items.Clear();
			SortedList<int, InputInterface> iinterfaces = DoipTableManager.Instance.DoipTable.iinterfaces;
			bool mbAddress = false;
			// mbAddress is passed to Address.ToString for each interface label and is true only
			// when centrales holds more than one entry.
			if (DoipTableManager.Instance.DoipTable.centrales.Count > 1)
			{
				mbAddress = true;
			}
			for (int i = 0; i < iinterfaces.Count; i++)
			{
				// Only interfaces whose IsMessageTP returns true are listed, and each item's key
				// is its key in iinterfaces.
				if (iinterfaces.Values[i].IsMessageTP())
				{
					// If the lookup throws, the entry starts unchecked.
					bool flag = false;
					try
					{
						flag = this.mMessage.mInterfaces[iinterfaces.Keys[i]].mVisible;
					}
					catch (Exception)
					{
					}
					this.clbInterfaces.Items.Add(new CmbObject(iinterfaces.Keys[i], iinterfaces.Values[i].Address.ToString(mbAddress) + " " + iinterfaces.Values[i].Name), flag);
				}
			}
			for (int j = 0; j < DoipTableManager.Instance.DoipTable.guis.Count; j++)
			{
				if (DoipTableManager.Instance.DoipTable.guis.Values[j].SupportsMessages())
				{
					bool flag2 = false;
					try
					{
						flag2 = this.mMessage.mInterfaces[DoipTableManager.Instance.DoipTable.guis.Keys[j]].mVisible;
					}
					catch (Exception)
					{
					}
					// A GUI entry's key is its key in the GUI table, as CheckLcdInfo and the GUI files take
					// it; btnOk_Click stores it under that same key.
					this.clbInterfaces.Items.Add(new CmbObject(DoipTableManager.Instance.DoipTable.guis.Keys[j], DoipTableManager.Instance.DoipTable.guis.Values[j].GetName()), flag2);
				}
			}
			this.dudBeeps.Items.Clear();
			// Filled from 255 down to 0, so the up arrow, which moves to a lower index, raises the
			// count.
			for (int k = 255; k >= 0; k--)
			{
				this.dudBeeps.Items.Add(k);
			}
			// These two text slots are the same ones the e-mail panel shows as subject and body.
			this.txbLine1.Text = this.mMessage.GetText1();
			this.txbLine2.Text = this.mMessage.GetText2();
			this.dudBeeps.SelectedItem = this.mMessage.GetBeeps();
		}

		private void InitMailMessage()
		{
			this.txtTo.Text = "";
			// Rebuilt from mEMailAdressen each time e-mail is chosen, joined as "a@x; b@y; ".
			foreach (string current in this.mMessage.mEMailAdressen)
			{
				TextBox toBox = this.txtTo;
				toBox.Text = toBox.Text + current + "; ";
			}
			// Drops the trailing "; ": "a@x; b@y; " becomes "a@x; b@y". With no addresses the box
			// stays empty.
			if (this.txtTo.Text.Length > 2)
			{
				this.txtTo.Text = this.txtTo.Text.Substring(0, this.txtTo.Text.Length - 2);
			}
			this.txbSubject.Text = this.mMessage.GetText1();
			this.txbMailBody.Text = this.mMessage.GetText2();
		}

		private void domainUpDown1_SelectedItemChanged(object sender, EventArgs e)
		{
			// The null check skips the case with no item selected; the cast works because
			// InitMessage fills the list with ints.
			if (this.dudBeeps.SelectedItem != null)
			{
				this.mMessage.SetBeeps((int)this.dudBeeps.SelectedItem);
			}
		}

		private void rdbMessage_CheckedChanged(object sender, EventArgs e)
		{
			if (this.rdbMessage.Checked)
			{
				this.pnlMailProperties.Visible = false;
				this.PnlMessageProperties.Visible = true;
				this.mMessage.mMessageType = 0;
			}
		}

		private void rdbEmail_CheckedChanged(object sender, EventArgs e)
		{
			if (this.rdbEmail.Checked)
			{
				// This only warns: the type still switches to e-mail when no SMTP server is set.
				if (DoipTableManager.Instance.DoipTable.glbVar.mSMTPServer.Equals(""))
				{
					TTMessageBox.Show(this.Rsm.GetString("MailSettingNeeded"));
				}
				this.InitMailMessage();
				this.pnlMailProperties.Visible = true;
				this.PnlMessageProperties.Visible = false;
				this.mMessage.mMessageType = 2;
				return;
			}
			// Runs when e-mail becomes unchecked: the beep count resets to 0 and the display panel
			// is refilled, since it is not filled when the form opens in e-mail mode.
			this.mMessage.SetBeeps(0);
			this.InitMessage();
		}

		private void rdbAlarm_CheckedChanged(object sender, EventArgs e)
		{
			if (this.rdbAlarm.Checked)
			{
				this.pnlMailProperties.Visible = false;
				this.PnlMessageProperties.Visible = true;
				this.mMessage.mMessageType = 1;
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// E-mail needs valid addresses, and the other types need at least one checked target.
			if (this.rdbEmail.Checked)
			{
				if (!EmailHelper.CheckEmailAddresses(this.txtTo.Text, false))
				{
					TTMessageBox.Show(this.Rsm.GetString("msbText7"));
					return;
				}
			}
			else if (this.clbInterfaces.CheckedItems.Count <= 0)
			{
				TTMessageBox.Show(this.Rsm.GetString("msbText6"));
				return;
			}
			this.FrmList.FrmMain.SetSaved(false);
			// Moving focus fires Leave on the name and beep boxes, so their values reach mMessage
			// before it is stored.
			this.btnOk.Focus();
			if (this.rdbEmail.Checked)
			{
				// The stored addresses are replaced, not merged with the typed ones.
				this.mMessage.mEMailAdressen.Clear();
				// "a; b" gives "a" and "b" after trimming.
				string[] array = this.txtTo.Text.Split(new char[]
				{
					';'
				});
				for (int i = 0; i < array.Length; i++)
				{
					this.mMessage.mEMailAdressen.Add(array[i].Trim());
				}
				// Subject and body go into the same text slots as the display lines and are
				// written only here.
				this.mMessage.SetText1(this.txbSubject.Text.Trim());
				this.mMessage.SetText2(this.txbMailBody.Text.Trim());
			}
			else
			{
				// Every listed target is stored, unchecked ones too, each with its visibility
				// flag.
				this.mMessage.mInterfaces.Clear();
				for (int j = 0; j < this.clbInterfaces.Items.Count; j++)
				{
					// Index is the table key given to the item when InitMessage built it.
					int index = ((CmbObject)this.clbInterfaces.Items[j]).Index;
					this.mMessage.mInterfaces.Add(index, new LcdInfo(index, this.clbInterfaces.GetItemChecked(j)));
				}
			}
			// A new message is added under the allocated key; an existing one replaces the stored
			// entry, so the clone becomes the stored object.
			if (this.mNew)
			{
				DoipTableManager.Instance.DoipTable.messages.Add(this.mKey, this.mMessage);
			}
			else
			{
				DoipTableManager.Instance.DoipTable.messages[this.mKey] = this.mMessage;
			}
			// The key is passed to FillDataGrid only for a new message.
			if (this.mNew)
			{
				this.FrmList.FillDataGrid(this.mKey);
			}
			else
			{
				this.FrmList.FillDataGrid();
			}
			base.Close();
			base.Dispose();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Nothing has been written to the table, so closing discards the working copy.
			base.Close();
			base.Dispose();
		}

		private void txbLine1_TextChanged(object sender, EventArgs e)
		{
			// An empty char array makes TrimEnd strip trailing white space.
			this.mMessage.SetText1(this.txbLine1.Text.TrimEnd(new char[0]));
		}

		private void txbLine2_TextChanged(object sender, EventArgs e)
		{
			this.mMessage.SetText2(this.txbLine2.Text.TrimEnd(new char[0]));
		}

		private void txbName_TextChanged(object sender, EventArgs e)
		{
			// Wired to Leave; an empty name reverts to the previous one.
			if (!this.txbName.Text.Equals(""))
			{
				this.mMessage.Name = this.txbName.Text;
				return;
			}
			this.txbName.Text = this.mMessage.Name;
		}

		private void cmbInterfaces_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void dudBeeps_Leave(object sender, EventArgs e)
		{
			// Index -1 means the typed text is not in the list. Text that does not parse, or a
			// value above 255, is ignored, and the box then shows the stored count again.
			if (this.dudBeeps.SelectedIndex == -1)
			{
				try
				{
					int num = int.Parse(this.dudBeeps.Text);
					if (num <= 255)
					{
						this.mMessage.SetBeeps(num);
					}
				}
				catch (Exception)
				{
				}
				this.dudBeeps.SelectedItem = this.mMessage.GetBeeps();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(FormMessage));
			this.grbName = new System.Windows.Forms.GroupBox();
			this.txbName = new System.Windows.Forms.TextBox();
			this.grbMessageType = new System.Windows.Forms.GroupBox();
			this.rdbEmail = new System.Windows.Forms.RadioButton();
			this.rdbMessage = new System.Windows.Forms.RadioButton();
			this.rdbAlarm = new System.Windows.Forms.RadioButton();
			this.dudBeeps = new System.Windows.Forms.DomainUpDown();
			this.lblBeeps = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.txbLine2 = new System.Windows.Forms.TextBox();
			this.txbLine1 = new System.Windows.Forms.TextBox();
			this.lblLine2 = new System.Windows.Forms.Label();
			this.lblLine1 = new System.Windows.Forms.Label();
			this.clbInterfaces = new System.Windows.Forms.CheckedListBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grbMessageProperties = new System.Windows.Forms.GroupBox();
			this.grbEmail = new System.Windows.Forms.GroupBox();
			this.txbMailBody = new System.Windows.Forms.TextBox();
			this.txbSubject = new System.Windows.Forms.TextBox();
			this.lblSubject = new System.Windows.Forms.Label();
			this.txtTo = new System.Windows.Forms.TextBox();
			this.lblTo = new System.Windows.Forms.Label();
			this.ttpTo = new System.Windows.Forms.ToolTip(this.components);
			this.pnlTop = new System.Windows.Forms.Panel();
			this.PnlMessageProperties = new System.Windows.Forms.Panel();
			this.pnlMailProperties = new System.Windows.Forms.Panel();
			this.grbName.SuspendLayout();
			this.grbMessageType.SuspendLayout();
			this.panel1.SuspendLayout();
			this.grbMessageProperties.SuspendLayout();
			this.grbEmail.SuspendLayout();
			this.pnlTop.SuspendLayout();
			this.PnlMessageProperties.SuspendLayout();
			this.pnlMailProperties.SuspendLayout();
			base.SuspendLayout();
			this.grbName.Controls.Add(this.txbName);
			componentResourceManager.ApplyResources(this.grbName, "grbName");
			this.grbName.Name = "grbName";
			this.grbName.TabStop = false;
			componentResourceManager.ApplyResources(this.txbName, "txbName");
			this.txbName.Name = "txbName";
			this.txbName.Leave += new System.EventHandler(this.txbName_TextChanged);
			this.grbMessageType.Controls.Add(this.rdbEmail);
			this.grbMessageType.Controls.Add(this.rdbMessage);
			this.grbMessageType.Controls.Add(this.rdbAlarm);
			componentResourceManager.ApplyResources(this.grbMessageType, "grbMessageType");
			this.grbMessageType.Name = "grbMessageType";
			this.grbMessageType.TabStop = false;
			componentResourceManager.ApplyResources(this.rdbEmail, "rdbEmail");
			this.rdbEmail.Name = "rdbEmail";
			this.rdbEmail.CheckedChanged += new System.EventHandler(this.rdbEmail_CheckedChanged);
			componentResourceManager.ApplyResources(this.rdbMessage, "rdbMessage");
			this.rdbMessage.Name = "rdbMessage";
			this.rdbMessage.CheckedChanged += new System.EventHandler(this.rdbMessage_CheckedChanged);
			componentResourceManager.ApplyResources(this.rdbAlarm, "rdbAlarm");
			this.rdbAlarm.Name = "rdbAlarm";
			this.rdbAlarm.CheckedChanged += new System.EventHandler(this.rdbAlarm_CheckedChanged);
			componentResourceManager.ApplyResources(this.dudBeeps, "dudBeeps");
			this.dudBeeps.Name = "dudBeeps";
			this.dudBeeps.SelectedItemChanged += new System.EventHandler(this.domainUpDown1_SelectedItemChanged);
			this.dudBeeps.Leave += new System.EventHandler(this.dudBeeps_Leave);
			componentResourceManager.ApplyResources(this.lblBeeps, "lblBeeps");
			this.lblBeeps.Name = "lblBeeps";
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.txbLine2);
			this.panel1.Controls.Add(this.txbLine1);
			this.panel1.Controls.Add(this.lblLine2);
			this.panel1.Controls.Add(this.lblLine1);
			componentResourceManager.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			componentResourceManager.ApplyResources(this.txbLine2, "txbLine2");
			this.txbLine2.Name = "txbLine2";
			this.txbLine2.TextChanged += new System.EventHandler(this.txbLine2_TextChanged);
			componentResourceManager.ApplyResources(this.txbLine1, "txbLine1");
			this.txbLine1.Name = "txbLine1";
			this.txbLine1.TextChanged += new System.EventHandler(this.txbLine1_TextChanged);
			componentResourceManager.ApplyResources(this.lblLine2, "lblLine2");
			this.lblLine2.Name = "lblLine2";
			componentResourceManager.ApplyResources(this.lblLine1, "lblLine1");
			this.lblLine1.Name = "lblLine1";
			this.clbInterfaces.CheckOnClick = true;
			this.clbInterfaces.FormattingEnabled = true;
			componentResourceManager.ApplyResources(this.clbInterfaces, "clbInterfaces");
			this.clbInterfaces.Name = "clbInterfaces";
			componentResourceManager.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.Name = "btnOk";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			componentResourceManager.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			componentResourceManager.ApplyResources(this.grbMessageProperties, "grbMessageProperties");
			this.grbMessageProperties.Controls.Add(this.clbInterfaces);
			this.grbMessageProperties.Controls.Add(this.panel1);
			this.grbMessageProperties.Controls.Add(this.lblBeeps);
			this.grbMessageProperties.Controls.Add(this.dudBeeps);
			this.grbMessageProperties.Name = "grbMessageProperties";
			this.grbMessageProperties.TabStop = false;
			this.grbEmail.Controls.Add(this.txbMailBody);
			this.grbEmail.Controls.Add(this.txbSubject);
			this.grbEmail.Controls.Add(this.lblSubject);
			this.grbEmail.Controls.Add(this.txtTo);
			this.grbEmail.Controls.Add(this.lblTo);
			componentResourceManager.ApplyResources(this.grbEmail, "grbEmail");
			this.grbEmail.Name = "grbEmail";
			this.grbEmail.TabStop = false;
			componentResourceManager.ApplyResources(this.txbMailBody, "txbMailBody");
			this.txbMailBody.Name = "txbMailBody";
			componentResourceManager.ApplyResources(this.txbSubject, "txbSubject");
			this.txbSubject.Name = "txbSubject";
			componentResourceManager.ApplyResources(this.lblSubject, "lblSubject");
			this.lblSubject.Name = "lblSubject";
			componentResourceManager.ApplyResources(this.txtTo, "txtTo");
			this.txtTo.Name = "txtTo";
			componentResourceManager.ApplyResources(this.lblTo, "lblTo");
			this.lblTo.Name = "lblTo";
			this.pnlTop.Controls.Add(this.grbName);
			this.pnlTop.Controls.Add(this.btnOk);
			this.pnlTop.Controls.Add(this.grbMessageType);
			this.pnlTop.Controls.Add(this.btnCancel);
			componentResourceManager.ApplyResources(this.pnlTop, "pnlTop");
			this.pnlTop.MinimumSize = new System.Drawing.Size(424, 160);
			this.pnlTop.Name = "pnlTop";
			componentResourceManager.ApplyResources(this.PnlMessageProperties, "PnlMessageProperties");
			this.PnlMessageProperties.Controls.Add(this.grbMessageProperties);
			this.PnlMessageProperties.MinimumSize = new System.Drawing.Size(424, 312);
			this.PnlMessageProperties.Name = "PnlMessageProperties";
			componentResourceManager.ApplyResources(this.pnlMailProperties, "pnlMailProperties");
			this.pnlMailProperties.Controls.Add(this.grbEmail);
			this.pnlMailProperties.MinimumSize = new System.Drawing.Size(424, 135);
			this.pnlMailProperties.Name = "pnlMailProperties";
			this.AcceptButton = this.btnOk;
			componentResourceManager.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			base.Controls.Add(this.PnlMessageProperties);
			base.Controls.Add(this.pnlMailProperties);
			base.Controls.Add(this.pnlTop);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			base.Name = "FormMessage";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.grbName.ResumeLayout(false);
			this.grbName.PerformLayout();
			this.grbMessageType.ResumeLayout(false);
			this.grbMessageType.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.grbMessageProperties.ResumeLayout(false);
			this.grbMessageProperties.PerformLayout();
			this.grbEmail.ResumeLayout(false);
			this.grbEmail.PerformLayout();
			this.pnlTop.ResumeLayout(false);
			this.PnlMessageProperties.ResumeLayout(false);
			this.pnlMailProperties.ResumeLayout(false);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
