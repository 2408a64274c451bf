namespace be.cyladex.belvevik.forms.gui.OutputOptions
{
    partial class DefaultRelayOptions
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox txbPower;
        private System.Windows.Forms.Label lblPower;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txbPower = new System.Windows.Forms.TextBox();
            this.lblPower = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txbPower
            // 
            this.txbPower.Location = new System.Drawing.Point(406, 36);
            this.txbPower.MaxLength = 5;
            this.txbPower.Name = "txbPower";
            this.txbPower.Size = new System.Drawing.Size(83, 20);
            this.txbPower.TabIndex = 70;
            this.txbPower.Leave += new System.EventHandler(this.txbPower_Leave);
            // 
            // lblPower
            // 
            this.lblPower.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPower.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPower.Location = new System.Drawing.Point(243, 35);
            this.lblPower.Name = "lblPower";
            this.lblPower.Size = new System.Drawing.Size(131, 20);
            this.lblPower.TabIndex = 69;
            this.lblPower.Text = "Power:";
            this.lblPower.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DefaultRelayOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txbPower);
            this.Controls.Add(this.lblPower);
            this.Name = "DefaultRelayOptions";
            this.Size = new System.Drawing.Size(496, 100);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
