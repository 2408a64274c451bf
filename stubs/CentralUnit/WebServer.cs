// The stand-in central unit's web server on port P+4 (127.0.0.1): GET of a file of the unit's
// httpdir (FILES/cyladex/httpdir), such as version.txt that NbtVersionReader reads; 404 otherwise.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace CentralUnitStandIn
{
	internal class WebServer
	{
		private readonly UnitState mState;
		private readonly TcpListener mListener;

		public WebServer(UnitState state, int port)
		{
			mState = state;
			mListener = new TcpListener(IPAddress.Loopback, port);
		}

		public void Start()
		{
			mListener.Start();
			Thread t = new Thread(() =>
			{
				while (true)
				{
					TcpClient client = mListener.AcceptTcpClient();
					ThreadPool.QueueUserWorkItem(_ => Serve(client));
				}
			});
			t.IsBackground = true;
			t.Start();
		}

		private void Serve(TcpClient client)
		{
			try
			{
				using (client)
				{
					NetworkStream stream = client.GetStream();
					StreamReader reader = new StreamReader(stream, Encoding.ASCII);
					string[] request = (reader.ReadLine() ?? "").Split(' ');
					string line;
					while (!string.IsNullOrEmpty(line = reader.ReadLine()))
					{
					}
					string path = request.Length > 1 ? Uri.UnescapeDataString(request[1].Split('?')[0]) : "/";
					string httpdir = mState.PathOf("cyladex/httpdir");
					string file = Path.GetFullPath(Path.Combine(httpdir, path.TrimStart('/')));
					byte[] body;
					string status;
					if (request[0] == "GET" && file.StartsWith(httpdir) && File.Exists(file))
					{
						body = File.ReadAllBytes(file);
						status = "200 OK";
					}
					else
					{
						body = Encoding.ASCII.GetBytes("not found");
						status = "404 Not Found";
					}
					byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 " + status + "\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
					stream.Write(head, 0, head.Length);
					stream.Write(body, 0, body.Length);
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
