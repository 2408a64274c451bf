// Stand-in for the IP camera of a video door phone, which can't be had here: a small HTTP server
// on 127.0.0.1 that serves a few generated JPEG frames, so that the "test video" of the IP camera
// editor (be.cyladex.mjpg.Camera) has something to show.
//   GET /video.mjpg  the frames one after the other as multipart/x-mixed-replace (the MJPEG codec)
//   GET /image.jpg   the current frame as one JPEG picture (the still image codec)
// Usage: Camera.exe [port] [user:password]   (port 8090 by default; with user:password every
// request needs that basic authentication, else it gets 401).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace CameraStandIn
{
    public static class Program
    {
        private const string BOUNDARY = "frame";
        private const int FRAME_COUNT = 4;
        private const int FRAME_INTERVAL = 200;

        private static byte[][] mFrames;
        private static string mCredentials;

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
            if (args.Length > 1)
            {
                mCredentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(args[1]));
            }
            mFrames = new byte[FRAME_COUNT][];
            for (int i = 0; i < FRAME_COUNT; i++)
            {
                mFrames[i] = MakeFrame(i);
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("Stand-in camera on http://127.0.0.1:" + port + "/video.mjpg and /image.jpg");
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Thread thread = new Thread(() => Serve(client));
                thread.IsBackground = true;
                thread.Start();
            }
        }

        /// <summary>
        /// A test picture: a coloured field with a bar whose place shows the frame number.
        /// </summary>
        private static byte[] MakeFrame(int number)
        {
            Color[] colours = { Color.SteelBlue, Color.SeaGreen, Color.DarkOrange, Color.Firebrick };
            using (Bitmap bitmap = new Bitmap(320, 240))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (MemoryStream jpeg = new MemoryStream())
            {
                g.Clear(colours[number % colours.Length]);
                g.FillRectangle(Brushes.White, 20 + number * 70, 90, 60, 60);
                g.DrawRectangle(Pens.Black, 0, 0, 319, 239);
                bitmap.Save(jpeg, ImageFormat.Jpeg);
                return jpeg.ToArray();
            }
        }

        private static void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    string path = null, authorization = null, line;
                    while ((line = ReadLine(stream)) != null && line.Length > 0)
                    {
                        if (path == null)
                        {
                            string[] parts = line.Split(' ');
                            // Only the path is taken from the request line. The method is not
                            // checked, so a HEAD request gets the full body here, where HTTP
                            // servers send none for HEAD.
                            path = parts.Length > 1 ? parts[1] : "/";
                        }
                        else if (line.StartsWith("Authorization:", StringComparison.OrdinalIgnoreCase))
                        {
                            authorization = line.Substring(14).Trim();
                        }
                    }
                    if (path == null)
                    {
                        return;
                    }
                    Console.WriteLine("GET " + path);
                    // The header is compared exactly, so a scheme written as "basic" or with extra
                    // spaces before the token gets 401 in this stub, though HTTP accepts the
                    // scheme name in any case.
                    if (mCredentials != null && authorization != "Basic " + mCredentials)
                    {
                        Write(stream, "HTTP/1.0 401 Unauthorized\r\nWWW-Authenticate: Basic realm=\"camera\"\r\nContent-Length: 0\r\n\r\n");
                    }
                    else if (path.StartsWith("/video.mjpg"))
                    {
                        Write(stream, "HTTP/1.0 200 OK\r\nContent-Type: multipart/x-mixed-replace; boundary=" + BOUNDARY + "\r\nCache-Control: no-cache\r\n\r\n");
                        for (int i = 0; ; i = (i + 1) % FRAME_COUNT)
                        {
                            Write(stream, "--" + BOUNDARY + "\r\nContent-Type: image/jpeg\r\nContent-Length: " + mFrames[i].Length + "\r\n\r\n");
                            stream.Write(mFrames[i], 0, mFrames[i].Length);
                            Write(stream, "\r\n");
                            Thread.Sleep(FRAME_INTERVAL);
                        }
                    }
                    else if (path.StartsWith("/image.jpg"))
                    {
                        byte[] frame = mFrames[DateTime.Now.Second % FRAME_COUNT];
                        Write(stream, "HTTP/1.0 200 OK\r\nContent-Type: image/jpeg\r\nContent-Length: " + frame.Length + "\r\n\r\n");
                        stream.Write(frame, 0, frame.Length);
                    }
                    else
                    {
                        Write(stream, "HTTP/1.0 404 Not Found\r\nContent-Length: 0\r\n\r\n");
                    }
                }
                catch (IOException)
                {
                    // the viewer closed the connection
                }
            }
        }

        private static string ReadLine(Stream stream)
        {
            StringBuilder line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) != -1 && b != '\n')
            {
                line.Append((char)b);
            }
            return b == -1 && line.Length == 0 ? null : line.ToString().TrimEnd('\r');
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
