/*
 * Text column whose new cells are ClipboardCodeCell, so copied cells carry prefixed code bytes.
 */
using System.Windows.Forms;

using be.cyladex.irtable.irtable;
using DataGridClipboard;

namespace GridColumns
{
    class CodeTextColumn:DataGridViewTextBoxColumn
    {
        public CodeTextColumn()
        {
            this.CellTemplate = new ClipboardCodeCell();
        }
    }
}
