using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using be.cyladex.DaliConfigurator;
using Xunit;

namespace Belvevik.Tests
{
	public class DaliAddressingTests
	{
		private static object Call(UcDaliAddressing control, string method, params object[] args)
		{
			return typeof(UcDaliAddressing).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, args);
		}

		private static T Field<T>(UcDaliAddressing control, string field)
		{
			return (T)typeof(UcDaliAddressing).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);
		}

		// Runs a discovery as the Discover button does, one timer step after the other, and
		// returns the short addresses the grid then lists.
		private static int[] Discover(UcDaliAddressing control)
		{
			Call(control, "HidDiscover", false);
			for (int tick = 0; Field<discovery_state>(control, "_discoveryState") != discovery_state.DISCOVERY_IDLE; tick++)
			{
				Assert.True(tick < 2000, "discovery does not end");
				Call(control, "delayTimer_Tick", null, EventArgs.Empty);
			}
			return Field<DataGridView>(control, "_dgvAddressing").Rows.Cast<DataGridViewRow>()
				.Select(row => int.Parse(row.Cells[0].Value.ToString())).ToArray();
		}

		// The stand-in interface (stubs/lib/UsbHid) has one lamp at short address 5 and three
		// without one: discovery keeps the first and gives the others the free addresses 0, 1
		// and 2; a lamp moved to the address typed into the box (one keystroke, 7 over its 0) is
		// found there by the next discovery.
		[Fact]
		public void DiscoveryAddressesTheLampsAndALampCanBeMoved()
		{
			using (UcDaliAddressing control = new UcDaliAddressing())
			{
				Call(control, "UcDaliAddressing_Load", null, EventArgs.Empty);
				Assert.Equal(new[] { 0, 1, 2, 5 }, Discover(control));
				Assert.Equal("Conversion to D.C.", Field<DataGridView>(control, "_dgvAddressing").Rows[3].Cells[1].Value);

				Field<DataGridView>(control, "_dgvAddressing").Rows[0].Selected = true;
				Installation.Type(Field<NumericUpDown>(control, "numericUpDownDeviceAddress"), "7");
				Call(control, "ButtonDeviceAddress_Click", null, EventArgs.Empty);
				Assert.Equal(new[] { 1, 2, 5, 7 }, Discover(control));
			}
		}
	}
}
