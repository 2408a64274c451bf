/*
 * Test panel built on an IrCommunicator: it lists each address reported by the communicator's
 * status events in a drop-down list. The first address reported is selected automatically, unlocks
 * the selector panels and allows the record and test buttons to be enabled. Picking an address
 * sets it as the communicator's CurrentAddress. The four buttons forward to the base click events.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using be.cyladex.belvevik.albenor.albenor.communication;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.classes;
using be.cyladex.communication.socket;

namespace be.cyladex.belvevik.albenor.albenor.userControls
{
	public class ucTestIR : ucTest
	{
		/// <summary>
		/// Becomes true once an address is listed. Until then, record and test stay disabled
		/// whatever the caller requests.
		/// </summary>
		private bool interfaceAvailable;
		private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Button button3;
        private Button button1;
        private Panel panel2;
        private Button button4;
        private Panel panel5;
        private Panel panel1;
        private ComboBox comboBoxSelectedInterface;
        private Panel panel9;
        private Label label1;
        private TableLayoutPanel tableLayoutPanel2;
        private Panel panel8;
        private Panel panel7;
        private Button button2;
        private Panel panel4;
        private Panel panel3;
        private TableLayoutPanel tableLayoutPanel3;
        private Panel panel6;
        private Panel panel10;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ucTestIR()
		{
			InitializeComponent();
			// The selector panels start disabled and wait for the first status report. Later casts
			// to IrCommunicator require that Communicator keeps this type.
			SetInterfaceAvailable(false);
			Communicator = new IrCommunicator();
			((IrCommunicator)Communicator).IrCookieStatusReceived += new IrCookieInterfaceStatusReceivedEventHandler(OnIrCookieStatusReceived);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnIrCookieStatusReceived(IrCommunicator communicator, InterfaceStatus status)
		{
			// Status events may arrive off the UI thread. BeginInvoke queues this same handler on
			// the UI thread without blocking the sender, and there it can safely touch the combo
			// box.
			if (InvokeRequired)
			{
				IrCookieInterfaceStatusReceivedEventHandler irCookieInterfaceStatusReceivedEventHandler = OnIrCookieStatusReceived;
				BeginInvoke(irCookieInterfaceStatusReceivedEventHandler, communicator, status);
			}
			else
			{
				AddInterface(status);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetConnectionsInfo(SortedList<int, TdsPortWrapper> connections)
		{
			// After clearing, the list refills only as new status events reach AddInterface.
			comboBoxSelectedInterface.Items.Clear();
            ((IrCommunicator)Communicator).SetConnectionsInfo(connections);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddInterface(InterfaceStatus interfaceStatus)
		{
			// A repeated report from the same address is skipped, so each address appears only
			// once.
			if (!comboBoxSelectedInterface.Items.Contains(interfaceStatus.mAdres))
			{
                comboBoxSelectedInterface.Items.Add(interfaceStatus.mAdres);
                // Setting index 0 fires SelectedIndexChanged, which pushes the first address to
                // the communicator.
                if (comboBoxSelectedInterface.SelectedItem == null)
                {
                    comboBoxSelectedInterface.SelectedIndex = 0;
                }

                SetInterfaceAvailable(true);
            }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void button4_Click(object sender, EventArgs e)
		{
			RaiseButtonRecord_ClickedEvent(sender, e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void button1_Click(object sender, EventArgs e)
		{
			RaiseButtonTest_ClickedEvent(sender, e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void button3_Click(object sender, EventArgs e)
		{
			RaiseButtonDelete_ClickedEvent(sender, e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void button2_Click(object sender, EventArgs e)
		{
			RaiseButtonBatchRecord_ClickedEvent(sender, e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private BusAdres GetSelectedAddress()
		{
			// Returns null when nothing is selected or when the selected item is not a BusAdres.
			try
			{
                if (comboBoxSelectedInterface.SelectedItem == null)
                {
                    return null;
                }

                return (BusAdres)comboBoxSelectedInterface.SelectedItem;
			}
			catch (Exception)
			{
				return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void SetButtonsEnabled(bool record, bool test, bool delete)
		{
			// For example, calling (true, true, true) before any address is listed enables only
			// button3.
			button4.Enabled = (record && interfaceAvailable);
			button2.Enabled = (record && interfaceAvailable);
			button1.Enabled = (test && interfaceAvailable);
			button3.Enabled = delete;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetInterfaceAvailable(bool available)
		{
			interfaceAvailable = available;
            panel9.Enabled = available;
            panel1.Enabled = available;
		}

		/// <summary>
		/// A null selection clears CurrentAddress.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void comboBoxSelectedInterface_SelectedIndexChanged(object sender, EventArgs e)
		{
			((IrCommunicator)Communicator).CurrentAddress = GetSelectedAddress();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Places the label and address list in row 0 beside record (button4) and test (button1),
		/// with batch record (button2) and delete (button3) below. With FixedSize, a control added
		/// past the grid's cells throws instead of extending the grid.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ucTestIR));
            tableLayoutPanel1 = new TableLayoutPanel();
            tableLayoutPanel2 = new TableLayoutPanel();
            panel8 = new Panel();
            button3 = new Button();
            panel7 = new Panel();
            button2 = new Button();
            panel4 = new Panel();
            panel3 = new Panel();
            panel2 = new Panel();
            panel5 = new Panel();
            panel1 = new Panel();
            comboBoxSelectedInterface = new ComboBox();
            panel9 = new Panel();
            label1 = new Label();
            tableLayoutPanel3 = new TableLayoutPanel();
            panel6 = new Panel();
            button1 = new Button();
            panel10 = new Panel();
            button4 = new Button();
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            panel8.SuspendLayout();
            panel7.SuspendLayout();
            panel1.SuspendLayout();
            panel9.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            panel6.SuspendLayout();
            panel10.SuspendLayout();
            SuspendLayout();
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 3, 1);
            tableLayoutPanel1.Controls.Add(panel4, 2, 1);
            tableLayoutPanel1.Controls.Add(panel3, 1, 1);
            tableLayoutPanel1.Controls.Add(panel2, 0, 1);
            tableLayoutPanel1.Controls.Add(panel5, 2, 0);
            tableLayoutPanel1.Controls.Add(panel1, 1, 0);
            tableLayoutPanel1.Controls.Add(panel9, 0, 0);
            tableLayoutPanel1.Controls.Add(tableLayoutPanel3, 3, 0);
            tableLayoutPanel1.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            resources.ApplyResources(tableLayoutPanel2, "tableLayoutPanel2");
            tableLayoutPanel2.Controls.Add(panel8, 1, 0);
            tableLayoutPanel2.Controls.Add(panel7, 0, 0);
            tableLayoutPanel2.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            resources.ApplyResources(panel8, "panel8");
            panel8.Controls.Add(button3);
            panel8.Name = "panel8";
            resources.ApplyResources(button3, "button3");
            button3.Name = "button3";
            button3.UseVisualStyleBackColor = true;
            button3.Click += new EventHandler(button3_Click);
            resources.ApplyResources(panel7, "panel7");
            panel7.Controls.Add(button2);
            panel7.Name = "panel7";
            resources.ApplyResources(button2, "button2");
            button2.Name = "button2";
            button2.UseVisualStyleBackColor = true;
            button2.Click += new EventHandler(button2_Click);
            resources.ApplyResources(panel4, "panel4");
            panel4.Name = "panel4";
            resources.ApplyResources(panel3, "panel3");
            panel3.Name = "panel3";
            resources.ApplyResources(panel2, "panel2");
            panel2.Name = "panel2";
            resources.ApplyResources(panel5, "panel5");
            panel5.Name = "panel5";
            resources.ApplyResources(panel1, "panel1");
            panel1.Controls.Add(comboBoxSelectedInterface);
            panel1.Name = "panel1";
            comboBoxSelectedInterface.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxSelectedInterface.FormattingEnabled = true;
            resources.ApplyResources(comboBoxSelectedInterface, "comboBoxSelectedInterface");
            comboBoxSelectedInterface.Name = "comboBoxSelectedInterface";
            comboBoxSelectedInterface.SelectedIndexChanged += new EventHandler(comboBoxSelectedInterface_SelectedIndexChanged);
            resources.ApplyResources(panel9, "panel9");
            panel9.Controls.Add(label1);
            panel9.Name = "panel9";
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            resources.ApplyResources(tableLayoutPanel3, "tableLayoutPanel3");
            tableLayoutPanel3.Controls.Add(panel6, 1, 0);
            tableLayoutPanel3.Controls.Add(panel10, 0, 0);
            tableLayoutPanel3.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            resources.ApplyResources(panel6, "panel6");
            panel6.Controls.Add(button1);
            panel6.Name = "panel6";
            resources.ApplyResources(button1, "button1");
            button1.Name = "button1";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(button1_Click);
            resources.ApplyResources(panel10, "panel10");
            panel10.Controls.Add(button4);
            panel10.Name = "panel10";
            resources.ApplyResources(button4, "button4");
            button4.Name = "button4";
            button4.UseVisualStyleBackColor = true;
            button4.Click += new EventHandler(button4_Click);
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel1);
            Name = "ucTestIR";
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            panel8.ResumeLayout(false);
            panel8.PerformLayout();
            panel7.ResumeLayout(false);
            panel7.PerformLayout();
            panel1.ResumeLayout(false);
            panel9.ResumeLayout(false);
            panel9.PerformLayout();
            tableLayoutPanel3.ResumeLayout(false);
            tableLayoutPanel3.PerformLayout();
            panel6.ResumeLayout(false);
            panel6.PerformLayout();
            panel10.ResumeLayout(false);
            panel10.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
		}
	}
}
