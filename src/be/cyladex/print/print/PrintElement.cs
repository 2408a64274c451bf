using System;
using System.Collections.Generic;
using System.Drawing;
using PrintPrimitives;

namespace be.cyladex.print.print
{
	/// <summary>
	/// The lines one printable object hands to the engine. Every Add call appends one line; the
	/// engine measures and draws the lines in the order they were added. Font types and positions
	/// are the codes TextPrimitive knows (1 left, 2 centred, 3 right, 4 half, 5 three quarters, 7 a
	/// quarter, ... or a pixel offset).
	/// </summary>
	public class PrintElement
	{
		private List<IPrintPrimitive> mLines = new List<IPrintPrimitive>();

		public List<IPrintPrimitive> Lines
		{
			get { return mLines; }
		}

		/// <summary>
		/// A label with its value on one line: the label at position, the value from the middle of
		/// the line.
		/// </summary>
		public void AddData(string label, string value, int fontType, int position)
		{
			mLines.Add(new LinePrimitive(new TextPrimitive(label, fontType, position), new TextPrimitive(value, fontType, 4)));
		}

		/// <summary>
		/// Two label and value pairs on one line: the first pair in the left half, the second label
		/// at position and its value from 0.6 of the line, so that it ends where the values of the
		/// other lines do.
		/// </summary>
		public void AddData(string label1, string value1, string label2, string value2, int fontType, int position)
		{
			mLines.Add(new LinePrimitive(new TextPrimitive(label1, fontType, 1), new TextPrimitive(value1, fontType, 7),
				new TextPrimitive(label2, fontType, position), new TextPrimitive(value2, fontType, 0xb)));
		}

		/// <summary>
		/// fontType is a font code, given as a number or as a font style value.
		/// </summary>
		public void AddText(string text, IConvertible fontType, int position)
		{
			mLines.Add(new TextPrimitive(text, fontType.ToInt32(null), position));
		}

		/// <summary>
		/// Columns on one line: texts[i] goes to positions[i]. Extra texts without a position are
		/// left out.
		/// </summary>
		public void AddText(string[] texts, int[] positions, int fontType)
		{
			List<TextPrimitive> columns = new List<TextPrimitive>();
			for (int i = 0; i < texts.Length && i < positions.Length; i++)
			{
				columns.Add(new TextPrimitive(texts[i], fontType, positions[i]));
			}
			mLines.Add(new LinePrimitive(columns.ToArray()));
		}

		/// <summary>
		/// An empty line as high as a line of the regular font.
		/// </summary>
		public void AddBlankLine()
		{
			AddBlankLine(3);
		}

		public void AddBlankLine(int fontType)
		{
			mLines.Add(new TextPrimitive("", fontType, 1));
		}

		/// <summary>
		/// Several texts drawn at the same height; the line is as high as its tallest text.
		/// </summary>
		private class LinePrimitive : IPrintPrimitive
		{
			private TextPrimitive[] mColumns;

			public LinePrimitive(params TextPrimitive[] columns)
			{
				mColumns = columns;
			}

			public float CalculateHeight(PrintEngine engine, Graphics graphics)
			{
				float height = 0;
				foreach (TextPrimitive column in mColumns)
				{
					height = Math.Max(height, column.CalculateHeight(engine, graphics));
				}
				return height;
			}

			public void Draw(PrintEngine engine, float yPos, Graphics graphics, Rectangle elementBounds)
			{
				foreach (TextPrimitive column in mColumns)
				{
					column.Draw(engine, yPos, graphics, elementBounds);
				}
			}
		}
	}
}
