/*
 * Edits the name of one TTDevice through a single InfoTextBox: Init copies the device's name into
 * the box, and leaving the box writes it back.
 */
using be.cyladex.nbtfile.doip;
using be.cyladex.belvevik.forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace be.cyladex.belvevik.usercontrols
{
    public class NameOnlyFunctionDefinition : UserControl
    {
        private FormList mParent;

        private TTDevice mFunction;

        private IContainer components;

        private be.cyladex.nbtfile.usercontrols.InfoTextBox infoTextBox1;

        private Label lblName;

        private TableLayoutPanel tableLayoutPanel1;

        private Panel panel1;

        private Panel panel2;

        /// <summary>
        /// Reads and writes the text box's width directly.
        /// </summary>
        public int NameWidth
        {
            get
            {
                return this.infoTextBox1.Width;
            }
            set
            {
                this.infoTextBox1.Width = value;
            }
        }
        public NameOnlyFunctionDefinition()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Must run before the box can lose focus, since the Leave handler reads mFunction.
        /// </summary>
        public void Init(FormList parent, TTDevice function)
        {
            this.mParent = parent;
            this.mFunction = function;
            this.infoTextBox1.Text = this.mFunction.Name;
        }
        private void infoTextBox1_Leave(object sender, EventArgs e)
        {
            // Blank or whitespace-only input is rejected by restoring the stored name. Anything
            // else is stored exactly as typed, untrimmed, so " Hall " keeps its spaces.
            if (this.infoTextBox1.Text.Trim().Equals(""))
            {
                this.infoTextBox1.Text = this.mFunction.Name;
                return;
            }
            this.mFunction.Name = this.infoTextBox1.Text;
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
            global::System.ComponentModel.ComponentResourceManager componentResourceManager = new global::System.ComponentModel.ComponentResourceManager(typeof(global::be.cyladex.belvevik.usercontrols.NameOnlyFunctionDefinition));
            this.lblName = new global::System.Windows.Forms.Label();
            this.infoTextBox1 = new global::be.cyladex.nbtfile.usercontrols.InfoTextBox();
            this.tableLayoutPanel1 = new global::System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new global::System.Windows.Forms.Panel();
            this.panel2 = new global::System.Windows.Forms.Panel();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            base.SuspendLayout();
            componentResourceManager.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            componentResourceManager.ApplyResources(this.infoTextBox1, "infoTextBox1");
            this.infoTextBox1.BackColor = global::System.Drawing.SystemColors.Control;
            this.infoTextBox1.InfoText = "Enter name here";
            this.infoTextBox1.Name = "infoTextBox1";
            this.infoTextBox1.UsePasswordChar = false;
            this.infoTextBox1.Leave += new global::System.EventHandler(this.infoTextBox1_Leave);
            componentResourceManager.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            componentResourceManager.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.lblName);
            this.panel1.Name = "panel1";
            componentResourceManager.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.infoTextBox1);
            this.panel2.Name = "panel2";
            componentResourceManager.ApplyResources(this, "$this");
            base.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            base.Controls.Add(this.tableLayoutPanel1);
            base.Name = "NameOnlyFunctionDefinition";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
