using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace be.cyladex.nbtfile.userControls
{
	/// <summary>
	/// A check box column whose cells show a radio button: the value stays a bool, so code that
	/// reads or sets the cells as check box cells works unchanged. Keeping one row checked at a
	/// time is left to the grid's owner.
	/// </summary>
	public class DataGridViewRadioButtonColumn : DataGridViewCheckBoxColumn
	{
		public DataGridViewRadioButtonColumn()
		{
			CellTemplate = new DataGridViewRadioButtonCell();
		}
	}

	/// <summary>
	/// A check box cell drawn as a radio button.
	/// </summary>
	public class DataGridViewRadioButtonCell : DataGridViewCheckBoxCell
	{
		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
			DataGridViewElementStates elementState, object value, object formattedValue, string errorText,
			DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			// The check box itself is not drawn; background, border and focus are.
			base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText,
				cellStyle, advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);
			if ((paintParts & DataGridViewPaintParts.ContentForeground) == 0)
				return;

			bool isChecked = formattedValue is bool && (bool)formattedValue
				|| formattedValue is CheckState && (CheckState)formattedValue == CheckState.Checked;
			RadioButtonState state = isChecked ? RadioButtonState.CheckedNormal : RadioButtonState.UncheckedNormal;
			if (ReadOnly)
				state = isChecked ? RadioButtonState.CheckedDisabled : RadioButtonState.UncheckedDisabled;
			Size glyph = RadioButtonRenderer.GetGlyphSize(graphics, state);
			Point location = new Point(cellBounds.X + (cellBounds.Width - glyph.Width) / 2,
				cellBounds.Y + (cellBounds.Height - glyph.Height) / 2);
			RadioButtonRenderer.DrawRadioButton(graphics, location, state);
		}
	}
}
