/*
 * Polls a range of interface addresses on each enabled bus of the central unit and reports
 * progress on the main form. run first waits 20 seconds. Then, for every enabled bus from 1 to 4,
 * it sends an interface request for each address in the range chosen by the setting, updating the
 * diagnostics label and pausing 500 ms between requests. Another thread can end it early by
 * setting mStopRunning and interrupting the sleeps. When the loops finish normally, the form's
 * search button is restored.
 */
using System.Threading;
using be.cyladex.communication.socket;
using be.cyladex.belvevik.forms;

namespace be.cyladex.belvevik.diagnostics
{
    internal class InterfaceTester
    {
        #region Constanten

        public const int INPUT = 1;
        public const int OUTPUT = 2;

        #endregion

        #region Members

        private Tds_Port mPort;
        /// <summary>
        /// Indexed by bus number minus one; run reads four entries, so the array needs at least
        /// four.
        /// </summary>
        private bool[] mBusses;
        /// <summary>
        /// Checked before each request and after the first wait; set it to true and interrupt the
        /// thread to end run early.
        /// </summary>
        internal bool mStopRunning = false;

        private FormMain FrmMain;

        private int mSetting = 0;

        #endregion

        #region Constructor

        public InterfaceTester(Tds_Port sock, bool[] busses, FormMain parent, int set)
        {
            this.mPort = sock;
            this.mBusses = busses;
            this.FrmMain = parent;
            this.mSetting = set;
        }

        #endregion

        #region Methode

        public void run()
        {
            this.mStopRunning = false;

            // The loop stops before end. INPUT gives begin 1 and end 99, so addresses 1–98 are
            // asked; OUTPUT gives 100–199; any other setting gives 1–199.
            int begin = InterfaceTester.GetMinimumAdres(this.mSetting);
            int end = InterfaceTester.GetMaximumAdres(this.mSetting);

            try
            {
                System.Threading.Thread.Sleep(20000);
            }
            catch (System.Threading.ThreadInterruptedException)
            {
                // An interrupt without the stop flag only shortens the wait, and scanning still
                // starts.
                if (this.mStopRunning)
                    return;
            }

            for (int busNr = 1; busNr <= 4; busNr++)
            {
                if (!this.mBusses[busNr - 1])
                    continue;

                for (int adr = begin; adr < end; adr++)
                {
                    if (this.mStopRunning)
                        return;

                    this.mPort.InterfaceGet(this.FrmMain.mCentrale.mNr,
                        (byte)busNr, (byte)adr);

                    string label;

                    // Addresses below 100 are shown as inputs and the rest as outputs counted from
                    // 100: 42 becomes I42 and 105 becomes O5.
                    if (adr < 100)
                        label = "I" + adr;
                    else
                        label = "O" + (adr-100);

                    this.FrmMain.SetDiagNosticsLabel(string.Format(FrmMain.RsmText.GetString("SearchingInterface"), label, busNr));

                    try
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                    catch (System.Threading.ThreadInterruptedException)
                    {
                    }
                }
            }

            // Reached only when every enabled bus has been scanned without a stop.
            this.FrmMain.SetBtnSearchInterfaces();
        }

        public static int GetMinimumAdres(int set)
        {
            if (set == OUTPUT)
                return 100;
            else
                return 1;
        }

        public static int GetMaximumAdres(int set)
        {
            if (set == INPUT)
                return 99;
            else
                return 200;
        }

        #endregion

    }
}
