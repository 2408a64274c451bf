using System;
using System.Collections.Concurrent;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using be.cyladex.communication.socket;
using CentralUnitStandIn;
using Xunit;

namespace Belvevik.Tests
{
	public class CentralUnitLinkTests
	{
		// Tds_Port against the stand-in unit on a free loopback port: the handshake signed as the
		// program signs it, the keep-alive that activates the link, then a function set and read
		// back through the unit's encrypted reports.
		[Fact]
		public void AFunctionSetOnTheUnitIsReadBack()
		{
			string files = Path.Combine(Path.GetTempPath(), "cu-" + Guid.NewGuid().ToString("N"));
			var server = new FrameServer(new UnitState(files, "000000021"), 0);
			server.Start();
			var tds = new Tds_Port("127.0.0.1", server.Port, "000000021", true);
			var reports = new BlockingCollection<int[]>();
			tds.DataReport += text =>
			{
				using (SHA1 sha = SHA1.Create())
				{
					tds.signstr = Convert.ToBase64String(sha.ComputeHash(text));
				}
			};
			tds.ExtReport += (cen, fnc, ld, err, data) => reports.Add(new[] { cen, fnc, ld, err, data[0] });
			try
			{
				Assert.True(tds.Connect());
				for (int i = 0; i < 50 && !tds.mActivated; i++)
				{
					Thread.Sleep(100);
					tds.KeepAlive();
				}
				Assert.True(tds.mActivated, File.Exists(Path.Combine(files, "cyladex/logs/unit.log")) ? File.ReadAllText(Path.Combine(files, "cyladex/logs/unit.log")) : "no log");

				Assert.Equal(0, tds.FunctionSet(1, 4, 300, 77));
				int[] report;
				Assert.True(reports.TryTake(out report, 5000));
				Assert.Equal(new[] { 1, 4, 300, 1, 77 }, report);

				Assert.Equal(0, tds.FunctionGet(1, 4, 300));
				Assert.True(reports.TryTake(out report, 5000));
				Assert.Equal(new[] { 1, 4, 300, 1, 77 }, report);
			}
			finally
			{
				tds.Close();
				Directory.Delete(files, true);
			}
		}
	}
}
