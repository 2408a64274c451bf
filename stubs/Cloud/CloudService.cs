// The stand-in cloud service (see Program.cs): HTTP on 127.0.0.1, JSON, basic authentication on
// every request.
//   GET  /api/user                 200 {"userName": ...}
//   GET  /api/installations/ID     200 the installation, 404 unknown, 403 another user's
//   POST /api/installations        201 the installation with its new installationId
//                                  (body: {"name": ..., "centralUnits": [...]}, 400 without name)
// Any request without known credentials gets 401. Installations are kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CloudStandIn
{
	internal sealed class CloudService : IDisposable
	{
		private readonly HttpListener mListener = new HttpListener();
		private readonly IDictionary<string, string> mAccounts;
		private readonly Dictionary<long, JObject> mInstallations = new Dictionary<long, JObject>();
		private readonly Dictionary<long, string> mOwners = new Dictionary<long, string>();
		private long mNextId = 1001;

		internal CloudService(int port, IDictionary<string, string> accounts)
		{
			mAccounts = accounts;
			mListener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		}

		internal void Start()
		{
			mListener.Start();
			Thread thread = new Thread(Run);
			thread.IsBackground = true;
			thread.Start();
		}

		public void Dispose()
		{
			mListener.Close();
		}

		private void Run()
		{
			while (mListener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = mListener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				try
				{
					Handle(context);
				}
				catch (Exception ex)
				{
					Console.Error.WriteLine(ex.Message);
					Reply(context, 500, null);
				}
			}
		}

		/// <summary>
		/// The account of the request's basic credentials, or null when they are missing or
		/// unknown.
		/// </summary>
		private string Authenticate(HttpListenerRequest request)
		{
			string header = request.Headers["Authorization"];
			if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
			{
				return null;
			}
			string pair;
			try
			{
				pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
			}
			catch (FormatException)
			{
				return null;
			}
			int colon = pair.IndexOf(':');
			string password;
			if (colon <= 0 || !mAccounts.TryGetValue(pair.Substring(0, colon), out password) || password != pair.Substring(colon + 1))
			{
				return null;
			}
			return pair.Substring(0, colon);
		}

		private void Handle(HttpListenerContext context)
		{
			string user = Authenticate(context.Request);
			if (user == null)
			{
				context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"cloud\"");
				Reply(context, 401, null);
				return;
			}
			string path = context.Request.Url.AbsolutePath.TrimEnd('/');
			string method = context.Request.HttpMethod;
			long id;
			lock (mInstallations)
			{
				if (method == "GET" && path == "/api/user")
				{
					Reply(context, 200, new JObject(new JProperty("userName", user)));
				}
				else if (method == "GET" && path.StartsWith("/api/installations/") && long.TryParse(path.Substring(19), out id))
				{
					if (!mInstallations.ContainsKey(id))
					{
						Reply(context, 404, null);
					}
					else if (!string.Equals(mOwners[id], user, StringComparison.OrdinalIgnoreCase))
					{
						Reply(context, 403, null);
					}
					else
					{
						Reply(context, 200, mInstallations[id]);
					}
				}
				else if (method == "POST" && path == "/api/installations")
				{
					JObject installation;
					using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
					{
						try
						{
							installation = JObject.Parse(reader.ReadToEnd());
						}
						catch (JsonException)
						{
							installation = null;
						}
					}
					if (installation == null || string.IsNullOrEmpty((string)installation["name"]))
					{
						Reply(context, 400, null);
						return;
					}
					id = mNextId++;
					installation["installationId"] = id;
					if (installation["centralUnits"] == null)
					{
						installation["centralUnits"] = new JArray();
					}
					mInstallations[id] = installation;
					mOwners[id] = user;
					Reply(context, 201, installation);
				}
				else
				{
					Reply(context, 404, null);
				}
			}
		}

		private static void Reply(HttpListenerContext context, int status, JObject body)
		{
			context.Response.StatusCode = status;
			byte[] bytes = Encoding.UTF8.GetBytes(body == null ? "" : body.ToString(Formatting.None));
			context.Response.ContentType = "application/json";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}
}
