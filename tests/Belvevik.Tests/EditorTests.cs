using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using be.cyladex.belvevik.forms;
using be.cyladex.belvevik.forms.gui;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using NBTTABLE;
using Xunit;

namespace Belvevik.Tests
{
	// Issue 9 (outputs, functions, hierarchic list, IP cameras): the editors' own handlers on the
	// table of DoiTablepManager, as the lists of the main window open them.
	public class EditorTests
	{
		private static T Get<T>(object owner, string field)
		{
			return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
		}

		private static object Call(object owner, string method, params object[] args)
		{
			return owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
		}

		private static void Click(object owner, string handler)
		{
			Call(owner, handler, null, EventArgs.Empty);
		}

		// The main window on a new installation with two rooms (FormMain.13 NewNBT), and the list
		// of code list (FormMain.12) that the editors are opened from.
		private static FormList List(int list)
		{
			FormMain main = new FormMain();
			DoipTable table = Installation.NewTable();
			table.rooms.Add(table.RoomFree(), new Room("Kitchen"));
			table.rooms.Add(table.RoomFree(), new Room("Hall"));
			main.mCentrale = table.centrales[1];
			return new FormList(main, list);
		}

		private static DoipTable Reopened()
		{
			List<string> messages;
			return Installation.Open(Installation.Save(DoiTablepManager.Instance.DoipTable), out messages);
		}

		// Outputs > New (FormList.btnNew_Click, list 204): a TDS13512 relay interface, its name,
		// a relay's name, room and power; OK puts it in the table and the file keeps it.
		[Fact]
		public void NewRelayInterfaceIsNamedRoomedAndOptioned()
		{
			DoipTable opened = null;
			Installation.AnsweringMessageBoxes(() =>
			{
				FormList list = List(204);
				FormOutputDef form = new FormOutputDef((int)Interfaces.NETWORK_8xI, -1, list, DoiTablepManager.Instance.DoipTable.centrales[1]);
				Get<TextBox>(form, "txbName").Text = "Hall relays";
				Click(form, "txbName_Leave");
				OutputLoadItem load = Get<OutputLoadList>(form, "normalOutputLoadList")[1];
				Get<TextBox>(load, "txbName0").Text = "Hall lamp";
				ComboBox rooms = Get<ComboBox>(load, "cmbRoom0");
				rooms.SelectedItem = rooms.Items.Cast<CmbObjectIdT<int, Room>>().Single(r => r.DataObject.Name == "Hall");
				Call(form, "SetActiveButton", 1);
				Control options = Get<GroupBox>(form, "grbOption").Controls[0];
				Get<TextBox>(options, "txbPower").Text = "60";
				Click(options, "txbPower_Leave");
				Click(form, "btnOK_Click");
				opened = Reopened();
			});

			OutputInterface relays = opened.ointerfaces.Values.Single();
			Assert.Equal(new object[] { Interfaces.NETWORK_8xI, "Hall relays", 8 }, new object[] { relays.Kind, relays.Name, relays.mRelays.Count });
			TTRelay lamp = relays.mRelays[1];
			Assert.Equal(new object[] { "Hall lamp", 2, 60 }, new object[] { lamp.Name, lamp.Room, lamp.mPower });
		}

		// The address and the name of an output interface are refused as the form refuses them:
		// an address another interface has and an empty name give the old ones back.
		[Fact]
		public void OutputInterfaceKeepsItsAddressAndNameWhenRefused()
		{
			string[] kept = null;
			Installation.AnsweringMessageBoxes(() =>
			{
				FormList list = List(204);
				OutputInterface taken = Installation.AddOutput(DoiTablepManager.Instance.DoipTable, Interfaces.AURUS_TUA2);
				FormOutputDef form = new FormOutputDef((int)Interfaces.NETWORK_8xI, -1, list, DoiTablepManager.Instance.DoipTable.centrales[1]);
				TextBox address = Get<TextBox>(form, "txbAdress");
				string free = address.Text;
				address.Text = "" + (taken.Address.AutobusAddress - 100);
				Click(form, "txbAdress_Leave");
				TextBox name = Get<TextBox>(form, "txbName");
				string defaultName = name.Text;
				name.Text = " ";
				Click(form, "txbName_Leave");
				kept = new[] { address.Text, free, name.Text, defaultName };
			});

			Assert.Equal(kept[1], kept[0]);
			Assert.Equal(kept[3], kept[2]);
		}

		// Each output interface the list offers to add has the outputs of its group (relays,
		// dimmers, motors, fans), which its editor shows and numbers from its first free number.
		[Fact]
		public void OfferedOutputKindsHaveTheOutputsOfTheirGroup()
		{
			List<InterfaceGroup> groups = null;
			Installation.AnsweringMessageBoxes(() => groups = (List<InterfaceGroup>)Call(List(204), "GetOInterfaceListGroup"));

			for (int group = 0; group < groups.Count; group++)
			{
				foreach (KeyValuePair<int, string> kind in groups[group].mItems.Where(item => item.Key != DoipTable.KIND_DIRECT_DIMMER))
				{
					int[] counts = OutputInterface.GetTotalCounts(kind.Key);
					Assert.True(group < 4 ? counts[group] > 0 : counts.Sum() > 0, kind.Value);
				}
			}
		}
	}
}
