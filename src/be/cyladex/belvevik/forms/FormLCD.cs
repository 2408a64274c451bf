/*
 * Edits the top and bottom engraving texts of all buttons of one input interface in a grid, and
 * lists the names of its sensors. Each row carries its button key in Tag. OK looks each button up
 * again by that key and writes both texts back, while Cancel, the form's CancelButton, closes
 * without writing anything.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.belvevik.forms
{
    /// <summary>
    /// The texts a panel with a display shows beside its buttons, all buttons at once: per button
    /// the top and bottom text (the engravings the input form edits one button at a time), and the
    /// sensors of the panel. OK writes the texts to the buttons, Cancel leaves them.
    /// </summary>
    public class FormLCD : Form
    {
        private InputInterface mInterface;

        private Label lblSensors;
        private DataGridView dgvTexts;
        private DataGridViewTextBoxColumn colButton;
        private DataGridViewTextBoxColumn colTop;
        private DataGridViewTextBoxColumn colBottom;
        private Button btnOK;
        private Button btnCancel;

        public FormLCD(InputInterface inputInterface, TTDeviceList<int, TTSensor> sensors)
        {
            mInterface = inputInterface;
            InitializeComponent();
            Text = inputInterface.Name;

            SortedList<int, TTButton> buttons = inputInterface.GetButtons();
            foreach (KeyValuePair<int, TTButton> button in buttons)
            {
                // The Button column shows key + 1, so key 0 appears as 1; the real key goes in the
                // row Tag.
                int row = dgvTexts.Rows.Add((button.Key + 1).ToString(), button.Value.EngravingTop, button.Value.EngravingBottom);
                dgvTexts.Rows[row].Tag = button.Key;
            }

            List<string> names = new List<string>();
            foreach (int key in inputInterface.mSensors.Keys)
            {
                TTSensor sensor;
                // Sensor keys of the interface that are missing from the passed list are skipped;
                // with no names found, the label shows a dash.
                if (sensors.TryGetValue(key, out sensor))
                {
                    names.Add(sensor.Name);
                }
            }
            lblSensors.Text = "Sensors: " + (names.Count == 0 ? "-" : string.Join(", ", names.ToArray()));
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Commits a cell still in edit so its text is in the grid before the rows are read; an
            // empty cell becomes an empty string.
            dgvTexts.EndEdit();
            foreach (DataGridViewRow row in dgvTexts.Rows)
            {
                TTButton button = mInterface.GetButtonForKey((int)row.Tag);
                if (button != null)
                {
                    button.EngravingTop = (string)row.Cells[colTop.Index].Value ?? "";
                    button.EngravingBottom = (string)row.Cells[colBottom.Index].Value ?? "";
                }
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.lblSensors = new Label();
            this.dgvTexts = new DataGridView();
            this.colButton = new DataGridViewTextBoxColumn();
            this.colTop = new DataGridViewTextBoxColumn();
            this.colBottom = new DataGridViewTextBoxColumn();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTexts)).BeginInit();
            this.SuspendLayout();
            this.lblSensors.Dock = DockStyle.Top;
            this.lblSensors.Height = 28;
            this.lblSensors.Padding = new Padding(6, 0, 6, 0);
            this.lblSensors.TextAlign = ContentAlignment.MiddleLeft;
            this.colButton.HeaderText = "Button";
            this.colButton.ReadOnly = true;
            this.colButton.Width = 60;
            this.colTop.HeaderText = "Top text";
            this.colTop.Width = 170;
            this.colBottom.HeaderText = "Bottom text";
            this.colBottom.Width = 170;
            this.dgvTexts.AllowUserToAddRows = false;
            this.dgvTexts.AllowUserToDeleteRows = false;
            this.dgvTexts.Columns.AddRange(new DataGridViewColumn[] { this.colButton, this.colTop, this.colBottom });
            this.dgvTexts.Dock = DockStyle.Fill;
            this.dgvTexts.RowHeadersVisible = false;
            this.btnOK.Location = new Point(250, 10);
            this.btnOK.Size = new Size(75, 25);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(331, 10);
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Text = "Cancel";
            Panel pnlButtons = new Panel();
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Height = 45;
            pnlButtons.Controls.Add(this.btnOK);
            pnlButtons.Controls.Add(this.btnCancel);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(420, 320);
            this.Controls.Add(this.dgvTexts);
            this.Controls.Add(this.lblSensors);
            this.Controls.Add(pnlButtons);
            this.MinimizeBox = false;
            this.Name = "FormLCD";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.dgvTexts)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
