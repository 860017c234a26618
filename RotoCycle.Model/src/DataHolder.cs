/*
 * Bundles one set of working data: an identifying string, a file detail, a machine type and a list
 * of arm cycle settings. Each of these raises PropertyChanged when replaced, but not when its
 * contents change.
 */
using System;
using System.ComponentModel;

namespace RotoCycle.Model
{
    public class DataHolder:INotifyPropertyChanged

    {
        private string _Identify = "1.2";
        private FileDetail _FD;
        private MachineType _MT;
        private ArmCycleSettingsList _ACSL;


        /// <summary>
        /// Starts with a new MachineType and an empty ArmCycleSettingsList. FD stays null until it
        /// is assigned, so readers of FD must allow for null.
        /// </summary>
        public DataHolder()
        {
            MT = new MachineType();
            ACSL = new ArmCycleSettingsList();
        }

        /// <summary>
        /// Keeps the given references without copying them, so later changes made through either
        /// this holder or the caller are seen by both. Null arguments are stored as they are.
        /// </summary>
        public DataHolder( MachineType mt, ArmCycleSettingsList acsl)
        {
            MT = mt;
            ACSL = acsl;
        }
        public string Identify
        {
            get { return _Identify; }
            set
            {
                _Identify = value;
                NotifyPropertyChanged("Identify");
            }
        }
        public FileDetail FD
        {
            get { return _FD; }
            set
            {
                _FD = value;
                NotifyPropertyChanged("FD");
            }
        }

        public MachineType MT
        {
            get { return _MT; }
            set
            {
                _MT = value;
                NotifyPropertyChanged("MT");
            }
        }

        public ArmCycleSettingsList ACSL
        {
            get { return _ACSL; }
            set
            {
                _ACSL = value;
                NotifyPropertyChanged("ACSL");
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
