/*
 * Runs a dialog that records infrared codes through a serial communicator, either a single code or
 * a batch that walks through a code collection's descriptions. Recording is requested with
 * RecordIr, and replies come back on communicator events. Those events are marshalled onto the UI
 * thread, mapped to error dialogs or state changes, and the received codes are stored in
 * RecordedCodes. A private state drives the message label, the Previous button's enabled flag and
 * the painted border, all through data bindings fed by PropertyChanged. In batch mode each stored
 * code advances the index, and the form closes after the last description or after a reported
 * error.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.ComponentModel;

using be.cyladex.belvevik.albenor.albenor.communication;
using be.cyladex.belvevik.albenor.albenor.classes;

using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.usercontrols;

using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;


namespace be.cyladex.belvevik.albenor.albenor.forms
{

    /// <summary>
    /// Form for batch recording the code collection
    /// </summary>
    public class FormBatchRecord : Form, INotifyPropertyChanged {

        /// <summary>
        /// States of the recording cycle. Idle is the field default before the form is shown. Ready
        /// waits for the first Space press in batch mode, Requested follows a RecordIr call,
        /// Learned follows a SUCCESS reply, Learning follows a stored code, and Connecting follows
        /// a progress message.
        /// </summary>
        private enum RecordState {
            Idle,
            Ready,
            Learning,
            Requested,
            Learned,
            Connecting
        }

        /// <summary>
        /// Backing field for LearningStatus; set it only through the property so the bound labels
        /// and the border repaint.
        /// </summary>
        private RecordState learning;
        private CodeCollection codecollection;
        private List<byte[ ]> recordedCollection;
        private ResourceManager rm;

        private Timer timer;

        private int currentCode;
        /// <summary>
        /// Negative values are dropped, but the change notice still fires, so stepping back from 0
        /// leaves the index at 0. The notice names CurrentCodeName because that is the property the
        /// label is bound to.
        /// </summary>
        private int CurrentCode {
            get {
                return currentCode;
            }
            set {
                if(currentCode != value) {
                    if(value >= 0) {
                        currentCode = value;
                    }
                    OnPropertyChanged("CurrentCodeName");
                }
            }
        }
        public string CurrentCodeName {
            get {
                // The index may pass the last description when NextButtonClicked steps beyond the
                // end just before closing, so out-of-range values show an empty name instead of
                // throwing; so does the binding made before the constructor sets the collection.
                if(codecollection == null || CurrentCode < 0 || CurrentCode > codecollection.CodeDescriptions.Count - 1) {
                    return "";
                } else {
                    return codecollection.CodeDescriptions[CurrentCode].Name;
                }
            }
        }

        /// <summary>
        /// Text for the bound message label. Ready and Learning share the press prompt, Requested
        /// shows the localized "Ready" string, and Idle falls to the empty default.
        /// </summary>
        public string Message {
            get {
                switch(LearningStatus) {
                    case RecordState.Ready:
                    case RecordState.Learning:
                        return "Press button now";
                    case RecordState.Requested:
                        return this.rm.GetString("Ready");
                    case RecordState.Learned:
                        return this.rm.GetString("Learned");
                    case RecordState.Connecting:
                        return "Connecting";
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// Bound to the Previous button's Enabled flag. For example, at index 0 this gives false,
        /// so the first description cannot step back.
        /// </summary>
        public bool PreviousButtonEnabled {
            get {
                RecordState _learning = LearningStatus;
                return _learning == RecordState.Learning && CurrentCode > 0;
            }
        }

        private RecordState LearningStatus {
            get {
                return this.learning;
            }
            set {
                // The guard avoids redundant notices. Refresh forces OnPaint to run at once, so
                // the border switches to red on Learned and back to black on any other state.
                if(learning != value) {
                    System.Console.WriteLine("LearningStatus: " + value.ToString());
                    this.learning = value;
                    OnPropertyChanged("PreviousButtonEnabled");
                    OnPropertyChanged("Message");
                    this.Refresh();
                }
            }
        }

        private bool batchRecord;
        /// <summary>
        /// False closes the form after the first recorded code; true walks forward through the
        /// descriptions.
        /// </summary>
        public bool BatchRecord {
            get {
                 return this.batchRecord;
            }
            set {
                if(batchRecord != value) {
                    batchRecord = value;	
                    OnPropertyChanged("BatchRecord");
                }
            }
        }

        /// <summary>
        /// Codes are appended in arrival order. Stepping back with Previous only moves the index
        /// and removes no entry. The caller reads the list after the form closes.
        /// </summary>
        public List<byte[]> RecordedCodes {
            get {
                return recordedCollection;
            }
            set {
                this.recordedCollection = value;
            }
        }

        private SerialCommunicator serialTester;
        private CarrierType carrierType;

        private IContainer components = null;
        private Panel mainPanel;
        private TableLayoutPanel tableLayoutPanel;
        private Panel labelPanel;
        private Label lbCodeName;
        private KeyboardDisabledButton okButton;
        private KeyboardDisabledButton cancelButton;
        private Panel progressPanel;
        private ProgressBar progressBar;
        private Label labelMessage;

        /// <summary>
        /// Constructs the batchrecord form
        /// </summary>
        public FormBatchRecord() {
            // Supplies the localized status and error strings looked up by key below.
            this.rm = new ResourceManager("be.cyladex.belvevik.albenor.albenor.Resources.Resources.Names", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);

            InitializeComponent();

            this.RecordedCodes = new List<byte[]>();
            Shown += new EventHandler(onShown);
            // These bindings are made before the collection is set, so the getters must handle a
            // null collection. Each binding rereads its property whenever PropertyChanged reports
            // that exact name.
            okButton.DataBindings.Add("Enabled", this, "PreviousButtonEnabled");
            lbCodeName.DataBindings.Add("Text", this, "CurrentCodeName");
            labelMessage.DataBindings.Add("Text", this, "Message");
        }

        public FormBatchRecord(SerialCommunicator serialTester, CodeCollection collection, int startIndex, bool batch, CarrierType carrierType)
            : this() {
            this.codecollection = collection;
            CurrentCode = startIndex;
            this.serialTester = serialTester;
            this.carrierType = carrierType;
            BatchRecord = batch;

            // Ticks every 100 ms. With the ProgressBar default Maximum of 100, the bar fills in
            // about 10 seconds and then the timer stops itself.
            this.timer = new Timer();
            timer.Tick += new EventHandler(onTimerTick);
            timer.Interval = 100;

            // These handlers are detached again in OnFormClosing.
            this.serialTester.InterfaceReplyReceived += new SerialTesterInterfaceResponse(onSerialTesterInterfaceReply);
            this.serialTester.CodeRecorded += new SerialTesterCodeRecordedEventHandler(onSerialTesterCodeRecord);
            this.serialTester.ProgressReceived += new SerialTesterProgressHandler(onSerialTesterProgressReply);
        }

        private void onTimerTick(object sender, EventArgs e) {
          	if (progressBar.Value < progressBar.Maximum) {
				progressBar.Value++;
			} else {
				this.timer.Stop();
            }
        }

        /// <summary>
        /// Resets the bar to 0 so the next start begins from empty.
        /// </summary>
        private void stopProgressBar() {
            this.timer.Stop();
            this.progressBar.Value = 0;
        }

        private void startProgressBar() {
            this.timer.Start();
        }
        
        #region eventhandlers

        private void onShown(object sender, EventArgs e) {
            // With the parameterless constructor no collection exists, so showing the form starts
            // nothing. Batch mode waits for Space; single mode requests a recording at once.
            if(codecollection == null) return;
            if(BatchRecord) {
                LearningStatus = RecordState.Ready;
            } else {
                onButton1Clicked();
            }
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e) {
            if(serialTester != null) {
                // Removal works with fresh delegates because delegate equality compares target and
                // method. Without it, later communicator events would still call into this closed
                // form.
                serialTester.InterfaceReplyReceived -= new SerialTesterInterfaceResponse(onSerialTesterInterfaceReply);
                serialTester.CodeRecorded -= new SerialTesterCodeRecordedEventHandler(onSerialTesterCodeRecord);
                serialTester.ProgressReceived -= new SerialTesterProgressHandler(onSerialTesterProgressReply);
            }
        }

        /// <summary>
        /// Close raises FormClosing, which detaches the communicator handlers, so no later reply
        /// reaches the form.
        /// </summary>
        private void showError(String message) {
            stopProgressBar();
            TTMessageBox.Show(this, message, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            Close();
        }

        private void onSerialTesterProgressReply(SerialCommunicator sender, InterfaceProgressEventArgs e) {
            // Invoke runs the handler synchronously on the UI thread and blocks the communicator's
            // thread until it returns.
            if (this.InvokeRequired) {
                SerialTesterProgressHandler d = new SerialTesterProgressHandler(onSerialTesterProgressReply);
                this.Invoke(d, new object[] { sender, e });
            }
            else {
                stopProgressBar();
                LearningStatus = RecordState.Connecting;   
            }
        }

        private void onSerialTesterInterfaceReply(SerialCommunicator sender, InterfaceResultEventArgs e) {
            if (this.InvokeRequired) {
                SerialTesterInterfaceResponse d = new SerialTesterInterfaceResponse(onSerialTesterInterfaceReply);
                this.Invoke(d, new object[] { sender, e });
            }
            else {
                // Replies to any other command are ignored.
                if (e.Command == InterfaceCommands.RECORD_IR_CODE) {
                    processLearnResult(e);
                } else if (e.Command == InterfaceCommands.TESTBRT) {
                    processBRTResult(e);
                }
            }
        }
        
        /// <summary>
        /// Here NO_REPLY maps to the configure error, while the learn path uses ERR_HWIF for that
        /// message. Results not listed go to the shared handler.
        /// </summary>
        private void processBRTResult(InterfaceResultEventArgs e) {
			switch (e.Result) {
				case IRCommandResults.NO_REPLY: showError(this.rm.GetString("ConfigureError")); break;
				case IRCommandResults.ERR_TYPE: showError(this.rm.GetString("NoCarrierSensor")); break;
				case IRCommandResults.ERR_RANGE: showError(this.rm.GetString("BadIRDetector")); break;
				case IRCommandResults.ERR_VERSION: showError(this.rm.GetString("NeedRFID")); break;
				default: processInterfaceReply(e); break;
            }
        }

        private void processLearnResult(InterfaceResultEventArgs e) {
            switch(e.Result) {
                case IRCommandResults.ERR_HWIF: showError(this.rm.GetString("ConfigureError")); break;
                case IRCommandResults.ERR_TYPE: showError(this.rm.GetString("NoCarrierSensor")); break;
                case IRCommandResults.ERR_RANGE: showError(this.rm.GetString("BadIRDetector")); break;
                case IRCommandResults.ERR_VERSION: showError(this.rm.GetString("NeedRFID")); break;
                // Marks the code as learned and starts the bar as a visible wait. The code bytes
                // arrive later through CodeRecorded, which stops the bar.
                case IRCommandResults.SUCCESS: LearningStatus = RecordState.Learned; startProgressBar(); break;
                default: processInterfaceReply(e); break;
            }
        }

        private void processInterfaceReply(InterfaceResultEventArgs e) {
              switch(e.Result) {
                // NO_INIT only pumps pending window messages and leaves the state unchanged.
                // Results not listed here, such as a BRT success, have no effect.
                case IRCommandResults.NO_INIT: Application.DoEvents(); break;
                case IRCommandResults.NO_INTERFACE: showError(this.rm.GetString("InterfaceNotDetected")); break;
                case IRCommandResults.TIMEOUT: showError(this.rm.GetString("Timeout")); break;
                case IRCommandResults.NO_CMD: showError(this.rm.GetString("ConfigureError")); break;
                case IRCommandResults.TEST_FAIL: showError(e.Message); break;
            }
        }

        private void onSerialTesterCodeRecord(SerialCommunicator sender, byte[] code) {
            if (this.InvokeRequired) {
                SerialTesterCodeRecordedEventHandler d = new SerialTesterCodeRecordedEventHandler(onSerialTesterCodeRecord);
                this.Invoke(d, new object[] { sender, code });
            }
            else {
                // The bar is stopped before the code is stored and the form either closes or
                // advances to the next description.
                stopProgressBar();
                RecordedCodes.Add(code);
                if(!BatchRecord) {
                    Close();
                } else {
                    NextButtonClicked();
                }
            }
        }

        private void onButton2Clicked(object sender, EventArgs e) { Close(); }
        private void onButton1Clicked(object sender, EventArgs e) { PreviousButtonClicked(); }
        #endregion

        /// <summary>
        /// Zeroes the bar, marks the request pending and asks the communicator to record with the
        /// chosen carrier. It is called from onShown in single mode and by the Space key.
        /// </summary>
        private void onButton1Clicked() {
            this.progressBar.Value = 0;
            LearningStatus = RecordState.Requested;
            this.serialTester.RecordIr(this.carrierType);
        }

        /// <summary>
        /// Relies on the CurrentCode setter to ignore -1 at the first description.
        /// </summary>
        private void PreviousButtonClicked() {
            int curr = CurrentCode;
            CurrentCode = curr - 1;
        }

        private void NextButtonClicked() {
            int curr = CurrentCode;
            CurrentCode = curr + 1;

            // Example: with 5 descriptions, index 4 becomes 5, and 5 >= 5 closes the form.
            // CurrentCodeName returns "" for index 5 during that close.
            if(CurrentCode >= codecollection.CodeDescriptions.Count) {
                Close();
            } else {
                LearningStatus = RecordState.Learning;
            }        
        }

        #region observer related
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// With no subscribers the event is null, so the notice is skipped.
        /// </summary>
        private void OnPropertyChanged(String info) {
            if(PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion

        #region drawing

        /// <summary>
        /// The form has no window border, so this outline is its visible frame, drawn 10 px red
        /// while a code is learned.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            Graphics g = e.Graphics;
            Pen p;
            RecordState l = LearningStatus;
            if(l == RecordState.Learned) {
                p = new Pen(Color.Red, 10);
            } else {
                p = new Pen(Color.Black, 3);
            }

            Point[ ] points = new Point[ ] {
                new Point(0, 0),
                new Point(this.Size.Width, 0),
                new Point(this.Size.Width, this.Size.Height),
                new Point(0, this.Size.Height),
                new Point(0, 0),
            };

            g.DrawLines(p, points);
        }

        #endregion

        /// <summary>
        /// Attached to PreviewKeyDown. Space and Left act only in Ready or Learning, so both keys
        /// are ignored while a request is pending or just after a code is learned.
        /// </summary>
        private void handleKeyUp(object sender, PreviewKeyDownEventArgs e) {
            RecordState l = LearningStatus;

            if(l == RecordState.Learning
                || l == RecordState.Ready) {
                if(e.KeyCode == Keys.Space) {
                    onButton1Clicked();
                } else if(e.KeyCode == Keys.Left) {
                    PreviousButtonClicked();
                }
            }
        }

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region layout

        /// <summary>
        /// Stacks three rows: a label area of fixed height, a progress strip of fixed height, and a
        /// button row with Previous on the left and Cancel on the right. Previous is also the
        /// AcceptButton and Cancel the CancelButton.
        /// </summary>
        private void InitializeComponent() {
            this.mainPanel = new Panel();
            this.tableLayoutPanel = new TableLayoutPanel();
            this.labelPanel = new Panel();
            this.labelMessage = new Label();
            this.lbCodeName = new Label();
            this.okButton = new KeyboardDisabledButton();
            this.cancelButton = new KeyboardDisabledButton();
            this.progressPanel = new Panel();
            this.progressBar = new ProgressBar();
            this.mainPanel.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.labelPanel.SuspendLayout();
            this.progressPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // mainPanel
            //
            this.mainPanel.AutoSize = true;
            this.mainPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.mainPanel.BorderStyle = BorderStyle.Fixed3D;
            this.mainPanel.Controls.Add(this.tableLayoutPanel);
            this.mainPanel.Dock = DockStyle.Fill;
            this.mainPanel.Location = new Point(8, 8);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new Size(459, 175);
            this.mainPanel.TabIndex = 0;
            //
            // tableLayoutPanel
            //
            this.tableLayoutPanel.AutoSize = true;
            this.tableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel.ColumnCount = 3;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel.Controls.Add(this.labelPanel, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.okButton, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.cancelButton, 2, 2);
            this.tableLayoutPanel.Controls.Add(this.progressPanel, 0, 1);
            this.tableLayoutPanel.Dock = DockStyle.Fill;
            this.tableLayoutPanel.Location = new Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 3;
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 80F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.Size = new Size(455, 171);
            this.tableLayoutPanel.TabIndex = 0;
            //
            // labelPanel
            //
            this.labelPanel.AutoSize = true;
            this.labelPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel.SetColumnSpan(this.labelPanel, 3);
            this.labelPanel.Controls.Add(this.labelMessage);
            this.labelPanel.Controls.Add(this.lbCodeName);
            this.labelPanel.Dock = DockStyle.Fill;
            this.labelPanel.Location = new Point(3, 3);
            this.labelPanel.Name = "labelPanel";
            this.labelPanel.Size = new Size(449, 74);
            this.labelPanel.TabIndex = 0;
            //
            // labelMessage
            //
            this.labelMessage.Dock = DockStyle.Bottom;
            this.labelMessage.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelMessage.Location = new Point(0, 40);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new Size(449, 34);
            this.labelMessage.TabIndex = 1;
            this.labelMessage.Text = "";
            this.labelMessage.TextAlign = ContentAlignment.TopCenter;
            //
            // lbCodeName
            //
            this.lbCodeName.Dock = DockStyle.Top;
            this.lbCodeName.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lbCodeName.Location = new Point(0, 0);
            this.lbCodeName.Name = "lbCodeName";
            this.lbCodeName.Size = new Size(449, 34);
            this.lbCodeName.TabIndex = 0;
            this.lbCodeName.Text = "";
            this.lbCodeName.TextAlign = ContentAlignment.TopCenter;
            //
            // okButton
            //
            this.okButton.Location = new Point(3, 133);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(100, 25);
            this.okButton.TabIndex = 1;
            this.okButton.TabStop = false;
            this.okButton.Text = "Previous";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(onButton1Clicked);
            //
            // cancelButton
            //
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(352, 133);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(100, 25);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.TabStop = false;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(onButton2Clicked);
            //
            // progressPanel
            //
            this.progressPanel.AutoSize = true;
            this.progressPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel.SetColumnSpan(this.progressPanel, 3);
            this.progressPanel.Controls.Add(this.progressBar);
            this.progressPanel.Dock = DockStyle.Fill;
            this.progressPanel.Location = new Point(3, 83);
            this.progressPanel.Name = "progressPanel";
            this.progressPanel.Padding = new Padding(0, 10, 0, 10);
            this.progressPanel.Size = new Size(449, 44);
            this.progressPanel.TabIndex = 3;
            //
            // progressBar
            //
            this.progressBar.Dock = DockStyle.Fill;
            this.progressBar.Location = new Point(0, 10);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(449, 24);
            this.progressBar.Style = ProgressBarStyle.Continuous;
            this.progressBar.TabIndex = 0;
            //
            // FormBatchRecord
            //
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(475, 191);
            this.Controls.Add(this.mainPanel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(475, 0);
            this.Name = "FormBatchRecord";
            this.Padding = new Padding(8);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "FormBatchRecord";
            this.FormClosing += new FormClosingEventHandler(OnFormClosing);
            this.PreviewKeyDown += new PreviewKeyDownEventHandler(handleKeyUp);
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.labelPanel.ResumeLayout(false);
            this.progressPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
