/*
 * Moves log lines, the diagnostics label text and the search button reset onto the UI thread when
 * they are called from other threads.
 */
using System;
using System.Windows.Forms;

namespace be.cyladex.belvevik.forms
{
    // The calls that the diagnostics' threads marshal onto the UI thread with (BeginInvoke).
    public delegate void ThreadMsbEventHandler(string tekst);

    /// <summary>
    /// No-argument delegate used by SetBtnSearchInterfaces.
    /// </summary>
    public delegate void DoEventsEventHandler();

    public partial class FormMain
    {

        private void mPort_LogReport(string tekst)
        {
            // Checks lsbLogs rather than the form, and posts AddLogItem directly.
            if (lsbLogs.InvokeRequired)
            {
                ThreadMsbEventHandler threadMsb = new ThreadMsbEventHandler(AddLogItem);
                this.BeginInvoke(threadMsb, new object[] { tekst });
                return;
            }
            AddLogItem(tekst);
        }

        /// <summary>
        /// Expects "milliseconds;message", with the milliseconds counted from the Unix epoch in
        /// UTC. It shows the local long time, four spaces and the message, and selects the new
        /// line. Text without ';' or with a non-numeric prefix throws and is added unchanged.
        /// </summary>
        internal void AddLogItem(string tekst)
        {
            try
            {
                string dateTimems = tekst.Substring(0, tekst.IndexOf(';'));
                string logMessage = tekst.Substring(tekst.IndexOf(';') + 1);

                DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                DateTime clientDate = dt.AddMilliseconds(long.Parse(dateTimems));


                logMessage = clientDate.ToLocalTime().ToLongTimeString() + "    " + logMessage;

                lsbLogs.Items.Add(logMessage);
                lsbLogs.SelectedItem = logMessage;
            }
            catch (Exception)
            {
                lsbLogs.Items.Add(tekst);
                lsbLogs.SelectedItem = tekst;
            }
        }

        internal void SetDiagNosticsLabel(string tekst)
        {
            if (InvokeRequired)
            {
                ThreadMsbEventHandler threadMsb = new ThreadMsbEventHandler(SetDiagNosticsLabel);
                this.BeginInvoke(threadMsb, new object[] { tekst });
                return;
            }
            lblDiagnostics.Text = tekst;
        }

        /// <summary>
        /// Lets a background thread uncheck the search button through BeginInvoke.
        /// </summary>
        internal void SetBtnSearchInterfaces()
        {
            if (InvokeRequired)
            {
                DoEventsEventHandler threadMsb = new DoEventsEventHandler(SetBtnSearchInterfaces);
                this.BeginInvoke(threadMsb, new object[] { });
                return;
            }
            btnSearchInterfaces.Checked = false;
        }
    }
}
