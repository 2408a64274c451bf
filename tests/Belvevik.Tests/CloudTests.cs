using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using be.cyladex.belvevik.forms.cloud;
using be.cyladex.belvevik.Classes.cloud;
using be.cyladex.belvevik.Classes.cloud.rest;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.usercontrols;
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

		private const BindingFlags ANY = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

		// Shows the form on a window thread and runs the steps there, each once the one before
		// has ended (its condition holds); message boxes shown meanwhile are closed and their
		// texts kept.
		private static void OnWindowThread(Form form, List<string> texts, params Tuple<Action, Func<bool>>[] steps)
		{
			Exception failure = null;
			Thread thread = new Thread(() =>
			{
				int step = -1;
				Stopwatch waited = Stopwatch.StartNew();
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
				timer.Tick += (sender, e) =>
				{
					foreach (Form other in Application.OpenForms)
					{
						if (other != form)
						{
							texts.Add(Installation.MessageOf(other));
							other.Close();
							return;
						}
					}
					try
					{
						if (step >= 0 && !steps[step].Item2() && waited.Elapsed.TotalSeconds < 30)
						{
							return;
						}
						if (++step == steps.Length)
						{
							if (!form.IsDisposed)
							{
								form.Close();
							}
							return;
						}
						steps[step].Item1();
					}
					catch (Exception error)
					{
						failure = error;
						step = steps.Length - 1;
					}
				};
				timer.Start();
				Application.Run(form);
				timer.Stop();
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			Assert.True(thread.Join(120000), "the form does not finish: " + string.Join(" / ", texts));
			Assert.Null(failure);
		}

		private static Tuple<Action, Func<bool>> Step(Action act, Func<bool> ended)
		{
			return Tuple.Create(act, ended);
		}

		// Log in to the cloud: a wrong password is refused with a message and cleared, the form
		// stays; the right one closes it with the client signed in, and the closed form is no
		// longer called for the client's later checks.
		[Fact]
		public void LoginRefusesAWrongPasswordAndClosesOnTheRightOne()
		{
			CloudRestClient client = new CloudRestClient();
			FormLogin form = new FormLogin(client);
			InfoTextBox email = (InfoTextBox)typeof(FormLogin).GetField("infoTextBox1", ANY).GetValue(form);
			InfoTextBox password = (InfoTextBox)typeof(FormLogin).GetField("txbPassword", ANY).GetValue(form);
			MethodInfo login = typeof(FormLogin).GetMethod("btnLogin_Click", ANY);
			List<string> texts = new List<string>();
			string refused = null;

			OnWindowThread(form, texts,
				Step(() =>
				{
					email.Text = "installer@example.com";
					password.Text = "guess";
					login.Invoke(form, new object[] { null, EventArgs.Empty });
				}, () => texts.Count == 1),
				Step(() =>
				{
					refused = form.Visible + " [" + password.Text + "] " + client.CredentialsVerified;
					password.Text = "secret";
					login.Invoke(form, new object[] { null, EventArgs.Empty });
				}, () => !form.Visible));

			Assert.Single(texts);
			Assert.Contains("don't match", texts[0]);
			Assert.Equal("True [] False", refused);
			Assert.True(client.CredentialsVerified);
			Assert.Null(typeof(CloudRestClient).GetField("CredentialsCheckFinished", ANY).GetValue(client));
		}
	}
}
