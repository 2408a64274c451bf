/*
 * Start window that offers to open a project or to create one for one of three controller types.
 * Each button hides the window, activates FrmMain, hands the work to FrmMain.OpenNBT or NewNBT,
 * and then closes this window.
 */
using be.cyladex.resources.Resources;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.belvevik.forms
{
	/// <summary>
	/// Start window without a control box, so the user must open a project or create one.
	/// </summary>
	public class FormOpen : Form
	{
		/// <summary>
		/// Main window that does the opening and creating; it is set after InitializeComponent and
		/// read by every button.
		/// </summary>
		private FormMain FrmMain;

		private IContainer components;

		private Button btnOpen;

		private Button btnNewMicros;

		private GroupBox groupBox1;

		private Button btnNewCompact;

		private Button btnNewPicos;

		public FormOpen(FormMain parent)
		{
			this.InitializeComponent();
			this.FrmMain = parent;
			// The title uses FrmMain's RsmPro, so FrmMain must be assigned first.
			this.Text = "CYLADEX " + this.FrmMain.RsmPro.GetString("Domotic_System");
		}

		private void btnOpen_Click(object sender, EventArgs e)
		{
			// Opening, as NewFile, hides this window and closes it after; neither disposes it while
			// its ShowDialog runs: Mono's modal loop then never ends.
			base.Visible = false;
			this.FrmMain.Activate();
			this.FrmMain.OpenNBT();
			base.Close();
		}

		private void btnNewMicros_Click(object sender, EventArgs e)
		{
			this.NewFile(3);
		}

		/// <summary>
		/// Wired to btnNewCompact in InitializeComponent.
		/// </summary>
		private void btnNewDOIP_Click(object sender, EventArgs e)
		{
			this.NewFile(5);
		}

		private void btnNewPicos_Click(object sender, EventArgs e)
		{
            this.NewFile(6);
		}

		/// <summary>
		/// system is the controller-type code passed to NewNBT: 3, 5 or 6 from the buttons.
		/// </summary>
		private void NewFile(int system)
		{
			base.Visible = false;
			this.FrmMain.Activate();
			this.FrmMain.NewNBT(system);
			base.Close();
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
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(FormOpen));
			this.btnOpen = new System.Windows.Forms.Button();
			this.btnNewMicros = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnNewPicos = new System.Windows.Forms.Button();
			this.btnNewCompact = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			base.SuspendLayout();
			componentResourceManager.ApplyResources(this.btnOpen, "btnOpen");
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
			componentResourceManager.ApplyResources(this.btnNewMicros, "btnNewMicros");
			this.btnNewMicros.Name = "btnNewMicros";
			this.btnNewMicros.Click += new System.EventHandler(this.btnNewMicros_Click);
			this.groupBox1.Controls.Add(this.btnNewPicos);
			this.groupBox1.Controls.Add(this.btnNewCompact);
			this.groupBox1.Controls.Add(this.btnNewMicros);
			this.groupBox1.Controls.Add(this.btnOpen);
			componentResourceManager.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			componentResourceManager.ApplyResources(this.btnNewPicos, "btnNewPicos");
			this.btnNewPicos.Name = "btnNewPicos";
			this.btnNewPicos.Click += new System.EventHandler(this.btnNewPicos_Click);
			componentResourceManager.ApplyResources(this.btnNewCompact, "btnNewCompact");
			this.btnNewCompact.Name = "btnNewCompact";
			this.btnNewCompact.Click += new System.EventHandler(this.btnNewDOIP_Click);
			this.AcceptButton = this.btnOpen;
			componentResourceManager.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ControlBox = false;
			base.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			base.Name = "FormOpen";
			base.ShowInTaskbar = false;
			this.groupBox1.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}
