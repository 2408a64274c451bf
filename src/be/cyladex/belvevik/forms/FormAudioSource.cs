/*
 * Shows the ten preset names of a TTAudioSource in text boxes and writes the edits back to it. The
 * constructor fills each box through SetupPreset. btnClose_Click later passes every box's text to
 * TrySetPresetName, using the box's Tag as the preset number, so each Tag must match the number
 * passed to SetupPreset. DataChanged tells the caller whether any name was accepted.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.belvevik.forms
{
	public class FormAudioSource : Form
	{
		private TTAudioSource mSource;

		private ResourceManager ResourceManager;

		private TextBox[] textBoxes;

		private bool mDataChanged;

		private IContainer components;

		private GroupBox groupBox1;

		private TextBox txtName12;

		private Label lblName12;

		private Label lblName02;

		private TextBox txtName10;

		private TextBox txtName09;

		private Label lblName09;

		private TextBox txtName08;

		private Label lblName08;

		private TextBox txtName07;

		private Label lblName07;

		private TextBox txtName05;

		private Label lblName05;

		private TextBox txtName04;

		private Label lblName04;

		private TextBox txtName03;

		private Label lblName03;

		private TextBox txtName02;

		private Label lblName10;

		private TextBox txtName01;

		private Label lblName01;

		private Button btnClose;

		public bool DataChanged
		{
			get
			{
				return mDataChanged;
			}
			private set
			{
				mDataChanged = value;
			}
		}

		public FormAudioSource(TTAudioSource s)
		{
			InitializeComponent();
			mSource = s;
			// Must be created before the SetupPreset calls, which read the notSet string from it
			// when a preset has no code.
			ResourceManager = new ResourceManager(typeof(be.cyladex.resources.Resources.BelvevikNames).FullName, typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
			SetupPreset(txtName01, 1);
			SetupPreset(txtName02, 2);
			SetupPreset(txtName03, 3);
			SetupPreset(txtName04, 4);
			SetupPreset(txtName05, 5);
			SetupPreset(txtName07, 6);
			SetupPreset(txtName08, 7);
			SetupPreset(txtName09, 8);
			SetupPreset(txtName12, 9);
			// Preset 0 goes to the last box, and that box's Tag in InitializeComponent is also 0.
			SetupPreset(txtName10, 0);
			textBoxes = new TextBox[10]
			{
				txtName01,
				txtName02,
				txtName03,
				txtName04,
				txtName05,
				txtName07,
				txtName08,
				txtName09,
				txtName12,
				txtName10
			};
			DataChanged = false;
		}

		private void SetupPreset(TextBox boxPreSetInput, int preset)
		{
			if (mSource.HasPresetCodeFor(preset))
			{
				boxPreSetInput.Text = mSource.GetPresetDisplayName(preset);
				return;
			}
			// A preset without a code shows the localized placeholder and is disabled so the user
			// cannot edit it.
			boxPreSetInput.Text = ResourceManager.GetString("notSet");
			boxPreSetInput.Enabled = false;
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			TextBox[] array = textBoxes;
			foreach (TextBox textBox in array)
			{
				// InitializeComponent sets a Tag on all ten boxes. For example, txtName12 has Tag
				// 9, so its text goes to preset 9.
				int preset = int.Parse(textBox.Tag.ToString());
				if (mSource.TrySetPresetName(preset, textBox.Text))
				{
					DataChanged = true;
				}
			}
			// Closing the window any other way skips this loop, so DataChanged stays false.
			// AcceptButton lets Enter run this handler too.
			Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FormAudioSource));
			groupBox1 = new System.Windows.Forms.GroupBox();
			txtName09 = new System.Windows.Forms.TextBox();
			lblName02 = new System.Windows.Forms.Label();
			lblName12 = new System.Windows.Forms.Label();
			lblName05 = new System.Windows.Forms.Label();
			txtName12 = new System.Windows.Forms.TextBox();
			txtName10 = new System.Windows.Forms.TextBox();
			txtName08 = new System.Windows.Forms.TextBox();
			lblName08 = new System.Windows.Forms.Label();
			txtName07 = new System.Windows.Forms.TextBox();
			lblName07 = new System.Windows.Forms.Label();
			txtName05 = new System.Windows.Forms.TextBox();
			lblName04 = new System.Windows.Forms.Label();
			txtName03 = new System.Windows.Forms.TextBox();
			lblName03 = new System.Windows.Forms.Label();
			txtName04 = new System.Windows.Forms.TextBox();
			lblName09 = new System.Windows.Forms.Label();
			txtName02 = new System.Windows.Forms.TextBox();
			lblName10 = new System.Windows.Forms.Label();
			txtName01 = new System.Windows.Forms.TextBox();
			lblName01 = new System.Windows.Forms.Label();
			btnClose = new System.Windows.Forms.Button();
			groupBox1.SuspendLayout();
			SuspendLayout();
			resources.ApplyResources(groupBox1, "groupBox1");
			groupBox1.Controls.Add(txtName09);
			groupBox1.Controls.Add(lblName02);
			groupBox1.Controls.Add(lblName12);
			groupBox1.Controls.Add(lblName05);
			groupBox1.Controls.Add(txtName12);
			groupBox1.Controls.Add(txtName10);
			groupBox1.Controls.Add(txtName08);
			groupBox1.Controls.Add(lblName08);
			groupBox1.Controls.Add(txtName07);
			groupBox1.Controls.Add(lblName07);
			groupBox1.Controls.Add(txtName05);
			groupBox1.Controls.Add(lblName04);
			groupBox1.Controls.Add(txtName03);
			groupBox1.Controls.Add(lblName03);
			groupBox1.Controls.Add(txtName04);
			groupBox1.Controls.Add(lblName09);
			groupBox1.Controls.Add(txtName02);
			groupBox1.Controls.Add(lblName10);
			groupBox1.Controls.Add(txtName01);
			groupBox1.Controls.Add(lblName01);
			groupBox1.Name = "groupBox1";
			groupBox1.TabStop = false;
			resources.ApplyResources(txtName09, "txtName09");
			txtName09.Name = "txtName09";
			txtName09.Tag = "8";
			resources.ApplyResources(lblName02, "lblName02");
			lblName02.Name = "lblName02";
			resources.ApplyResources(lblName12, "lblName12");
			lblName12.Name = "lblName12";
			resources.ApplyResources(lblName05, "lblName05");
			lblName05.Name = "lblName05";
			resources.ApplyResources(txtName12, "txtName12");
			txtName12.Name = "txtName12";
			txtName12.Tag = "9";
			resources.ApplyResources(txtName10, "txtName10");
			txtName10.Name = "txtName10";
			txtName10.Tag = "0";
			resources.ApplyResources(txtName08, "txtName08");
			txtName08.Name = "txtName08";
			txtName08.Tag = "7";
			resources.ApplyResources(lblName08, "lblName08");
			lblName08.Name = "lblName08";
			resources.ApplyResources(txtName07, "txtName07");
			txtName07.Name = "txtName07";
			txtName07.Tag = "6";
			resources.ApplyResources(lblName07, "lblName07");
			lblName07.Name = "lblName07";
			resources.ApplyResources(txtName05, "txtName05");
			txtName05.Name = "txtName05";
			txtName05.Tag = "5";
			resources.ApplyResources(lblName04, "lblName04");
			lblName04.Name = "lblName04";
			resources.ApplyResources(txtName03, "txtName03");
			txtName03.Name = "txtName03";
			txtName03.Tag = "3";
			resources.ApplyResources(lblName03, "lblName03");
			lblName03.Name = "lblName03";
			resources.ApplyResources(txtName04, "txtName04");
			txtName04.Name = "txtName04";
			txtName04.Tag = "4";
			resources.ApplyResources(lblName09, "lblName09");
			lblName09.Name = "lblName09";
			resources.ApplyResources(txtName02, "txtName02");
			txtName02.Name = "txtName02";
			txtName02.Tag = "2";
			resources.ApplyResources(lblName10, "lblName10");
			lblName10.Name = "lblName10";
			resources.ApplyResources(txtName01, "txtName01");
			txtName01.Name = "txtName01";
			txtName01.Tag = "1";
			resources.ApplyResources(lblName01, "lblName01");
			lblName01.Name = "lblName01";
			resources.ApplyResources(btnClose, "btnClose");
			btnClose.Name = "btnClose";
			btnClose.UseVisualStyleBackColor = true;
			btnClose.Click += new System.EventHandler(btnClose_Click);
			AcceptButton = btnClose;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(btnClose);
			base.Controls.Add(groupBox1);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			base.Name = "FormAudioSource";
			ShowIcon = false;
			ShowInTaskbar = false;
			SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			ResumeLayout(false);
		}
	}
}
