using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace be.cyladex.mjpg
{
    /// <summary>
    /// Raised when the address of the camera is longer than the touch screens can keep.
    /// </summary>
    public delegate void LargeUrlHandler();

    /// <summary>
    /// Raised when a picture of the camera is larger than the touch screens can take.
    /// </summary>
    public delegate void LargeImageHandler();

    /// <summary>
    /// Shows the video of an IP camera over HTTP, to test its settings. With the MJPEG codec the
    /// camera keeps one response open and sends each picture as a part of a
    /// multipart/x-mixed-replace body; with the still image codec every request returns one JPEG
    /// picture, asked for again each second. A user name sends basic authentication. A failed
    /// connection is shown below the picture and tried again until the window is closed.
    /// </summary>
    public class Camera : Form
    {
        public const int CODEC_STILL = 0;
        public const int CODEC_MJPEG = 1;

        /// <summary>
        /// The path and query of the address go to the touch screens in two records of 100 bytes.
        /// </summary>
        public const int MAX_URL_LENGTH = 200;

        /// <summary>
        /// The largest picture in bytes that the touch screens take.
        /// </summary>
        public const int MAX_IMAGE_SIZE = 65535;

        private const int RETRY_INTERVAL = 1000;
        private const int TIMEOUT = 5000;

        public event LargeUrlHandler LargeUrlEvent;
        public event LargeImageHandler LargeImageEvent;

        private string mUrl = "";
        private string mUserName = "";
        private string mPassWord = "";
        private int mCodec;
        private Thread mReader;
        private volatile bool mStop;
        private volatile WebResponse mResponse;
        private bool mLargeImageReported;

        private PictureBox picVideo;
        private Label lblStatus;

        public Camera()
        {
            InitializeComponent();
        }

        public void setCamera(string url, string userName, string passWord, int codec)
        {
            mUrl = url ?? "";
            mUserName = userName ?? "";
            mPassWord = passWord ?? "";
            mCodec = codec;
            Text = mUrl;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (IsUrlTooLarge(mUrl) && LargeUrlEvent != null)
            {
                LargeUrlEvent();
            }
            lblStatus.Text = "Connecting to " + mUrl;
            mReader = new Thread(ReadLoop);
            mReader.IsBackground = true;
            mReader.Start();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            StopReading();
            base.OnFormClosing(e);
        }

        /// <summary>
        /// True when the path and query of the address do not fit in the screen records.
        /// </summary>
        internal static bool IsUrlTooLarge(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                return false;
            }
            return Encoding.ASCII.GetByteCount(uri.PathAndQuery.TrimStart('/')) > MAX_URL_LENGTH;
        }

        private void ReadLoop()
        {
            while (!mStop)
            {
                try
                {
                    ReadFrames(ShowFrame);
                }
                catch (Exception ex)
                {
                    if (!mStop)
                    {
                        ShowStatus(ex.Message);
                    }
                }
                if (!mStop)
                {
                    Thread.Sleep(RETRY_INTERVAL);
                }
            }
        }

        /// <summary>
        /// Makes one request and hands each picture it returns to show: all the parts of an MJPEG
        /// response until it ends or reading stops, or the one picture of a still image. Returns
        /// the number of pictures read.
        /// </summary>
        internal int ReadFrames(Action<byte[]> show)
        {
            int count = 0;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(mUrl);
            request.Timeout = TIMEOUT;
            request.ReadWriteTimeout = TIMEOUT;
            if (mUserName.Length > 0)
            {
                string credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(mUserName + ":" + mPassWord));
                request.Headers[HttpRequestHeader.Authorization] = "Basic " + credentials;
            }
            using (WebResponse response = request.GetResponse())
            {
                mResponse = response;
                Stream stream = response.GetResponseStream();
                if (mCodec == CODEC_MJPEG)
                {
                    byte[] frame;
                    while (!mStop && (frame = ReadPart(stream)) != null)
                    {
                        show(frame);
                        count++;
                    }
                }
                else
                {
                    MemoryStream picture = new MemoryStream();
                    stream.CopyTo(picture);
                    show(picture.ToArray());
                    count++;
                }
                mResponse = null;
            }
            return count;
        }

        /// <summary>
        /// Stops the reading thread; a response it waits on is closed.
        /// </summary>
        internal void StopReading()
        {
            mStop = true;
            WebResponse response = mResponse;
            if (response != null)
            {
                try
                {
                    response.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Reads the next part of a multipart body: up to a boundary line ("--..."), its headers
        /// and the picture. The picture is Content-Length bytes long, or, without that header,
        /// runs to the JPEG end marker. Null at the end of the stream.
        /// </summary>
        internal static byte[] ReadPart(Stream stream)
        {
            string line;
            do
            {
                line = ReadLine(stream);
                if (line == null)
                {
                    return null;
                }
            } while (!line.StartsWith("--"));

            int length = -1;
            while ((line = ReadLine(stream)) != null && line.Length > 0)
            {
                int colon = line.IndexOf(':');
                if (colon > 0 && line.Substring(0, colon).Trim().Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
                {
                    int.TryParse(line.Substring(colon + 1).Trim(), out length);
                }
            }
            if (line == null)
            {
                return null;
            }
            return length >= 0 ? ReadExactly(stream, length) : ReadToJpegEnd(stream);
        }

        private static string ReadLine(Stream stream)
        {
            StringBuilder line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) != -1)
            {
                if (b == '\n')
                {
                    return line.ToString().TrimEnd('\r');
                }
                line.Append((char)b);
            }
            return line.Length > 0 ? line.ToString() : null;
        }

        private static byte[] ReadExactly(Stream stream, int length)
        {
            byte[] data = new byte[length];
            int read = 0;
            while (read < length)
            {
                int n = stream.Read(data, read, length - read);
                if (n <= 0)
                {
                    return null;
                }
                read += n;
            }
            return data;
        }

        private static byte[] ReadToJpegEnd(Stream stream)
        {
            MemoryStream data = new MemoryStream();
            int previous = -1, b;
            while ((b = stream.ReadByte()) != -1)
            {
                data.WriteByte((byte)b);
                if (previous == 0xFF && b == 0xD9)
                {
                    return data.ToArray();
                }
                previous = b;
            }
            return null;
        }

        private void ShowFrame(byte[] frame)
        {
            Image image;
            try
            {
                using (MemoryStream ms = new MemoryStream(frame))
                using (Image decoded = Image.FromStream(ms))
                {
                    image = new Bitmap(decoded);
                }
            }
            catch (ArgumentException)
            {
                ShowStatus("The camera sent a picture that is no JPEG image.");
                return;
            }
            bool large = frame.Length > MAX_IMAGE_SIZE && !mLargeImageReported;
            mLargeImageReported |= large;
            RunOnForm(delegate
            {
                Image old = picVideo.Image;
                picVideo.Image = image;
                if (old != null)
                {
                    old.Dispose();
                }
                lblStatus.Text = image.Width + " x " + image.Height + ", " + frame.Length + " bytes";
                if (large && LargeImageEvent != null)
                {
                    LargeImageEvent();
                }
            });
        }

        private void ShowStatus(string text)
        {
            RunOnForm(delegate { lblStatus.Text = text; });
        }

        private void RunOnForm(MethodInvoker action)
        {
            if (mStop || IsDisposed || !IsHandleCreated)
            {
                return;
            }
            try
            {
                BeginInvoke(action);
            }
            catch (InvalidOperationException)
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                StopReading();
                if (picVideo.Image != null)
                {
                    picVideo.Image.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.picVideo = new PictureBox();
            this.lblStatus = new Label();
            this.SuspendLayout();
            this.picVideo.BackColor = Color.Black;
            this.picVideo.Dock = DockStyle.Fill;
            this.picVideo.SizeMode = PictureBoxSizeMode.Zoom;
            this.lblStatus.Dock = DockStyle.Bottom;
            this.lblStatus.Height = 20;
            this.lblStatus.TextAlign = ContentAlignment.MiddleLeft;
            this.Controls.Add(this.picVideo);
            this.Controls.Add(this.lblStatus);
            this.ClientSize = new Size(640, 500);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
