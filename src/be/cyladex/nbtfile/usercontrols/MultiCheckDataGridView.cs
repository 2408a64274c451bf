using System.Windows.Forms;

namespace be.cyladex.nbtfile.userControls
{
	/// <summary>
	/// A DataGridView in which a click on a check box of one of several selected rows checks or
	/// clears that column in all the selected rows at once, keeping the selection. Other clicks
	/// work as in a DataGridView.
	/// </summary>
	public class MultiCheckDataGridView : DataGridView
	{
		protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && e.ColumnIndex >= 0
				&& Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn && !Columns[e.ColumnIndex].ReadOnly
				&& Rows[e.RowIndex].Selected && SelectedRows.Count > 1)
			{
				object value = Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
				bool check = !(value is bool && (bool)value);
				foreach (DataGridViewRow row in SelectedRows)
				{
					row.Cells[e.ColumnIndex].Value = check;
				}
				return;
			}
			base.OnCellMouseDown(e);
		}
	}
}
