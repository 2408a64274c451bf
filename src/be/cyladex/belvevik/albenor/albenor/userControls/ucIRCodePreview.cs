using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.irtable.irtable;

namespace be.cyladex.belvevik.albenor.albenor.userControls
{
	/// <summary>
	/// Draws an IR code part as its train of pulses (marks high, spaces low) over the width of the
	/// control. A double click cuts the part after the pulse under the mouse, which drops the
	/// repeats that a recording caught; CodePartCut tells that the part changed.
	/// </summary>
	public class ucIRCodePreview : UserControl
	{
		private SerialCodePart mCodePart;

		public event EventHandler CodePartCut;

		public ucIRCodePreview()
		{
			DoubleBuffered = true;
			BackColor = Color.White;
			Height = 60;
		}

		public void SetIRCodePart(SerialCodePart codePart)
		{
			mCodePart = codePart;
			Invalidate();
		}

		/// <summary>
		/// The times (µs) of the part, marks and spaces in turn: one-byte codes of the flasher, or
		/// the carrier byte and two-byte counts of 10 µs of the IR cookie. A wait part has none.
		/// </summary>
		private List<int> GetTimes()
		{
			List<int> times = new List<int>();
			if (mCodePart == null || mCodePart.IsWaitCode || mCodePart.GetLength() == 0)
			{
				return times;
			}
			byte[] code = mCodePart.GetCodeBytes();
			if (mCodePart.mOutputType == SerialOutputType.IR)
			{
				for (int i = 1; i + 1 < code.Length; i += 2)
				{
					times.Add(((code[i] << 8) | code[i + 1]) * 10);
				}
			}
			else
			{
				foreach (byte b in code)
				{
					times.Add(IRCodeCodec.ConvertCodeToTime(b));
				}
			}
			return times;
		}

		private static long Sum(List<int> times)
		{
			long total = 0;
			foreach (int time in times)
			{
				total += time;
			}
			return total;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			List<int> times = GetTimes();
			long total = Sum(times);
			if (total == 0)
			{
				return;
			}
			int high = 8;
			int low = ClientSize.Height - 8;
			float scale = (ClientSize.Width - 4) / (float)total;
			float x = 2;
			List<PointF> points = new List<PointF>() { new PointF(x, low) };
			for (int i = 0; i < times.Count; i++)
			{
				float y = i % 2 == 0 ? high : low;
				points.Add(new PointF(x, y));
				x += times[i] * scale;
				points.Add(new PointF(x, y));
			}
			points.Add(new PointF(x, low));
			e.Graphics.DrawLines(Pens.DarkRed, points.ToArray());
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			Invalidate();
		}

		/// <summary>
		/// Keeps the pulses up to the one under the mouse and its space after it; the stored code
		/// loses the rest. For the IR cookie the carrier byte stays in front.
		/// </summary>
		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			List<int> times = GetTimes();
			long total = Sum(times);
			if (total == 0)
			{
				return;
			}
			long at = (long)((e.X - 2) * total / (float)(ClientSize.Width - 4));
			int keep = 0;
			long time = 0;
			while (keep < times.Count && time <= at)
			{
				time += times[keep];
				keep++;
			}
			if (keep % 2 == 1 && keep < times.Count)
			{
				keep++;
			}
			if (keep >= times.Count)
			{
				return;
			}
			byte[] code = mCodePart.GetCodeBytes();
			int length = mCodePart.mOutputType == SerialOutputType.IR ? 1 + keep * 2 : keep;
			byte[] cut = new byte[length];
			Array.Copy(code, cut, length);
			mCodePart.SetCodeBytes(cut);
			Invalidate();
			if (CodePartCut != null)
			{
				CodePartCut(this, EventArgs.Empty);
			}
		}
	}
}
