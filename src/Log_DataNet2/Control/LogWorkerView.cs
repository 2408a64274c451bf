using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Log_DataNet2.Control
{
    /// <summary>
    /// The view closes (mustClose) or its worker has new lines under a new header (the monitor
    /// lays its views out again).
    /// </summary>
    public delegate void LogWorkerViewCloseDelegate(LogWorker lw, bool mustClose);

    /// <summary>
    /// The lines of one log (the live log of a central unit, its log files or files from disk)
    /// under a header with the log's name and a close button.
    /// </summary>
    public class LogWorkerView : UserControl
    {
        private delegate void LinesDelegate(IList<string> lines, string header);

        private LogWorker mWorker;
        private Panel pnlHeader;
        private Label lblHeader;
        private Button btnClose;
        private ListBox lsbLines;

        public event LogWorkerViewCloseDelegate LogWorkerViewCloseEvent;

        public LogWorkerView(LogWorker worker)
        {
            mWorker = worker;
            lsbLines = new ListBox();
            lsbLines.Dock = DockStyle.Fill;
            lsbLines.HorizontalScrollbar = true;
            lsbLines.IntegralHeight = false;
            pnlHeader = new Panel();
            pnlHeader.Dock = DockStyle.Top;
            pnlHeader.Height = 24;
            lblHeader = new Label();
            lblHeader.Dock = DockStyle.Fill;
            lblHeader.TextAlign = ContentAlignment.MiddleLeft;
            lblHeader.Font = new Font(lblHeader.Font, FontStyle.Bold);
            btnClose = new Button();
            btnClose.Text = "X";
            btnClose.Dock = DockStyle.Right;
            btnClose.Width = 24;
            btnClose.Click += new EventHandler(btnClose_Click);
            pnlHeader.Controls.Add(lblHeader);
            pnlHeader.Controls.Add(btnClose);
            Controls.Add(lsbLines);
            Controls.Add(pnlHeader);
            Dock = DockStyle.Fill;
        }

        public string Header
        {
            get { return lblHeader.Text; }
            set { lblHeader.Text = value; }
        }

        public void ShowHeader(bool show)
        {
            pnlHeader.Visible = show;
        }

        /// <summary>
        /// Adds lines (from any thread) and keeps the last one in view; a header that is not null
        /// renames the view, which the monitor is told of.
        /// </summary>
        internal void AddLines(IList<string> lines, string header)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new LinesDelegate(AddLines), lines, header);
                return;
            }
            lsbLines.BeginUpdate();
            foreach (string line in lines)
            {
                lsbLines.Items.Add(line);
            }
            lsbLines.EndUpdate();
            if (lsbLines.Items.Count > 0)
            {
                lsbLines.TopIndex = lsbLines.Items.Count - 1;
            }
            if (header != null)
            {
                Header = header;
                RaiseClose(false);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            RaiseClose(true);
        }

        private void RaiseClose(bool mustClose)
        {
            LogWorkerViewCloseDelegate handler = LogWorkerViewCloseEvent;
            if (handler != null)
            {
                handler(mWorker, mustClose);
            }
        }
    }
}
