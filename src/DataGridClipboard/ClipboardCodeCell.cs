using System;
using System.Windows.Forms;

using be.cyladex.irtable.irtable;

namespace DataGridClipboard
{
    class ClipboardCodeCell:DataGridViewTextBoxCell
    {
        internal const string COPYCLIPBOARDDATAPREFIX = "cyladex";

        /// <summary>
        /// For text format, copies the row's code for the brand in the header tag as the prefix
        /// followed by each byte in decimal with a trailing comma, e.g. bytes {40, 12} give
        /// "cyladex40,12,".
        /// </summary>
        override protected object GetClipboardContent(int rowIndex, bool firstCell, bool lastCell, bool inFirstRow, bool inLastRow, String format) {
            try
            {
                if (format == DataFormats.Text)
                {
                    SerialCode sc = (SerialCode)DataGridView.Rows[rowIndex].Tag;
                    // A missing or non-int header tag throws and falls back to the default cell
                    // content.
                    int brand = (int)DataGridView.Rows[rowIndex].HeaderCell.Tag;
                    if (sc != null && sc.HasCodeForNr(brand))
                    {
                        byte[] code = sc.GetCodeForNr(brand).GetCodeBytes();
                        String Output = COPYCLIPBOARDDATAPREFIX;
                        foreach (byte b in code)
                        {
                            Output += b + ",";
                        }
                        return Output;
                    }
                }
            }
            catch (Exception e)
            {
            }
            return base.GetClipboardContent(rowIndex, firstCell, lastCell, inFirstRow, inLastRow, format);
        }
    }
}
