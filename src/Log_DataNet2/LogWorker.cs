using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Windows.Forms;
using be.cyladex.communication.socket;
using be.cyladex.nbtfile.doip;
using Log_DataNet2.Control;
using Renci.SshNet;
using Renci.SshNet.Sftp;

namespace Log_DataNet2
{
    /// <summary>
    /// Fetches a log for the monitor and shows it in its view (View): the live log of a central
    /// unit (the lines its link reports), the unit's log files, or log files from disk (text files
    /// or zips of them, as the unit's logs are saved).
    /// </summary>
    public class LogWorker
    {
        private const string UNIT_LOGS = "/cyladex/logs/";

        private CentralUnit mCentralUnit;
        private Tds_Port mPort;
        private LogWorkerView mView;

        /// <summary>
        /// The installation the logs belong to.
        /// </summary>
        public DoipTable DoipTable { get; set; }

        public UserControl View
        {
            get { return mView; }
        }

        public LogWorker()
        {
            mView = new LogWorkerView(this);
        }

        public LogWorker(CentralUnit centralUnit, Tds_Port tds_Port) : this()
        {
            mCentralUnit = centralUnit;
            mPort = tds_Port;
        }

        /// <summary>
        /// Shows the unit's log lines as its link reports them; asks the unit for all of them.
        /// </summary>
        public void StartDownLoadLive()
        {
            mView.Header = mCentralUnit.mName + " (live)";
            mPort.LogReport += new LogReportEventHandler(Port_LogReport);
            mPort.FunctionLog(255, 255);
        }

        public void StopDownloadLive()
        {
            mPort.LogReport -= new LogReportEventHandler(Port_LogReport);
        }

        /// <summary>
        /// A live line is "milliseconds since 1970 UTC;message"; it is shown with the local time.
        /// </summary>
        private void Port_LogReport(string text)
        {
            string line = text;
            int i = text.IndexOf(';');
            long ms;
            if (i > 0 && long.TryParse(text.Substring(0, i), out ms))
            {
                DateTime time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(ms);
                line = time.ToLocalTime().ToLongTimeString() + "    " + text.Substring(i + 1);
            }
            mView.AddLines(new string[] { line }, null);
        }

        /// <summary>
        /// Downloads the unit's log files (over SFTP, as the unit's files are reached) in the
        /// background and shows their lines.
        /// </summary>
        public void StartDownloadCentralLogs(CentralUnit centralUnit)
        {
            mCentralUnit = centralUnit;
            mView.Header = centralUnit.mName + " (logs)";
            Thread thread = new Thread(delegate ()
            {
                List<string> lines = new List<string>();
                try
                {
                    using (SftpClient sftp = OpenSftp(centralUnit))
                    {
                        foreach (ISftpFile file in sftp.ListDirectory(UNIT_LOGS))
                        {
                            if (file.IsRegularFile)
                            {
                                lines.Add("--- " + file.Name);
                                lines.AddRange(sftp.ReadAllLines(file.FullName));
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    lines.Add(e.Message);
                }
                mView.AddLines(lines, centralUnit.mName + " (logs)");
            });
            thread.Name = "Download central unit logs";
            thread.IsBackground = true;
            thread.Start();
        }

        private static SftpClient OpenSftp(CentralUnit centralUnit)
        {
            List<PrivateKeyFile> keys = new List<PrivateKeyFile>();
            string ssh = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".ssh");
            foreach (string name in new[] { "id_ed25519", "id_ecdsa", "id_rsa" })
            {
                if (File.Exists(Path.Combine(ssh, name)))
                {
                    keys.Add(new PrivateKeyFile(Path.Combine(ssh, name)));
                }
            }
            ConnectionInfo info = new ConnectionInfo(centralUnit.mIpAdres, centralUnit.mPortNr + 2, "root", new PrivateKeyAuthenticationMethod("root", keys.ToArray()));
            info.Timeout = TimeSpan.FromSeconds(10);
            SftpClient sftp = new SftpClient(info);
            sftp.Connect();
            return sftp;
        }

        /// <summary>
        /// Shows log files the user picks: text files, or zips of them.
        /// </summary>
        public void StartDownloadFiles()
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = "Logs (*.zip;*.log;*.txt)|*.zip;*.log;*.txt|All files (*.*)|*.*";
                ofd.Multiselect = true;
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    ReadFiles(ofd.FileNames, Path.GetFileName(ofd.FileName));
                }
            }
        }

        /// <summary>
        /// Shows every log file of a folder the user picks.
        /// </summary>
        public void StartDownloadDirectory()
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    string[] files = Directory.GetFiles(fbd.SelectedPath);
                    Array.Sort(files);
                    ReadFiles(files, Path.GetFileName(fbd.SelectedPath));
                }
            }
        }

        internal void ReadFiles(string[] files, string header)
        {
            List<string> lines = new List<string>();
            foreach (string file in files)
            {
                try
                {
                    if (file.EndsWith(".zip", StringComparison.OrdinalIgnoreCase))
                    {
                        using (ZipArchive zip = new ZipArchive(File.OpenRead(file), ZipArchiveMode.Read))
                        {
                            foreach (ZipArchiveEntry entry in zip.Entries)
                            {
                                lines.Add("--- " + Path.GetFileName(file) + ": " + entry.FullName);
                                using (StreamReader reader = new StreamReader(entry.Open()))
                                {
                                    string line;
                                    while ((line = reader.ReadLine()) != null)
                                    {
                                        lines.Add(line);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        lines.Add("--- " + Path.GetFileName(file));
                        lines.AddRange(File.ReadAllLines(file));
                    }
                }
                catch (Exception e)
                {
                    lines.Add(Path.GetFileName(file) + ": " + e.Message);
                }
            }
            mView.AddLines(lines, header);
        }
    }
}
