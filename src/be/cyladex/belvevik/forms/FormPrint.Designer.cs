namespace be.cyladex.belvevik.forms
{
    partial class FormPrint
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPrint));
            this.grbPrinter = new System.Windows.Forms.GroupBox();
            this.rdbPrintIInterface = new System.Windows.Forms.RadioButton();
            this.rdbPrintInterfaces = new System.Windows.Forms.RadioButton();
            this.rdbPrintFunctions = new System.Windows.Forms.RadioButton();
            this.clbLists = new System.Windows.Forms.CheckedListBox();
            this.rdbPrintCustom = new System.Windows.Forms.RadioButton();
            this.rdbPrintBasic = new System.Windows.Forms.RadioButton();
            this.rdbPrintAll = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tipPrintAll = new System.Windows.Forms.ToolTip(this.components);
            this.tipBasic = new System.Windows.Forms.ToolTip(this.components);
            this.tipCustom = new System.Windows.Forms.ToolTip(this.components);
            this.btnPreview = new System.Windows.Forms.Button();
            this.grbPrinter.SuspendLayout();
            this.SuspendLayout();
            // 
            // grbPrinter
            // 
            this.grbPrinter.Controls.Add(this.rdbPrintIInterface);
            this.grbPrinter.Controls.Add(this.rdbPrintInterfaces);
            this.grbPrinter.Controls.Add(this.rdbPrintFunctions);
            this.grbPrinter.Controls.Add(this.clbLists);
            this.grbPrinter.Controls.Add(this.rdbPrintCustom);
            this.grbPrinter.Controls.Add(this.rdbPrintBasic);
            this.grbPrinter.Controls.Add(this.rdbPrintAll);
            resources.ApplyResources(this.grbPrinter, "grbPrinter");
            this.grbPrinter.Name = "grbPrinter";
            this.grbPrinter.TabStop = false;
            // 
            // rdbPrintIInterface
            // 
            resources.ApplyResources(this.rdbPrintIInterface, "rdbPrintIInterface");
            this.rdbPrintIInterface.Name = "rdbPrintIInterface";
            this.rdbPrintIInterface.TabStop = true;
            this.rdbPrintIInterface.UseVisualStyleBackColor = true;
            this.rdbPrintIInterface.CheckedChanged += new System.EventHandler(this.rdbPrintIInterface_CheckedChanged);
            // 
            // rdbPrintInterfaces
            // 
            resources.ApplyResources(this.rdbPrintInterfaces, "rdbPrintInterfaces");
            this.rdbPrintInterfaces.Name = "rdbPrintInterfaces";
            this.rdbPrintInterfaces.TabStop = true;
            this.rdbPrintInterfaces.UseVisualStyleBackColor = true;
            this.rdbPrintInterfaces.CheckedChanged += new System.EventHandler(this.rdbPrintInterfaces_CheckedChanged);
            // 
            // rdbPrintFunctions
            // 
            resources.ApplyResources(this.rdbPrintFunctions, "rdbPrintFunctions");
            this.rdbPrintFunctions.Name = "rdbPrintFunctions";
            this.rdbPrintFunctions.TabStop = true;
            this.rdbPrintFunctions.UseVisualStyleBackColor = true;
            this.rdbPrintFunctions.CheckedChanged += new System.EventHandler(this.rdbPrintFunctions_CheckedChanged);
            // 
            // clbLists
            // 
            this.clbLists.CheckOnClick = true;
            resources.ApplyResources(this.clbLists, "clbLists");
            this.clbLists.FormattingEnabled = true;
            this.clbLists.MultiColumn = true;
            this.clbLists.Name = "clbLists";
            this.clbLists.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbLists_ItemCheck);
            // 
            // rdbPrintCustom
            // 
            resources.ApplyResources(this.rdbPrintCustom, "rdbPrintCustom");
            this.rdbPrintCustom.Name = "rdbPrintCustom";
            this.rdbPrintCustom.TabStop = true;
            this.rdbPrintCustom.UseVisualStyleBackColor = true;
            this.rdbPrintCustom.CheckedChanged += new System.EventHandler(this.rdbPrintCustom_CheckedChanged);
            // 
            // rdbPrintBasic
            // 
            resources.ApplyResources(this.rdbPrintBasic, "rdbPrintBasic");
            this.rdbPrintBasic.Name = "rdbPrintBasic";
            this.rdbPrintBasic.TabStop = true;
            this.rdbPrintBasic.UseVisualStyleBackColor = true;
            this.rdbPrintBasic.CheckedChanged += new System.EventHandler(this.rdbPrintBasic_CheckedChanged);
            // 
            // rdbPrintAll
            // 
            resources.ApplyResources(this.rdbPrintAll, "rdbPrintAll");
            this.rdbPrintAll.Name = "rdbPrintAll";
            this.rdbPrintAll.TabStop = true;
            this.rdbPrintAll.UseVisualStyleBackColor = true;
            this.rdbPrintAll.CheckedChanged += new System.EventHandler(this.rdbPrintAll_CheckedChanged);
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
            // 
            // tipPrintAll
            // 
            this.tipPrintAll.ToolTipTitle = "Print all:";
            // 
            // tipBasic
            // 
            this.tipBasic.ToolTipTitle = "Print basic lists";
            // 
            // tipCustom
            // 
            this.tipCustom.ToolTipTitle = "Print custom information";
            // 
            // btnPreview
            // 
            resources.ApplyResources(this.btnPreview, "btnPreview");
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // FormPrint
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnPreview);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grbPrinter);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPrint";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.grbPrinter.ResumeLayout(false);
            this.grbPrinter.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grbPrinter;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.RadioButton rdbPrintCustom;
        private System.Windows.Forms.RadioButton rdbPrintBasic;
        private System.Windows.Forms.RadioButton rdbPrintAll;
        private System.Windows.Forms.ToolTip tipPrintAll;
        private System.Windows.Forms.ToolTip tipBasic;
        private System.Windows.Forms.ToolTip tipCustom;
        private System.Windows.Forms.CheckedListBox clbLists;
        private System.Windows.Forms.Button btnPreview;
        private System.Windows.Forms.RadioButton rdbPrintInterfaces;
        private System.Windows.Forms.RadioButton rdbPrintFunctions;
        private System.Windows.Forms.RadioButton rdbPrintIInterface;
    }
}
