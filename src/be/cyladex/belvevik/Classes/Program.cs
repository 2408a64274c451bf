/*
 * Starts the application. It shows a splash form while the main form is built, clears this
 * product's temp folder when no other copy is running, and reads the product version into
 * BelvevikClass.Version. When the program is started with a file, the file's version decides
 * whether another installed copy of the tool is launched for it instead. The main form opens only
 * if that launch is not needed or fails.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using be.cyladex.belvevik.forms;

using be.cyladex.belvevik.connections;
using be.cyladex.nbtbase.classes;
using NBTTABLE;
using be.cyladex.communication.socket;


namespace be.cyladex.belvevik.classes
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
            Cursor.Current = Cursors.WaitCursor;
            FormBelvevik belvevikForm = new FormBelvevik();
            belvevikForm.Show();
            // Lets the splash form paint before the main form is built below.
            Application.DoEvents();

            string processName = Process.GetCurrentProcess().ProcessName;
            int i = 0;
            // When the process name has the debug-host suffix, the suffix is stripped and 1 is
            // added to the count, because processes under the plain name don't include this one.
            // With a single copy running, the sum is 1 either way.
            if (processName.Contains(".vshost"))
            {
                processName = processName.Replace(".vshost", "");
                i = 1;
            }

            if ((Process.GetProcessesByName(processName).Length + i) <= 1)
            {
                string tempDir = System.IO.Path.GetTempPath();
                // The folder is emptied only if it exists and this is the only running copy, so it
                // isn't cleared while another copy runs.
                if (System.IO.Directory.Exists(tempDir + "\\" + Application.ProductName))
                {
                    System.IO.Directory.Delete(tempDir + "\\" + Application.ProductName, true);
                    System.IO.Directory.CreateDirectory(tempDir + "\\" + Application.ProductName);
                }
            }

            FormMain formMain = new FormMain();
            belvevikForm.Visible = false;
            belvevikForm.Dispose();
            Cursor.Current = Cursors.Default;

            bool showBelvevik = true;

            try
            {
                string[] tokens = Application.ProductVersion.Split('.');
                for (int j = 0; j < tokens.Length && j < 4; j++)
                    BelvevikClass.Version[j] = int.Parse(tokens[j]);
            }
            catch (Exception)
            {
                BelvevikClass.Version = new int[] { 3, 0, 0, 0 };
            }

            // if we started with a file
            if (args.Length > 0)
            {
                string file = args[0];
                int[] versions = new nbtLezer(FormMain.mDirName).CheckFileVersion(file);
                showBelvevik = true;
                // A single-part file version opens in the 2.80 tool, 3.0 in the 3.00 tool, and any
                // other major.minor differing from ours in "BELVEVIK M.mm", e.g. 3.5 gives BELVEVIK
                // 3.05\BELVEVIK305.exe.
                // A file that can't be read gives no version: this tool opens it, as without a file.
                if (versions != null && versions.Length == 1)		// NBT2
                {
                    showBelvevik = TryOldBelvevik(@"\BELVEVIK 2.80\BELVEVIK280.exe", "\"" + file + "\"");
                }
                else if (versions != null && versions[0] == 3 && versions[1] == 0) //3.0
                {
                    showBelvevik = TryOldBelvevik(@"\BELVEVIK 3.00\BELVEVIK300.exe", "\"" + file + "\"");
                }
                else if (versions != null && (versions[0] != BelvevikClass.Version[0] || versions[1] != BelvevikClass.Version[1]))
                {
                    showBelvevik = TryOldBelvevik(@"\BELVEVIK " + versions[0] + "." + versions[1].ToString("D2") + @"\BELVEVIK" + versions[0] + versions[1].ToString("D2") + ".exe", "\"" + file + "\"");
                }
            }
            if (showBelvevik)
                formMain.ShowForm(args);
		}

        /// <summary>
        /// Starts the executable at the given path under the parent of this program's folder, and
        /// returns false so this copy stays hidden. Any failure, such as a missing executable,
        /// returns true, so the file opens here instead.
        /// </summary>
        private static bool TryOldBelvevik(String belvevikPath, String filename)
        {
            try
            {
                String path = Application.StartupPath;
                path = path.Substring(0, path.LastIndexOf('\\'));
                System.Diagnostics.Process.Start(path + belvevikPath, filename);
            }
            catch (Exception)
            {
                return true;
            }
            return false;
        }

        private static void ShowFileDetails(int[] versions, string filename)
        {
            // Each version part is followed by a dot, so {3, 5} reads "3.5.".
            string msg = "File: " + filename + "\r\nFile version: ";
            for (int i = 0; i < versions.Length; i++)
                msg += versions[i] + ".";
            MessageBox.Show(msg);
        }
    }
}
