/*
 * Keeps an ordered collection of ArmCycleSettings plus list-wide values: a time period, a
 * five-element integer array and a reference to SimulationDetails. Only the three property setters
 * raise PropertyChanged; adding, replacing or removing items raises no event of any kind.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace RotoCycle.Model
{
    public class ArmCycleSettingsList:Collection<ArmCycleSettings>, INotifyPropertyChanged
    {
        private int _TimePeriod;
        /// <summary>
        /// Starts as five zeros. The Cycle setter may replace it with an array of any length.
        /// </summary>
        private int[] _Cycle = new int[5];
        private SimulationDetails _SM;
        public int TimePeriod
        {
            get { return _TimePeriod; }
            set
            {
                _TimePeriod = value;
                NotifyPropertyChanged("TimePeriod");
            }
        }
        public int[] Cycle
        {
            get { return _Cycle; }
            set
            {
                _Cycle = value;
                NotifyPropertyChanged("Cycle");
            }
        }

        public SimulationDetails SM
        {
            get { return _SM; }
            set
            {
                _SM = value;
                NotifyPropertyChanged("SM");
            }
           
        }

        protected override void InsertItem(int index, ArmCycleSettings item)
        {
            base.InsertItem(index, item);
        }
        protected override void SetItem(int index, ArmCycleSettings item)
        {
            base.SetItem(index, item);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
        }
        /// <summary>
        /// A negative index returns without removing anything. Any other index goes to the base
        /// class, which throws for an index at or past Count.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            if (index < 0) return;
            base.RemoveItem(index);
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
