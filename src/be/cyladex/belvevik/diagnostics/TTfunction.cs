/*
 * Builds a generic function tile on an ItemPanel. DrawDevice creates a 30×30 state button, a
 * read-only multiline text box and an error label, and places the tile's panel at the next free
 * point of the host panel. SetState colours the button blue for off and yellow for on, re-enables
 * it and leaves error handling to SetGeneralError. A click disables the button and calls
 * Device_Click. DrawDevice must run before SetState or any click, since both use the controls it
 * creates.
 */
using System;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using System.Drawing;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.belvevik.diagnostics
{
	internal class TTfunction : TTDiagnosticsDevice
	{
		private Button mButton;
		private TextBox mTextBox;

		internal TTfunction(string t, Byte cen, int fnc, Int16 ld, int dpi) : base(350, 30)
		{	
			mTekst = t;
			mAdres = new TTAdres(cen,(byte)fnc,ld);
		}

		internal override void DrawDevice(ItemPanel pnl)
		{
			mButton = new Button();
			mTextBox = new TextBox();

			mButton.Click += new EventHandler(mButton_Click);

			// GetNextPoint takes the tile's size and returns where it goes on the host panel.
			Point point = pnl.GetNextPoint(mBreedte, mHoogte);
			mPanel.Bounds = new Rectangle(point, new Size(mBreedte, mHoogte));
			mPanel.BackColor = SystemColors.Control;
			pnl.Controls.Add(mPanel);

			mErrorPanel.Bounds = new Rectangle(new Point(0, 0), new Size(30, 30));
			mErrorPanel.BackColor = Color.Transparent;

			mButton.FlatStyle = FlatStyle.Flat;
			mButton.Bounds = new Rectangle(new Point(0, 0), new Size(30, 30));
			mButton.TabStop = false;

			mTextBox.ReadOnly= true;
			mTextBox.BorderStyle = BorderStyle.None;
			mTextBox.Text = mTekst;
			mTextBox.Bounds = new Rectangle(35, 0, mBreedte - 30 - 5, 30);
			mTextBox.TabStop = false;
			mTextBox.Multiline = true;
			mTextBox.WordWrap = true;

			mErrorLabel.Font = new Font(mErrorLabel.Font.Name, (float)8.25, FontStyle.Bold);
			mErrorLabel.ForeColor = Color.Red;
			mErrorLabel.Text = "";
			mErrorLabel.AutoSize = true;
			// Placed at the bottom-right with 10- and 3-pixel margins, measured while the text is
			// still empty.
			int xPosErr = mPanel.Width - (mErrorLabel.PreferredWidth + 10);
			int yPosErr = mPanel.Height - (mErrorLabel.PreferredHeight + 3);
			mErrorLabel.Location = new Point(xPosErr, yPosErr);

			// Added first, the transparent error panel sits above the button in z-order.
			mPanel.Controls.Add(mErrorPanel);
			mPanel.Controls.Add(mButton);
			mPanel.Controls.Add(mErrorLabel);
			mPanel.Controls.Add(mTextBox);
		}

		internal override void DisposeDevice()
		{
			DisposeControl(mButton);
			DisposeControl(mTextBox);
		}

		internal override void OnClick(object sender, MouseEventArgs e)
		{
			// Function code 60 ignores clicks on the tile; its button still responds directly.
			if(mAdres.mFnc == 60)
				return;
			
			mButton_Click(sender,e);

		}

		private void mButton_Click(object sender, EventArgs e)
		{
			// Stays disabled until a later non-null SetState enables it again.
			mButton.Enabled = false;
			Device_Click();
		}

		internal override void SetState(Byte errLengte, Byte[] data)
		{
			try
			{
				if(data == null)
				{
					// Without data the button is disabled and keeps its colour; if DrawDevice has
					// not run yet, the resulting exception is swallowed.
					mButton.Enabled = false;
					return;
				}

				mButton.Enabled = true;

				if(data[0] == 0)
				{ 
					mButton.BackColor = Color.Blue;
				}
				else
				{
					mButton.BackColor = Color.Yellow;
				}

				SetGeneralError(errLengte,data);

				mErrorPanel.Refresh();
			}
			catch(System.Exception )
			{
			}
		}
	}
}
