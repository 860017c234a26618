/*
 * Holds one arm's cycle settings for a part as bindable properties: a part name, integer stage
 * values, period totals, a cycle count, one row of 19 integers and a preallocated table of rows.
 * Every setter stores the value and then raises PropertyChanged with the property's name, even
 * when the new value equals the old one. ArmCycleSettingsList collects these objects, and
 * DataHolder reaches them through its ACSL property.
 */
using System;
using System.ComponentModel;

namespace RotoCycle.Model
{
    public class ArmCycleSettings: INotifyPropertyChanged
    {
        private string _PartName;
        private int _Oven;
        private int _Wait;
        private int _Cool1;
        private int _Cool2;
        private int _Demold;
        private int _Delay;
        private int _Period;
        private int _Period8hrs;
        private int _Period12hrs;
        private int _Period24hrs;
        private int _Period5days;
        private int _Cycle;
        /// <summary>
        /// Allocated with 19 elements per instance. Assigning a new array through ArmData can
        /// change that length, because the setter does not check it.
        /// </summary>
        private int[] _ArmData=new int[19];
        /// <summary>
        /// Preallocated with 10001 rows of 19 columns, the same width as ArmData: 10001 × 19 =
        /// 190,019 ints, about 760 KB of zeros for each new instance whether or not any row is
        /// filled.
        /// </summary>
        private int[,] _Record=new int[10001,19];


        public string PartName
        {
            get { return _PartName; }
            set {
                _PartName = value;
                NotifyPropertyChanged("PartName");
            }
        }
        public int Oven 
        {
            get { return _Oven; }
            set 
            {
                 _Oven = value;
                NotifyPropertyChanged("Oven");
            }
        }
        public int Wait
        {
            get { return _Wait; }
            set
            {
                _Wait = value;
                NotifyPropertyChanged("Wait");
            }
        }
        public int Cool1
        {
            get { return _Cool1; }
            set
            {
                _Cool1 = value;
                NotifyPropertyChanged("Cool1");
            }
        }
        public int Cool2
        {
            get { return _Cool2; }
            set
            {
                _Cool2 = value;
                NotifyPropertyChanged("Cool2");
            }
        }
        public int Demold
        {
            get { return _Demold; }
            set
            {
                _Demold = value;
                NotifyPropertyChanged("Demold");
            }
        }
        public int Delay
        {
            get { return _Delay; }
            set
            {
                _Delay = value;
                NotifyPropertyChanged("Delay");
            }
        }
        public int Period 
        {
            get { return _Period; }
            set
            {
                 _Period= value;
                NotifyPropertyChanged("Period");
            }
        }

        public int Period8hrs 
        {
            get { return _Period8hrs; }
            set
            {
                _Period8hrs = value;
                NotifyPropertyChanged("Period8hrs");
            }
        }

        public int Period12hrs
        {
            get { return _Period12hrs; }
            set
            {
                _Period12hrs = value;
                NotifyPropertyChanged("Period12hrs");
            }
        }

        public int Period24hrs
        {
            get { return _Period24hrs; }
            set
            {
                _Period24hrs = value;
                NotifyPropertyChanged("Period24hrs");
            }
        }

        public int Period5days
        {
            get { return _Period5days; }
            set
            {
                _Period5days = value;
                NotifyPropertyChanged("Period5days");
            }
        }

        public int Cycle 
        {
            get { return _Cycle; }
            set
            {
                _Cycle = value;
                NotifyPropertyChanged("Cycle");
            } 
        }
        /// <summary>
        /// The setter swaps the whole array. Writing to an element of the returned array changes
        /// the shared array in place and raises no PropertyChanged.
        /// </summary>
        public int[] ArmData
        {
            get { return _ArmData; }
            set
            {
                _ArmData = value;
                NotifyPropertyChanged("ArmData");
            }
        }

         /// <summary>
         /// Same rule as ArmData: only assigning a new table notifies listeners; writes to single
         /// cells do not.
         /// </summary>
         public int[,] Record
        {
            get { return _Record; }
            set
            {
                _Record = value;
                NotifyPropertyChanged("Record");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every setter calls this after storing its field, so a handler reading the property sees
        /// the new value. With no subscribers the call does nothing. Callers in this class always
        /// pass a name, so the empty default is not reached here.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
