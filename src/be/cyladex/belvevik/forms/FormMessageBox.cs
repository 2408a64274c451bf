/*
 * Shows a waiting dialog while a background thread listens once on a fixed UDP port for a
 * broadcast from a central unit. When the dialog is shown, StartListening blocks on Receive on its
 * own thread, splits the payload, rewrites two setup files in FormMain.mDirName and hands the
 * sender's address, MAC and name to the owning ConnectionDisplay before closing with OK. The
 * Cancel button sets the shared Cancel flag and closes the static listener, which ends the
 * blocking Receive so the thread exits without reporting an error.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;

using be.cyladex.nbtbase.usercontrols;

namespace be.cyladex.belvevik.forms
{
    public class FormMessageBox : Form
    {
        private System.Threading.Thread thr;

        /// <summary>
        /// Shared with the listening thread: once set, a received packet or the socket error from
        /// the closed listener is neither processed nor reported.
        /// </summary>
        private bool Cancel = false;

        private static UdpClient listener;
        private static IPEndPoint groupEP;
        private static IPAddress GroupAddress = IPAddress.Parse("255.255.255.255");

        private int GroupPort = 55955;

        private ConnectionDisplay mConDisplay;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnCancel;

        public FormMessageBox(ConnectionDisplay parent)
        {
            InitializeComponent();
            mConDisplay = parent;
            this.Text = "CYLADEX " + mConDisplay.mConnection.mParent.FrmMain.RsmPro.GetString("Domotic_System");

            // Centers the label: a 300-wide form and a 200-wide label give 50; a label wider than
            // the form would give a negative left, so it is pinned at 5.
            int iLeft = this.Width / 2 - label1.Width / 2;
            if (iLeft < 0) iLeft = 5;
            label1.Left = iLeft;
        }

        private void FormMessageBox_Shown(object sender, System.EventArgs e)
        {
            thr = new System.Threading.Thread(new System.Threading.ThreadStart(StartListening));
            try
            {
                thr.Name = "SW2 Thread";
            }
            catch (Exception) { }
            thr.Start();
        }
		
        private void StartListening()
        {
            try
            {
                listener = new UdpClient(GroupPort);
                groupEP = new IPEndPoint(IPAddress.Any, GroupPort);

                System.Console.WriteLine("Waiting for broadcast");
                // Blocks until one datagram arrives; closing the listener from the Cancel button
                // makes this throw, which is how the thread gets released.
                byte[] bytes = listener.Receive(ref groupEP);

                if (Cancel) return;

                System.Console.WriteLine("Received broadcast from {0}", groupEP.ToString());

                string sCentraleIpData = groupEP.Address.ToString();
                // Fixed layout: bytes 0–16 are the MAC text, 17–25 the name and the rest setup
                // data, so a 40-byte packet leaves 14 bytes of data; packets shorter than 26 bytes
                // throw here and end in the catch block.
                string sCentraleMAC = System.Text.Encoding.ASCII.GetString(bytes, 0, 17);
                string sCentraleName = System.Text.Encoding.ASCII.GetString(bytes, 17, 9);
                string sData = System.Text.Encoding.ASCII.GetString(bytes, 26, bytes.Length - 26);

                int tellertje = 0;
                bool bGelukt = false;
                // Up to five delete attempts, 500 ms apart; if they all fail, the appends below
                // still run and add to the existing files.
                while (tellertje < 5 && !bGelukt)
                {
                    tellertje++;
                    try
                    {
                        File.Delete(FormMain.mDirName + "\\udpsetup.cf");
                        File.Delete(FormMain.mDirName + "\\udpresolv.conf");
                        bGelukt = true;
                    }
                    catch (Exception) 
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                }
                // Text before the first "resolv.conf" marker goes to udpsetup.cf and the segment
                // after it to udpresolv.conf; without the marker the index throws and the catch
                // block runs.
                string resolv = sData.Split(new string[] { "resolv.conf" }, StringSplitOptions.None)[1];
                sData = sData.Split(new string[] { "resolv.conf" }, StringSplitOptions.None)[0];

                File.AppendAllText(FormMain.mDirName + "\\udpsetup.cf", sData);
                File.AppendAllText(FormMain.mDirName + "\\udpresolv.conf", resolv);

                mConDisplay.SetMicData(sCentraleIpData, sCentraleMAC, sCentraleName);
                CloseForm();
            }
            catch (Exception exp)
            {
                if (!Cancel)
                {
                    System.Console.WriteLine(exp.ToString());
                    TTMessageBox.Show("Unable to open port for listening, please restart");
                }
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
            finally
            {
                if(listener != null)
                    listener.Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancel = true;
            try
            {
                listener.Close();
                // Joined only after the socket is closed, so the thread has left Receive; errors
                // from an already closed listener are swallowed.
                thr.Join();
            }
            catch (Exception)
            {}
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void CloseForm()
        {
            // Reached from the listening thread, so it re-posts itself with BeginInvoke and
            // returns; the second pass, on the UI thread, sets OK and closes.
            if (this.InvokeRequired)
            {
                // this forces execution on the UI thread
                FormEventHandler cfh = CloseForm;
                this.BeginInvoke(cfh, new Object[0]);
                return;
            }

            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
            this.Dispose();
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMessageBox));
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            //btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FormMessageBox
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMessageBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.FormMessageBox_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
