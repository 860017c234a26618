/*
 * Describes a machine configuration as bindable properties: a type number and name, a period,
 * counts of arms and of each station kind, three further integers, an elements string, two string
 * lists and four extra periods. Every setter stores the value and raises PropertyChanged with the
 * property name, whether or not the value changed. Clone builds a new instance, and
 * MachineTypeList.Clone calls it for each entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace RotoCycle.Model
{
    public class MachineType : INotifyPropertyChanged
    {
        /// <summary>
        /// A new instance reports TypeNumber -1 until it is set. Period starts at 28800, NumberArm
        /// at 4, and every other integer at 0.
        /// </summary>
        private int _TypeNumber = -1;
        private string _Type;
        private int _Period = 28800;
        private int _NumberArm=4;
        private int _NumberOven;
        private int _NumberWait;
        private int _NumberCool;
        private int _NumberDemold;
        private int _NumberPreOven;
        private int _NumberStations;
        private int _ArmMove;
        private int _OvenDoor;
        private int _CoolDoor;
        /// <summary>
        /// Elements and Type start as null, while IText and OText start as empty lists.
        /// </summary>
        private string _Elements;
        /// <summary>
        /// The setters replace the list reference. Add or Remove on the current list changes it in
        /// place without raising PropertyChanged.
        /// </summary>
        private List<string> _IText=new List<string>();
        private List<string> _OText=new List<string>();

       private int _Period1;
       private int _Period2;
       private int _Period3;
       private int _Period4;


        public int TypeNumber
        {
            get { return _TypeNumber; }
            set
            {
                _TypeNumber = value;
                NotifyPropertyChanged("TypeNumber");
            }
        }

        public string Type
        {
            get { return _Type; }
            set
            {
                _Type = value;
                NotifyPropertyChanged("Type");
            }
        }

        public int Period
        {
            get { return _Period; }
            set
            {
                _Period = value;
                NotifyPropertyChanged("Period");
            }
        }

        /// <summary>
        /// NumberArm and the station counts are independent values. No setter checks them against
        /// each other or against NumberStations, and negative numbers are stored unchanged.
        /// </summary>
        public int NumberArm
        {
            get { return _NumberArm; }
            set
            {
                _NumberArm = value;
                NotifyPropertyChanged("NumberArm");
            }
        }

        public int NumberOven
        {
            get { return _NumberOven; }
            set
            {
                _NumberOven = value;
                NotifyPropertyChanged("NumberOven");
            }
        }

        public int NumberWait
        {
            get { return _NumberWait; }
            set
            {
                _NumberWait= value;
                NotifyPropertyChanged("NumberWait");
            }
        }

        public int NumberCool
        {
            get { return _NumberCool; }
            set
            {
                _NumberCool = value;
                NotifyPropertyChanged("NumberCool");
            }
        }

        public int NumberDemold
        {
            get { return _NumberDemold; }
            set
            {
                _NumberDemold = value;
                NotifyPropertyChanged("NumberDemold");
            }
        }

        public int NumberPreOven
        {
            get { return _NumberPreOven; }
            set
            {
                _NumberPreOven = value;
                NotifyPropertyChanged("NumberPreOven");
            }
        }
        public int NumberStations
        {
            get { return _NumberStations; }
            set
            {
                _NumberStations = value;
                NotifyPropertyChanged("NumberStations");
            }
        }

        public int ArmMove
        {
            get { return _ArmMove; }
            set
            {
                _ArmMove = value;
                NotifyPropertyChanged("ArmMove");
            }
        }

        public int OvenDoor
        {
            get { return _OvenDoor; }
            set
            {
                _OvenDoor = value;
                NotifyPropertyChanged("OvenDoor");
            }
        }
        public int CoolDoor
        {
            get { return _CoolDoor; }
            set
            {
                _CoolDoor = value;
                NotifyPropertyChanged("CoolDoor");
            }
        }

        public string Elements
        {
            get { return _Elements; }
            set
            {
                _Elements = value;
                NotifyPropertyChanged("Elements");
            }
        }

        public List<string> IText
        {
            get { return _IText; }
            set
            {
                _IText = value;
                NotifyPropertyChanged("IText");
            }
        }

        public List<string> OText
        {
            get { return _OText; }
            set
            {
                _OText = value;
                NotifyPropertyChanged("OText");
            }
        }
        /// <summary>
        /// Period1 to Period4 start at 0 and have no link to Period; nothing here keeps them in
        /// step with it.
        /// </summary>
        public int Period1
        {
            get { return _Period1; }
            set
            {
                _Period1 = value;
                NotifyPropertyChanged("Period1");
            }
        }

        public int Period2
        {
            get { return _Period2; }
            set
            {
                _Period2 = value;
                NotifyPropertyChanged("Period2");
            }
        }

        public int Period3
        {
            get { return _Period3; }
            set
            {
                _Period3 = value;
                NotifyPropertyChanged("Period3");
            }
        }

        public int Period4
        {
            get { return _Period4; }
            set
            {
                _Period4 = value;
                NotifyPropertyChanged("Period4");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when at least one handler is attached.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Copies through the public setters, so the new instance raises PropertyChanged for each
        /// assignment, though it has no subscribers yet.
        /// </summary>
        public MachineType Clone()
        {  // get new shell

            MachineType myMachineType = new MachineType();
            //assign properties
            myMachineType.TypeNumber = this.TypeNumber;
            myMachineType.Type = this.Type;
            myMachineType.Period = Period;
            myMachineType.NumberArm = this.NumberArm;
            myMachineType.NumberOven = this.NumberOven;
            myMachineType.NumberWait = this.NumberWait;
            myMachineType.NumberCool = this.NumberCool;
            myMachineType.NumberDemold = this.NumberDemold;
            myMachineType.NumberPreOven = this.NumberPreOven;
            myMachineType.NumberStations = this.NumberStations;
            myMachineType.ArmMove = this.ArmMove;
            myMachineType.OvenDoor = this.OvenDoor;
            myMachineType.CoolDoor = this.CoolDoor;
            myMachineType.Elements = this.Elements;
            // IText and OText are copied by reference, so the clone and the source share the same
            // two lists: adding a string to one shows up in the other.
            myMachineType.IText = this.IText;
            myMachineType.OText = this.OText;

            // Period1 to Period4 are not assigned above, so in the clone they keep their default
            // of 0 whatever the source holds.
            return myMachineType;
        }
    }
}
