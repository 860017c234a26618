/*
 * Defines one row of simulation output: a description, a value for each of four arms, a time and a
 * percent utilization. It also defines a collection of such rows that carries a TotalTime value.
 * Row setters raise PropertyChanged; the collection reports only TotalTime changes, not added or
 * removed rows. SimulationDetails holds one such collection.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace RotoCycle.Model
{
    public class SimulationDetail_Grid : INotifyPropertyChanged
    {
        private string _Description;
        /// <summary>
        /// There are exactly four arm columns, fixed whatever a MachineType's NumberArm says; a
        /// fifth arm has no field.
        /// </summary>
        private double _Arm1;
        private double _Arm2;
        private double _Arm3;
        private double _Arm4;
        private double _Time;
        private double _PercentUtilization;

        public string Description
        {
            get { return _Description; }
            set
            {
                _Description = value;
                NotifyPropertyChanged("Description");
            }
        }

        public double Arm1
        {
            get { return _Arm1; }
            set
            {
                _Arm1 = value;
                NotifyPropertyChanged("Arm1");
            }
        }

        public double Arm2
        {
            get { return _Arm2; }
            set
            {
                _Arm2 = value;
                NotifyPropertyChanged("Arm2");
            }
        }

        public double Arm3
        {
            get { return _Arm3; }
            set
            {
                _Arm3 = value;
                NotifyPropertyChanged("Arm3");
            }
        }

        public double Arm4
        {
            get { return _Arm4; }
            set
            {
                _Arm4 = value;
                NotifyPropertyChanged("Arm4");
            }
        }
        public double Time
        {
            get { return _Time; }
            set
            {
                _Time = value;
                NotifyPropertyChanged("Time");
            }
        }

        /// <summary>
        /// Stored as passed. No range is enforced, so values below 0 or above 100 are kept.
        /// </summary>
        public double PercentUtilization
        {
            get { return _PercentUtilization; }
            set
            {
                _PercentUtilization = value;
                NotifyPropertyChanged("PercentUtilization");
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
    /// <summary>
    /// Declares a PropertyChanged event without implementing INotifyPropertyChanged. Only code that
    /// subscribes to this type directly receives TotalTime notices; code that looks for that
    /// interface will not find it.
    /// </summary>
    public class SimulationDetail_GridList : Collection<SimulationDetail_Grid>
    {
        private double _TotalTime;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Stored as given; nothing here sums the rows' Time values, so callers must keep the two
        /// consistent.
        /// </summary>
        public double TotalTime
        {
            get { return _TotalTime; }
            set
            {
                _TotalTime = value;
                NotifyPropertyChanged("TotalTime");
            }
        }
         private void NotifyPropertyChanged(String propertyName = "")
         {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
         }
        protected override void InsertItem(int index, SimulationDetail_Grid item)
        {
            base.InsertItem(index, item);
        }
        protected override void SetItem(int index, SimulationDetail_Grid item)
        {
            base.SetItem(index, item);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
        }
        /// <summary>
        /// A negative index returns silently. Other out-of-range indices reach the base class,
        /// which throws.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            if (index < 0) return;
            base.RemoveItem(index);
        }

    }
}
