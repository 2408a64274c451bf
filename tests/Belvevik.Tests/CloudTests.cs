using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using be.cyladex.belvevik.Classes.cloud;
using be.cyladex.belvevik.Classes.cloud.rest;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using CloudStandIn;
using CloudInstallation = be.cyladex.belvevik.Classes.cloud.Installation;
using Xunit;

namespace Belvevik.Tests
{
	[Collection("ClsGlb settings")]
	public class CloudTests : IDisposable
	{
		private readonly CloudService mCloud;
		private readonly string mOldUrl = ClsGlb.CloudUrl;

		// The stand-in cloud (stubs/Cloud) on a free port of 127.0.0.1, knowing one account; the
		// client reaches it through the CloudUrl setting.
		public CloudTests()
		{
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			mCloud = new CloudService(port, new Dictionary<string, string> { { "installer@example.com", "secret" } });
			mCloud.Start();
			ClsGlb.CloudUrl = "http://127.0.0.1:" + port + "/";
		}

		public void Dispose()
		{
			mCloud.Dispose();
			ClsGlb.CloudUrl = mOldUrl;
		}

		// Starts a request and waits for the event it raises; returns the event's sender. (The
		// handler stays subscribed, so its event is not disposed.)
		private static object Finish(Action<HttpRequestFinishedHandler> subscribe, Action request, out RequestData result)
		{
			object sender = null;
			RequestData data = null;
			ManualResetEvent done = new ManualResetEvent(false);
			subscribe((s, e) => { sender = s; data = e.RequestData; done.Set(); });
			request();
			Assert.True(done.WaitOne(30000), "no answer from the cloud");
			result = data;
			return sender;
		}

		[Fact]
		public void KnownCredentialsAreAcceptedAndOthersRefused()
		{
			CloudRestClient client = new CloudRestClient();
			RequestData result;

			client.SetCredentials(new NetworkCredential("installer@example.com", "secret"));
			Finish(h => client.CredentialsCheckFinished += h, client.VerifyCredentials, out result);
			Assert.True(client.CredentialsVerified);

			client.SetCredentials(new NetworkCredential("installer@example.com", "guess"));
			Finish(h => client.CredentialsCheckFinished += h, client.VerifyCredentials, out result);
			Assert.False(client.CredentialsVerified);
			Assert.Equal(WebExceptionStatus.ProtocolError, result.ExceptionStatus);
			Assert.Equal(HttpStatusCode.Unauthorized, result.HttpStatus);
		}

		// An installation added with the project's central units is found again under the
		// identifier the cloud gave it, with the units' numbers and serial numbers.
		[Fact]
		public void AnAddedInstallationIsFoundWithItsCentralUnits()
		{
			CloudRestClient client = new CloudRestClient();
			client.SetCredentials(new NetworkCredential("installer@example.com", "secret"));
			List<CentralUnit> units = new List<CentralUnit>
			{
				new CentralUnit(1, 3, "Ground floor", "000000021", "", "", 55955, 0),
				new CentralUnit(2, 3, "First floor", "000000022", "", "", 55955, 0)
			};
			RequestData result;

			CloudInstallation added = (CloudInstallation)Finish(h => client.InstallationAddFinished += h, () => client.AddInstallation("Home", units), out result);
			Assert.NotEqual(0, added.InstallationId);

			object found = Finish(h => client.IntallationVerifyFinished += h, () => client.VerifyInstallation(added.InstallationId), out result);
			Assert.Equal(WebExceptionStatus.Success, result.ExceptionStatus);
			CloudInstallation installation = Assert.IsType<CloudInstallation>(found);
			Assert.Equal("Home", installation.Name);
			Assert.Equal(new byte[] { 1, 2 }, installation.CentralUnits.ConvertAll(cu => cu.mNr));
			Assert.Equal(new[] { "000000021", "000000022" }, installation.CentralUnits.ConvertAll(cu => cu.mSerialNr));

			Finish(h => client.IntallationVerifyFinished += h, () => client.VerifyInstallation(added.InstallationId + 1), out result);
			Assert.Equal(HttpStatusCode.NotFound, result.HttpStatus);
		}
	}
}
