/*
 * Reads or writes a DataHolder by passing the file name, direction flag and ref holder unchanged
 * to a new FileManagementDL.
 */
using RotoCycle.Model;
using RotoCycle.DL;
using RotoCycle.Helper;

namespace RotoCycle.BL
{
    public class FileManagement
    {
        public FileManagement()
        {
        }

        public static bool FileIO(string FileName, bool IsRead, ref DataHolder _dh)
        {
            FileManagementDL objFileManagementDL = new FileManagementDL();
            return objFileManagementDL.FileIO(FileName, IsRead, ref _dh);
        }
    }
}
