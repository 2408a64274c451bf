/*
 * Clears two subdirectories of the data directory, then writes every GUI table of the given table
 * through WriteGui, returning false at the first failed write.
 */
using System.IO;
using System.Text;
using be.cyladex.nbtfile;

namespace be.cyladex.nbtfile.doip {
    public partial class IniWriter {
        private bool ResetAndWriteGuis(DoipTable doipTable, int target)
        {
            // The delete is recursive, so everything below each directory goes before any GUI is
            // written.
            if (Directory.Exists(EnsureDataDirectory() + StringResources.Text2.GetString(34204)))
            {
                Directory.Delete(EnsureDataDirectory() + StringResources.Text2.GetString(34204), true);
            }
            if (Directory.Exists(EnsureDataDirectory() + StringResources.Text2.GetString(34220)))
            {
                Directory.Delete(EnsureDataDirectory() + StringResources.Text2.GetString(34220), true);
            }
            // With no GUI tables the method returns true; after a failure, earlier writes remain.
            foreach (be.cyladex.guitable.guitable.DoipGuiTable tbl in doipTable.guis.Values)
            {
                if (!WriteGui(tbl, target, doipTable))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
