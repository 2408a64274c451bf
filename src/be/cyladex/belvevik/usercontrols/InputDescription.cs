using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.belvevik.usercontrols
{
	/// <summary>
	/// The description part of the input form: the comment and engravings of an input and its
	/// switches (button enabled, remote control, edge triggered, inverted, pulse counter, coupled
	/// with the button beside or below it). The form reads and sets the controls directly; the
	/// *Visible properties show or hide a switch.
	/// </summary>
	public class InputDescription : UserControl
	{
		public TextBox txbDescription;
		public TextBox txbEngraveTop;
		public TextBox txbEngraveBottom;
		public Label lblEngravingTop;
		public Label lblEngravingBottom;
		public CheckBox chbButtonEnable;
		public CheckBox chbRemoteControl;
		public CheckBox chbEdgeTriggered;
		public CheckBox chbInvertInput;
		public CheckBox chbPulse;
		public CheckBox chbCoupleHorizontal;
		public CheckBox chbCoupleVertical;

		private readonly Label lblDescription;
		private bool mRotated;

		public InputDescription()
		{
			TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

			lblDescription = NewLabel("Description");
			txbDescription = new TextBox { Dock = DockStyle.Fill };
			lblEngravingTop = NewLabel("Engraving top");
			txbEngraveTop = new TextBox { Dock = DockStyle.Fill };
			lblEngravingBottom = NewLabel("Engraving bottom");
			txbEngraveBottom = new TextBox { Dock = DockStyle.Fill };
			layout.Controls.Add(lblDescription, 0, 0);
			layout.Controls.Add(txbDescription, 1, 0);
			layout.Controls.Add(lblEngravingTop, 0, 1);
			layout.Controls.Add(txbEngraveTop, 1, 1);
			layout.Controls.Add(lblEngravingBottom, 0, 2);
			layout.Controls.Add(txbEngraveBottom, 1, 2);

			FlowLayoutPanel switches = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, FlowDirection = FlowDirection.LeftToRight };
			chbButtonEnable = NewCheckBox("Button enabled");
			chbRemoteControl = NewCheckBox("Remote control");
			chbEdgeTriggered = NewCheckBox("Edge triggered");
			chbInvertInput = NewCheckBox("Invert input");
			chbPulse = NewCheckBox("Pulse counter");
			chbCoupleHorizontal = NewCheckBox("Couple horizontally");
			chbCoupleVertical = NewCheckBox("Couple vertically");
			switches.Controls.AddRange(new Control[] { chbButtonEnable, chbRemoteControl, chbEdgeTriggered, chbInvertInput, chbPulse, chbCoupleHorizontal, chbCoupleVertical });
			layout.Controls.Add(switches, 0, 3);
			layout.SetColumnSpan(switches, 2);

			Controls.Add(layout);
			Size = new Size(360, 150);
		}

		private static Label NewLabel(string text)
		{
			return new Label { Text = text, AutoSize = true, Anchor = AnchorStyles.Left, TextAlign = ContentAlignment.MiddleLeft };
		}

		private static CheckBox NewCheckBox(string text)
		{
			return new CheckBox { Text = text, AutoSize = true };
		}

		public bool ButtonVisible
		{
			get { return chbButtonEnable.Visible; }
			set { chbButtonEnable.Visible = value; }
		}

		public bool RemoteVisible
		{
			get { return chbRemoteControl.Visible; }
			set { chbRemoteControl.Visible = value; }
		}

		public bool EdgeTriggeredVisible
		{
			get { return chbEdgeTriggered.Visible; }
			set { chbEdgeTriggered.Visible = value; }
		}

		public bool InvertVisible
		{
			get { return chbInvertInput.Visible; }
			set { chbInvertInput.Visible = value; }
		}

		public bool PulseCounterVisible
		{
			get { return chbPulse.Visible; }
			set { chbPulse.Visible = value; }
		}

		/// <summary>
		/// Both coupling switches together.
		/// </summary>
		public bool CoupeVisible
		{
			get { return chbCoupleHorizontal.Visible; }
			set
			{
				chbCoupleHorizontal.Visible = value;
				chbCoupleVertical.Visible = value;
			}
		}

		/// <summary>
		/// A panel mounted turned a quarter: the button beside one on the panel is then above it on
		/// the wall, so the two coupling switches swap their texts.
		/// </summary>
		public bool Rotated
		{
			get { return mRotated; }
			set
			{
				mRotated = value;
				chbCoupleHorizontal.Text = value ? "Couple vertically" : "Couple horizontally";
				chbCoupleVertical.Text = value ? "Couple horizontally" : "Couple vertically";
			}
		}
	}
}
