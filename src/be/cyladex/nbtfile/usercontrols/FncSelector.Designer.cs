using System.Windows.Forms;

namespace be.cyladex.nbtfile.usercontrols
{
    public partial class FncSelector
    {
        private void InitializeComponent()
        {
            this.cmbFunction = new ComboBox();
            this.cmbLoad = new ComboBox();
            this.nudAction = new NumericUpDown();
            this.nudLevel = new NumericUpDown();
            this.btnCondition = new Button();
            this.btnNew = new Button();
            this.btnEdit = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudAction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLevel)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbFunction
            // 
            this.cmbFunction.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbFunction.Name = "cmbFunction";
            this.cmbFunction.SelectedIndexChanged += new System.EventHandler(this.cmbFunction_SelectedIndexChanged);
            // 
            // cmbLoad
            // 
            this.cmbLoad.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbLoad.Name = "cmbLoad";
            this.cmbLoad.SelectedIndexChanged += new System.EventHandler(this.cmbLoad_SelectedIndexChanged);
            // 
            // nudAction
            // 
            this.nudAction.Maximum = 255;
            this.nudAction.Name = "nudAction";
            this.nudAction.ValueChanged += new System.EventHandler(this.nudAction_ValueChanged);
            this.nudAction.Leave += new System.EventHandler(this.nud_Leave);
            // 
            // nudLevel
            // 
            this.nudLevel.Maximum = 255;
            this.nudLevel.Name = "nudLevel";
            this.nudLevel.ValueChanged += new System.EventHandler(this.nudLevel_ValueChanged);
            this.nudLevel.Leave += new System.EventHandler(this.nud_Leave);
            // 
            // btnCondition
            // 
            this.btnCondition.Name = "btnCondition";
            this.btnCondition.Click += new System.EventHandler(this.btnCondition_Click);
            // 
            // btnNew
            // 
            this.btnNew.Name = "btnNew";
            this.btnNew.Text = "+";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Text = "...";
            this.btnEdit.Enabled = false;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // FncSelector
            // 
            this.Controls.Add(this.cmbFunction);
            this.Controls.Add(this.cmbLoad);
            this.Controls.Add(this.nudAction);
            this.Controls.Add(this.nudLevel);
            this.Controls.Add(this.btnCondition);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.btnEdit);
            this.Name = "FncSelector";
            this.Size = new System.Drawing.Size(450, 52);
            ((System.ComponentModel.ISupportInitialize)(this.nudAction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLevel)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
