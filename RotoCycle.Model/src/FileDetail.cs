/*
 * A plain record of a file's name, length, directory, path, full name and extension, with a Clone
 * that copies each value into a new instance. Unlike the bindable model classes, its setters raise
 * no change events.
 */
namespace RotoCycle.Model
{
    public class FileDetail
    {
        private string _Name;
        private long _Length;
        private string _DirectoryName;
        private string _Path;
        private string _FullName;
        // this is for files
        private string _Extension;


        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public long Length
        {
            get { return _Length; }
            set { _Length = value; }
        }

        public string DirectoryName
        {
            get { return _DirectoryName; }
            set { _DirectoryName = value; }
        }

        public string Path
        {
            get { return _Path; }
            set { _Path = value; }
        }

        public string FullName
        {
            get { return _FullName; }
            set { _FullName = value; }
        }

        // this is for files
        public string Extension
        {
            get { return _Extension; }
            set { _Extension = value; }
        }

        public FileDetail Clone()
        {  // get new shell
            // All six members are strings or a long. The copy therefore shares nothing that can
            // change, and editing the clone leaves the source as it was.
            FileDetail myFD = new FileDetail();
            //assign properties
            myFD.Name = Name;
            myFD.Length = Length;
            myFD.DirectoryName = DirectoryName;
            myFD.Path = Path;
            myFD.FullName = FullName;
            myFD.Extension = Extension;
            return myFD;

        }
    }
}
