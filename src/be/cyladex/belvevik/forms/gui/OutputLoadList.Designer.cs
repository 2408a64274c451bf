namespace be.cyladex.belvevik.forms.gui
{
    partial class OutputLoadList
    {
        private System.ComponentModel.IContainer components = null;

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
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblName = new System.Windows.Forms.Label();
            this.lblIcon = new System.Windows.Forms.Label();
            this.lblRoom = new System.Windows.Forms.Label();
            this.pnlLoad1 = new be.cyladex.belvevik.forms.gui.OutputLoadItem();
            this.pnlLoad2 = new be.cyladex.belvevik.forms.gui.OutputLoadItem();
            this.pnlLoad3 = new be.cyladex.belvevik.forms.gui.OutputLoadItem();
            this.pnlLoad4 = new be.cyladex.belvevik.forms.gui.OutputLoadItem();
            this.pnlLoad5 = new be.cyladex.belvevik.forms.gui.OutputLoadItem();
            this.pnlLoad6 = new be.cyladex.belvevik.forms.gui.OutputLoadItem();
            this.pnlLoad7 = new be.cyladex.belvevik.forms.gui.OutputLoadItem();
            this.pnlLoad8 = new be.cyladex.belvevik.forms.gui.OutputLoadItem();
            this.pnlLoad9 = new be.cyladex.belvevik.forms.gui.OutputLoadItem();
            this.pnlLoad10 = new be.cyladex.belvevik.forms.gui.OutputLoadItem();
            this.pnlLoad11 = new be.cyladex.belvevik.forms.gui.OutputLoadItem();
            this.pnlLoad12 = new be.cyladex.belvevik.forms.gui.OutputLoadItem();
            this.pnlLoad13 = new be.cyladex.belvevik.forms.gui.OutputLoadItem();
            this.pnlLoad14 = new be.cyladex.belvevik.forms.gui.OutputLoadItem();
            this.pnlLoad15 = new be.cyladex.belvevik.forms.gui.OutputLoadItem();
            this.pnlLoad16 = new be.cyladex.belvevik.forms.gui.OutputLoadItem();
            this.pnlHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.lblName);
            this.pnlHeader.Controls.Add(this.lblIcon);
            this.pnlHeader.Controls.Add(this.lblRoom);
            this.pnlHeader.Location = new System.Drawing.Point(0, -1);
            this.pnlHeader.Margin = new System.Windows.Forms.Padding(0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(473, 20);
            this.pnlHeader.TabIndex = 0;
            // 
            // lblName
            // 
            this.lblName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblName.Location = new System.Drawing.Point(389, 0);
            this.lblName.Margin = new System.Windows.Forms.Padding(0);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(81, 18);
            this.lblName.TabIndex = 42;
            this.lblName.Text = "Name";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblIcon
            // 
            this.lblIcon.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblIcon.Location = new System.Drawing.Point(244, 2);
            this.lblIcon.Margin = new System.Windows.Forms.Padding(0);
            this.lblIcon.Name = "lblIcon";
            this.lblIcon.Size = new System.Drawing.Size(99, 16);
            this.lblIcon.TabIndex = 41;
            this.lblIcon.Text = "Icon";
            this.lblIcon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblRoom
            // 
            this.lblRoom.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblRoom.Location = new System.Drawing.Point(42, 2);
            this.lblRoom.Margin = new System.Windows.Forms.Padding(0);
            this.lblRoom.Name = "lblRoom";
            this.lblRoom.Size = new System.Drawing.Size(99, 16);
            this.lblRoom.TabIndex = 40;
            this.lblRoom.Text = "Room";
            this.lblRoom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlLoad1
            // 
            this.pnlLoad1.LoadLabel = "0";
            this.pnlLoad1.LoadNumber = 0;
            this.pnlLoad1.Location = new System.Drawing.Point(0, 20);
            this.pnlLoad1.Margin = new System.Windows.Forms.Padding(0);
            this.pnlLoad1.Name = "pnlLoad1";
            this.pnlLoad1.Output = null;
            this.pnlLoad1.RmsNames = null;
            this.pnlLoad1.Size = new System.Drawing.Size(481, 26);
            this.pnlLoad1.TabIndex = 1;
            this.pnlLoad1.TTInterface = default(be.cyladex.nbtbase.constants.Interfaces);
            // 
            // pnlLoad2
            // 
            this.pnlLoad2.LoadLabel = "1";
            this.pnlLoad2.LoadNumber = 1;
            this.pnlLoad2.Location = new System.Drawing.Point(0, 45);
            this.pnlLoad2.Name = "pnlLoad2";
            this.pnlLoad2.Output = null;
            this.pnlLoad2.RmsNames = null;
            this.pnlLoad2.Size = new System.Drawing.Size(481, 25);
            this.pnlLoad2.TabIndex = 2;
            this.pnlLoad2.TTInterface = default(be.cyladex.nbtbase.constants.Interfaces);
            // 
            // pnlLoad3
            // 
            this.pnlLoad3.LoadLabel = "2";
            this.pnlLoad3.LoadNumber = 2;
            this.pnlLoad3.Location = new System.Drawing.Point(0, 70);
            this.pnlLoad3.Name = "pnlLoad3";
            this.pnlLoad3.Output = null;
            this.pnlLoad3.RmsNames = null;
            this.pnlLoad3.Size = new System.Drawing.Size(481, 25);
            this.pnlLoad3.TabIndex = 3;
            this.pnlLoad3.TTInterface = default(be.cyladex.nbtbase.constants.Interfaces);
            // 
            // pnlLoad4
            // 
            this.pnlLoad4.LoadLabel = "3";
            this.pnlLoad4.LoadNumber = 3;
            this.pnlLoad4.Location = new System.Drawing.Point(0, 95);
            this.pnlLoad4.Name = "pnlLoad4";
            this.pnlLoad4.Output = null;
            this.pnlLoad4.RmsNames = null;
            this.pnlLoad4.Size = new System.Drawing.Size(481, 25);
            this.pnlLoad4.TabIndex = 4;
            this.pnlLoad4.TTInterface = default(be.cyladex.nbtbase.constants.Interfaces);
            // 
            // pnlLoad5
            // 
            this.pnlLoad5.LoadLabel = "4";
            this.pnlLoad5.LoadNumber = 4;
            this.pnlLoad5.Location = new System.Drawing.Point(0, 120);
            this.pnlLoad5.Name = "pnlLoad5";
            this.pnlLoad5.Output = null;
            this.pnlLoad5.RmsNames = null;
            this.pnlLoad5.Size = new System.Drawing.Size(481, 25);
            this.pnlLoad5.TabIndex = 5;
            this.pnlLoad5.TTInterface = default(be.cyladex.nbtbase.constants.Interfaces);
            // 
            // pnlLoad6
            // 
            this.pnlLoad6.LoadLabel = "5";
            this.pnlLoad6.LoadNumber = 5;
            this.pnlLoad6.Location = new System.Drawing.Point(0, 145);
            this.pnlLoad6.Name = "pnlLoad6";
            this.pnlLoad6.Output = null;
            this.pnlLoad6.RmsNames = null;
            this.pnlLoad6.Size = new System.Drawing.Size(481, 25);
            this.pnlLoad6.TabIndex = 6;
            this.pnlLoad6.TTInterface = default(be.cyladex.nbtbase.constants.Interfaces);
            // 
            // pnlLoad7
            // 
            this.pnlLoad7.LoadLabel = "6";
            this.pnlLoad7.LoadNumber = 6;
            this.pnlLoad7.Location = new System.Drawing.Point(0, 170);
            this.pnlLoad7.Name = "pnlLoad7";
            this.pnlLoad7.Output = null;
            this.pnlLoad7.RmsNames = null;
            this.pnlLoad7.Size = new System.Drawing.Size(481, 25);
            this.pnlLoad7.TabIndex = 7;
            this.pnlLoad7.TTInterface = default(be.cyladex.nbtbase.constants.Interfaces);
            // 
            // pnlLoad8
            // 
            this.pnlLoad8.LoadLabel = "7";
            this.pnlLoad8.LoadNumber = 7;
            this.pnlLoad8.Location = new System.Drawing.Point(0, 195);
            this.pnlLoad8.Name = "pnlLoad8";
            this.pnlLoad8.Output = null;
            this.pnlLoad8.RmsNames = null;
            this.pnlLoad8.Size = new System.Drawing.Size(481, 25);
            this.pnlLoad8.TabIndex = 8;
            this.pnlLoad8.TTInterface = default(be.cyladex.nbtbase.constants.Interfaces);
            // 
            // pnlLoad9
            // 
            this.pnlLoad9.LoadLabel = "8";
            this.pnlLoad9.LoadNumber = 8;
            this.pnlLoad9.Location = new System.Drawing.Point(0, 220);
            this.pnlLoad9.Name = "pnlLoad9";
            this.pnlLoad9.Output = null;
            this.pnlLoad9.RmsNames = null;
            this.pnlLoad9.Size = new System.Drawing.Size(481, 25);
            this.pnlLoad9.TabIndex = 9;
            this.pnlLoad9.TTInterface = default(be.cyladex.nbtbase.constants.Interfaces);
            // 
            // pnlLoad10
            // 
            this.pnlLoad10.LoadLabel = "9";
            this.pnlLoad10.LoadNumber = 9;
            this.pnlLoad10.Location = new System.Drawing.Point(0, 245);
            this.pnlLoad10.Name = "pnlLoad10";
            this.pnlLoad10.Output = null;
            this.pnlLoad10.RmsNames = null;
            this.pnlLoad10.Size = new System.Drawing.Size(481, 25);
            this.pnlLoad10.TabIndex = 10;
            this.pnlLoad10.TTInterface = default(be.cyladex.nbtbase.constants.Interfaces);
            // 
            // pnlLoad11
            // 
            this.pnlLoad11.LoadLabel = "10";
            this.pnlLoad11.LoadNumber = 10;
            this.pnlLoad11.Location = new System.Drawing.Point(0, 270);
            this.pnlLoad11.Name = "pnlLoad11";
            this.pnlLoad11.Output = null;
            this.pnlLoad11.RmsNames = null;
            this.pnlLoad11.Size = new System.Drawing.Size(481, 25);
            this.pnlLoad11.TabIndex = 11;
            this.pnlLoad11.TTInterface = default(be.cyladex.nbtbase.constants.Interfaces);
            // 
            // pnlLoad12
            // 
            this.pnlLoad12.LoadLabel = "11";
            this.pnlLoad12.LoadNumber = 11;
            this.pnlLoad12.Location = new System.Drawing.Point(0, 295);
            this.pnlLoad12.Name = "pnlLoad12";
            this.pnlLoad12.Output = null;
            this.pnlLoad12.RmsNames = null;
            this.pnlLoad12.Size = new System.Drawing.Size(481, 25);
            this.pnlLoad12.TabIndex = 12;
            this.pnlLoad12.TTInterface = default(be.cyladex.nbtbase.constants.Interfaces);
            // 
            // pnlLoad13
            // 
            this.pnlLoad13.LoadLabel = "12";
            this.pnlLoad13.LoadNumber = 12;
            this.pnlLoad13.Location = new System.Drawing.Point(0, 320);
            this.pnlLoad13.Name = "pnlLoad13";
            this.pnlLoad13.Output = null;
            this.pnlLoad13.RmsNames = null;
            this.pnlLoad13.Size = new System.Drawing.Size(481, 25);
            this.pnlLoad13.TabIndex = 13;
            this.pnlLoad13.TTInterface = default(be.cyladex.nbtbase.constants.Interfaces);
            // 
            // pnlLoad14
            // 
            this.pnlLoad14.LoadLabel = "13";
            this.pnlLoad14.LoadNumber = 13;
            this.pnlLoad14.Location = new System.Drawing.Point(0, 345);
            this.pnlLoad14.Name = "pnlLoad14";
            this.pnlLoad14.Output = null;
            this.pnlLoad14.RmsNames = null;
            this.pnlLoad14.Size = new System.Drawing.Size(481, 25);
            this.pnlLoad14.TabIndex = 14;
            this.pnlLoad14.TTInterface = default(be.cyladex.nbtbase.constants.Interfaces);
            // 
            // pnlLoad15
            // 
            this.pnlLoad15.LoadLabel = "14";
            this.pnlLoad15.LoadNumber = 14;
            this.pnlLoad15.Location = new System.Drawing.Point(0, 370);
            this.pnlLoad15.Name = "pnlLoad15";
            this.pnlLoad15.Output = null;
            this.pnlLoad15.RmsNames = null;
            this.pnlLoad15.Size = new System.Drawing.Size(481, 25);
            this.pnlLoad15.TabIndex = 15;
            this.pnlLoad15.TTInterface = default(be.cyladex.nbtbase.constants.Interfaces);
            // 
            // pnlLoad16
            // 
            this.pnlLoad16.LoadLabel = "15";
            this.pnlLoad16.LoadNumber = 15;
            this.pnlLoad16.Location = new System.Drawing.Point(0, 395);
            this.pnlLoad16.Name = "pnlLoad16";
            this.pnlLoad16.Output = null;
            this.pnlLoad16.RmsNames = null;
            this.pnlLoad16.Size = new System.Drawing.Size(481, 25);
            this.pnlLoad16.TabIndex = 16;
            this.pnlLoad16.TTInterface = default(be.cyladex.nbtbase.constants.Interfaces);
            // 
            // OutputLoadList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.pnlLoad16);
            this.Controls.Add(this.pnlLoad15);
            this.Controls.Add(this.pnlLoad14);
            this.Controls.Add(this.pnlLoad13);
            this.Controls.Add(this.pnlLoad12);
            this.Controls.Add(this.pnlLoad11);
            this.Controls.Add(this.pnlLoad10);
            this.Controls.Add(this.pnlLoad9);
            this.Controls.Add(this.pnlLoad8);
            this.Controls.Add(this.pnlLoad7);
            this.Controls.Add(this.pnlLoad6);
            this.Controls.Add(this.pnlLoad5);
            this.Controls.Add(this.pnlLoad4);
            this.Controls.Add(this.pnlLoad3);
            this.Controls.Add(this.pnlLoad2);
            this.Controls.Add(this.pnlLoad1);
            this.Controls.Add(this.pnlHeader);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "OutputLoadList";
            this.Size = new System.Drawing.Size(473, 421);
            this.pnlHeader.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlHeader;
        private OutputLoadItem pnlLoad1;
        private OutputLoadItem pnlLoad2;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblIcon;
        private System.Windows.Forms.Label lblRoom;
        private OutputLoadItem pnlLoad3;
        private OutputLoadItem pnlLoad4;
        private OutputLoadItem pnlLoad5;
        private OutputLoadItem pnlLoad6;
        private OutputLoadItem pnlLoad7;
        private OutputLoadItem pnlLoad8;
        private OutputLoadItem pnlLoad9;
        private OutputLoadItem pnlLoad10;
        private OutputLoadItem pnlLoad11;
        private OutputLoadItem pnlLoad12;
        private OutputLoadItem pnlLoad13;
        private OutputLoadItem pnlLoad14;
        private OutputLoadItem pnlLoad15;
        private OutputLoadItem pnlLoad16;
    }
}
