/*
 * Wraps one SimulationDetail_GridList and raises PropertyChanged when it is replaced. SDGL starts
 * null, and ArmCycleSettingsList links to an instance of this class through its SM property.
 */
using System;
using System.ComponentModel;

namespace RotoCycle.Model
{
    public class SimulationDetails : INotifyPropertyChanged
    {
        private SimulationDetail_GridList _SDGL;
        public SimulationDetail_GridList SDGL
        {
            get { return _SDGL; }
            set
            {
                _SDGL = value;
                NotifyPropertyChanged("SDGL");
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
