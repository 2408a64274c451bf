/*
 * Drives the receive-code dialog FrmRcvCodeDetails as a user would. Edit hooks the form's Shown
 * event to apply the test's changes and press the accept button, then returns GetResult. The first
 * test feeds the dialog's result back into a second dialog to check that the power part is shown
 * again and changed. The second test opens an IP amplifier code whose table covers every byte
 * value.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using be.cyladex.belvevik.albenor.albenor;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtbase.usercontrols;
using Xunit;

namespace Belvevik.Tests
{
	public class RcvCodeDetailsTests
	{
		// Opens the dialog as FrmReceiveCodes does, edits it once shown and presses OK.
		private static SerialReceiveCode Edit(SerialReceiveCode code, SerialTypeAV device, Action<FrmRcvCodeDetails> edit)
		{
			// A failing edit is kept here and the form closed, so ShowDialog returns and
			// Assert.Null reports the failure.
			Exception error = null;
			using (FrmRcvCodeDetails form = new FrmRcvCodeDetails(code, device, 1))
			{
				form.Shown += (sender, e) =>
				{
					try
					{
						edit(form);
						form.AcceptButton.PerformClick();
					}
					catch (Exception ex)
					{
						error = ex;
						form.Close();
					}
				};
				DialogResult result = form.ShowDialog();
				Assert.Null(error);
				Assert.Equal(DialogResult.OK, result);
				return form.GetResult();
			}
		}

		private static T Find<T>(Form form, string name) where T : Control
		{
			// Search with children included reaches controls inside tab pages; an unknown name
			// throws on [0].
			return (T)form.Controls.Find(name, true)[0];
		}

		[Fact]
		public void EditingAReceiveCodesPowerPartGivesTheChangedCode()
		{
			SerialTypeAmplifier device = new SerialTypeAmplifier("Amp", CarrierType.RS232);
			SerialReceiveCode created = Edit(new SerialReceiveCode(), device, form =>
			{
				Find<TextBox>(form, "txtDisplayName").Text = "Power state";
				Find<TextBox>(form, "txtSampleCode").Text = "PWR1";
				Find<TabControl>(form, "tabParts").SelectedIndex = 2;
				Find<TTComboBox>(form, "cmbPowerType").SelectedKey = 2;
				Find<TextBox>(form, "txtPowerField1").Text = "R";
				Find<TextBox>(form, "txtPowerOn").Text = "1";
				Find<TextBox>(form, "txtPowerOff").Text = "0";
				// the byte after the start code carries the value: no longer a fixed byte
				Find<Button>(form, "btnShowPower").PerformClick();
				Find<Button>(form, "btnApplyPower").PerformClick();
			});
			string startShown = null;
			SerialReceiveCode edited = Edit(created, device, form =>
			{
				// Read in the second dialog: the start byte "R" saved by the first must come back.
				startShown = Find<TextBox>(form, "txtPowerField1").Text;
				Find<TextBox>(form, "txtPowerOn").Text = "2";
			});

			Assert.Equal("R", startShown);
			Assert.Equal("Power state", edited.GetStringDispName());
			Assert.Equal(Encoding.ASCII.GetBytes("PWR1"), edited.GetSampleCodebytes());
			// The byte after the start code is now variable, so "PWR1" becomes P, W, R, 255.
			Assert.Equal(new byte[] { (byte)'P', (byte)'W', (byte)'R', 255 }, edited.GetStringCodebytes());
			Assert.Equal((byte)'R', edited.GetPwrCodebytes()[2]);
			// The on value typed as "2" is stored from offset 10 as ASCII "02".
			Assert.Equal(Encoding.ASCII.GetBytes("02"), edited.GetPwrCodebytes().Skip(10).ToArray());
			// The first result still holds '1', so editing it again produced a separate code.
			Assert.Equal((byte)'1', created.GetPwrCodebytes()[11]);
		}

		[Fact]
		public void AnIpPowerTableOfEveryByteValueShowsItsCodes()
		{
			// Each byte maps to 255 except '0' (0x30) to 0 and '1' (0x31) to 1, so Off/On should
			// show "0/1".
			byte[] table = Enumerable.Repeat(byte.MaxValue, 256).ToArray();
			table[0x30] = 0;
			table[0x31] = 1;
			SerialReceiveCode code = new SerialReceiveCode("power", "Power", "", "0", "", "", "", "", "", "", "", "256", table);
			string shown = null;
			Exception error = null;
			// The dialog runs on an STA thread; Join's 30-second limit turns a hang into a
			// failure.
			Thread thread = new Thread(() =>
			{
				try
				{
					Edit(code, new SerialTypeAmplifier("Amp", CarrierType.IP), form => shown = Find<TextBox>(form, "txtPowerOff").Text + "/" + Find<TextBox>(form, "txtPowerOn").Text);
				}
				catch (Exception ex)
				{
					error = ex;
				}
			});
			thread.IsBackground = true;
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			Assert.True(thread.Join(30000), "the dialog does not open");
			Assert.Null(error);
			Assert.Equal("0/1", shown);
		}
	}
}
