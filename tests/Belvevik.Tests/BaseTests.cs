using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using be.cyladex.communication.events;
using be.cyladex.communication.socket;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using Protocol.Frames;
using Xunit;

namespace Belvevik.Tests
{
	// The base layer's rules as the file, the lists and the link use them.
	public class BaseTests
	{
		private static string Written(TTFncSet set, char type)
		{
			MemoryStream stream = new MemoryStream();
			StreamWriter writer = new StreamWriter(stream);
			set.WriteToNbt(writer, type);
			writer.Flush();
			return Encoding.UTF8.GetString(stream.ToArray()).TrimEnd('\r', '\n');
		}

		// A function set line is read from its tab-separated fields and written back the same,
		// also where reading maps the fields (a step function's action goes into the level).
		[Theory]
		[InlineData("\tf\t2\t1\t12\t2\t60\t0\tFalse\t1\t2")]
		[InlineData("\tc\t118\t1\t3\t7\t255\t0\tTrue")]
		[InlineData("\tf\t30\t0\t0\t7\t255\t0\tFalse")]
		public void FunctionSetLineIsReadAndWrittenBack(string line)
		{
			TTFncSet set = new TTFncSet(line.Split('\t'));

			Assert.Equal(line, Written(set, line[1]));
		}

		[Fact]
		public void FunctionSetReadsItsFields()
		{
			TTFncSet set = new TTFncSet("\tf\t2\t1\t12\t2\t60\t5\tFalse\t1\t2".Split('\t'));

			Assert.Equal(new object[] { (byte)2, (byte)1, (short)12, (byte)2, (byte)60, (byte)5 },
				new object[] { set.mFnc, set.mCentrale, set.Load, set.Act, set.Lvl, set.mOpt });
			Assert.Equal(new byte[] { 1, 2 }, set.mData);
			Assert.Equal(0, new TTFncSet("\tf\tnot a number".Split('\t')).mFnc);
		}

		[Fact]
		public void AddressesSortByCentralUnitFunctionAndNumber()
		{
			SortedList<TTAdres, string> list = new SortedList<TTAdres, string>();
			list.Add(new TTAdres(2, 1, 1), "c");
			list.Add(new TTAdres(1, 8, 3), "b");
			list.Add(new TTAdres(1, 2, 300), "a");
			list.Add(new TTAdres(1, 8, -1), "a2");

			Assert.Equal(new[] { "a", "a2", "b", "c" }, list.Values);
			Assert.True(list.ContainsKey(new TTAdres(1, 8, 3)));
		}

		[Fact]
		public void ComboBoxSelectsByTheKeyOfItsItems()
		{
			TTComboBox box = new TTComboBox();
			box.AddItem(5, "Kitchen");
			box.AddItem(9, "Hall");
			Assert.Equal(-1, box.SelectedKey);

			box.SelectedIndex = 1;
			Assert.Equal(9, box.SelectedKey);
			box.SelectedKey = 5;
			Assert.Equal("Kitchen", box.SelectedItem.ToString());
			box.SelectedKey = 7;
			Assert.Equal(-1, box.SelectedKey);
		}

		// A frame of 250 bytes or more carries its length in two bytes after 255, the high byte
		// first, as NumberHelper writes a short.
		[Fact]
		public void LongFrameCarriesItsLengthHighByteFirst()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Tds_Port tds = new Tds_Port("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, "1234", true);
			Assert.True(tds.Connect());
			using (TcpClient unit = listener.AcceptTcpClient())
			{
				NetworkStream stream = unit.GetStream();
				stream.ReadTimeout = 5000;
				byte[] stamp = { 0, 0, 0, 0 };
				LinkTests.Send(stream, LinkTests.Frame((byte)FrameCommand.SERVER_TIMESTAMP, stamp));
				LinkTests.ReadFrame(stream, 0);
				LinkTests.Send(stream, LinkTests.Frame((byte)FrameCommand.KEEP_ALIVE_REPLY, new byte[0]));
				for (int i = 0; i < 50 && !tds.mActivated; i++)
				{
					Thread.Sleep(20);
				}

				Assert.Equal(0, tds.InterfaceMessage(1, 1, 101, Enumerable.Repeat((byte)7, 300).ToArray()));
				byte[] head = new byte[4];
				Assert.Equal(4, stream.Read(head, 0, 4));
				Assert.Equal(new byte[] { 2, 255 }, head.Take(2));
				Assert.Equal(308, NumberHelper.BytesToShort(head, 2));
				Assert.Equal(new byte[] { 1, 52 }, head.Skip(2));
			}
			tds.Close();
			listener.Stop();
		}

		// The interface kinds that the output lists give a datasheet are outputs, the kinds of
		// the input lists inputs, as Interface.GetIOType sorts them.
		[Fact]
		public void InterfaceKindsFallInTheirRange()
		{
			foreach (Interfaces kind in Enum.GetValues(typeof(Interfaces)))
			{
				try
				{
					OutputInterface.GetTDS((int)kind);
				}
				catch (NotImplementedException)
				{
					continue;
				}
				Assert.Equal(Interface.OUTPUT, Interface.GetIOType((int)kind));
			}
			foreach (Interfaces kind in new[] { Interfaces.GEN_I20DI_PB, Interfaces.GEN_I8DI_PB, Interfaces.BS4_4DI, Interfaces.AURUS_TFT320x240,
				Interfaces.IR_COOKIE_HVAC, Interfaces.CONFORTO_IR, Interfaces.PSU_MODBUS_INTERFACE })
			{
				Assert.Equal(Interface.INPUT, Interface.GetIOType((int)kind));
			}
			Assert.Equal((int)Interfaces.TELELOOP_RELAY + 1, (int)Interfaces.TELELOOP_DIMMER);
		}
	}
}
