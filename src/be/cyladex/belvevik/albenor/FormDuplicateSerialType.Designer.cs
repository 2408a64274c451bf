using System.Runtime.CompilerServices;

namespace be.cyladex.belvevik.albenor
{
    partial class FormDuplicateSerialType
    {
        private System.ComponentModel.IContainer components;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDuplicateSerialType));
            this.MessageLabel = new System.Windows.Forms.Label();
            this.LibraryGroupBox = new System.Windows.Forms.GroupBox();
            this.LibraryDevice = new System.Windows.Forms.TextBox();
            this.KeepCopyCheckbox = new System.Windows.Forms.CheckBox();
            this.KeepFileRadio = new System.Windows.Forms.RadioButton();
            this.ReplaceWithLibRadio = new System.Windows.Forms.RadioButton();
            this.FileGroupBox = new System.Windows.Forms.GroupBox();
            this.FileDevice = new System.Windows.Forms.TextBox();
            this.OKCancelPanel = new be.cyladex.nbtbase.usercontrols.OKCancelPanel();
            this.MainTableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.MessageTableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.KeepFilePanel = new System.Windows.Forms.Panel();
            this.ReplacePanel = new System.Windows.Forms.Panel();
            this.LibraryGroupBox.SuspendLayout();
            this.FileGroupBox.SuspendLayout();
            this.MainTableLayout.SuspendLayout();
            this.MessageTableLayout.SuspendLayout();
            this.KeepFilePanel.SuspendLayout();
            this.ReplacePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // MessageLabel
            // 
            resources.ApplyResources(this.MessageLabel, "MessageLabel");
            this.MessageLabel.Name = "MessageLabel";
            // 
            // LibraryGroupBox
            // 
            resources.ApplyResources(this.LibraryGroupBox, "LibraryGroupBox");
            this.LibraryGroupBox.Controls.Add(this.LibraryDevice);
            this.LibraryGroupBox.Name = "LibraryGroupBox";
            this.LibraryGroupBox.TabStop = false;
            // 
            // LibraryDevice
            // 
            resources.ApplyResources(this.LibraryDevice, "LibraryDevice");
            this.LibraryDevice.Name = "LibraryDevice";
            this.LibraryDevice.ReadOnly = true;
            // 
            // KeepCopyCheckbox
            // 
            resources.ApplyResources(this.KeepCopyCheckbox, "KeepCopyCheckbox");
            this.KeepCopyCheckbox.Checked = true;
            this.KeepCopyCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.KeepCopyCheckbox.Name = "KeepCopyCheckbox";
            this.KeepCopyCheckbox.UseVisualStyleBackColor = true;
            // 
            // KeepFileRadio
            // 
            resources.ApplyResources(this.KeepFileRadio, "KeepFileRadio");
            this.KeepFileRadio.Name = "KeepFileRadio";
            this.KeepFileRadio.TabStop = true;
            this.KeepFileRadio.UseVisualStyleBackColor = true;
            this.KeepFileRadio.CheckedChanged += new System.EventHandler(this.KeepFileRadio_CheckedChanged);
            // 
            // ReplaceWithLibRadio
            // 
            resources.ApplyResources(this.ReplaceWithLibRadio, "ReplaceWithLibRadio");
            this.ReplaceWithLibRadio.Checked = true;
            this.ReplaceWithLibRadio.Name = "ReplaceWithLibRadio";
            this.ReplaceWithLibRadio.TabStop = true;
            this.ReplaceWithLibRadio.UseVisualStyleBackColor = true;
            this.ReplaceWithLibRadio.CheckedChanged += new System.EventHandler(this.ReplaceWithLibRradio_CheckedChanged);
            // 
            // FileGroupBox
            // 
            this.FileGroupBox.Controls.Add(this.FileDevice);
            resources.ApplyResources(this.FileGroupBox, "FileGroupBox");
            this.FileGroupBox.Name = "FileGroupBox";
            this.FileGroupBox.TabStop = false;
            // 
            // FileDevice
            // 
            resources.ApplyResources(this.FileDevice, "FileDevice");
            this.FileDevice.Name = "FileDevice";
            this.FileDevice.ReadOnly = true;
            // 
            // OKCancelPanel
            // 
            resources.ApplyResources(this.OKCancelPanel, "OKCancelPanel");
            this.OKCancelPanel.CancelVisible = false;
            this.OKCancelPanel.Name = "OKCancelPanel";
            // 
            // MainTableLayout
            // 
            resources.ApplyResources(this.MainTableLayout, "MainTableLayout");
            this.MainTableLayout.Controls.Add(this.FileGroupBox, 1, 1);
            this.MainTableLayout.Controls.Add(this.LibraryGroupBox, 0, 1);
            this.MainTableLayout.Controls.Add(this.MessageTableLayout, 0, 0);
            this.MainTableLayout.Name = "MainTableLayout";
            // 
            // MessageTableLayout
            // 
            resources.ApplyResources(this.MessageTableLayout, "MessageTableLayout");
            this.MainTableLayout.SetColumnSpan(this.MessageTableLayout, 2);
            this.MessageTableLayout.Controls.Add(this.MessageLabel, 0, 0);
            this.MessageTableLayout.Controls.Add(this.KeepFilePanel, 0, 2);
            this.MessageTableLayout.Controls.Add(this.ReplacePanel, 0, 1);
            this.MessageTableLayout.Name = "MessageTableLayout";
            // 
            // KeepFilePanel
            // 
            this.KeepFilePanel.Controls.Add(this.KeepCopyCheckbox);
            this.KeepFilePanel.Controls.Add(this.KeepFileRadio);
            resources.ApplyResources(this.KeepFilePanel, "KeepFilePanel");
            this.KeepFilePanel.Name = "KeepFilePanel";
            // 
            // ReplacePanel
            // 
            this.ReplacePanel.Controls.Add(this.ReplaceWithLibRadio);
            resources.ApplyResources(this.ReplacePanel, "ReplacePanel");
            this.ReplacePanel.Name = "ReplacePanel";
            // 
            // FormDuplicateSerialType
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.MainTableLayout);
            this.Controls.Add(this.OKCancelPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDuplicateSerialType";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.LibraryGroupBox.ResumeLayout(false);
            this.LibraryGroupBox.PerformLayout();
            this.FileGroupBox.ResumeLayout(false);
            this.FileGroupBox.PerformLayout();
            this.MainTableLayout.ResumeLayout(false);
            this.MainTableLayout.PerformLayout();
            this.MessageTableLayout.ResumeLayout(false);
            this.KeepFilePanel.ResumeLayout(false);
            this.KeepFilePanel.PerformLayout();
            this.ReplacePanel.ResumeLayout(false);
            this.ReplacePanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label MessageLabel;
        private System.Windows.Forms.GroupBox LibraryGroupBox;
        private System.Windows.Forms.GroupBox FileGroupBox;
        private System.Windows.Forms.TextBox LibraryDevice;
        private System.Windows.Forms.TextBox FileDevice;
        private System.Windows.Forms.RadioButton KeepFileRadio;
        private System.Windows.Forms.RadioButton ReplaceWithLibRadio;
        private System.Windows.Forms.CheckBox KeepCopyCheckbox;
        private be.cyladex.nbtbase.usercontrols.OKCancelPanel OKCancelPanel;
        private System.Windows.Forms.TableLayoutPanel MainTableLayout;
        private System.Windows.Forms.TableLayoutPanel MessageTableLayout;
        private System.Windows.Forms.Panel KeepFilePanel;
        private System.Windows.Forms.Panel ReplacePanel;
    }
}
