/*
 * Pairs a short name with a double value. The collection seeds six named entries at 0.0, which
 * UpdateCollection can later refill with random values.
 */
using System;
using System.Collections.ObjectModel;

namespace RotoCycle.Model
{
    public class CycleType
    {
        public CycleType(string Name, double ActionValue)
        {
            this.Name = Name;
            this.ActionValue = ActionValue;
        }

        public string Name { get; set; }

        public double ActionValue { get; set; }
    }

    public class CycleTypeCollection : ObservableCollection<CycleType>
    {
        public CycleTypeCollection()
        {
            this.Add(new CycleType("Ov", 0.0));
            this.Add(new CycleType("Wa", 0.0));
            this.Add(new CycleType("C1", 0.0));
            this.Add(new CycleType("C2", 0.0));
            this.Add(new CycleType("De", 0.0));
            this.Add(new CycleType("Pr", 0.0));
        }

        /// <summary>
        /// The string argument is ignored, so this collection starts empty.
        /// </summary>
        public CycleTypeCollection(string s)
        { 
        }

        public void UpdateCollection()
        {
            if (Count > 0)
            {
                Random r = new Random();
                for (int i = 0; i < Count; i++)
                {
                    // Random.Next(1, 99) excludes its upper bound, so each draw is 1 to 98. For
                    // example, 42 and 7 give 42 + 0.07 = 42.07, and the result always lies between
                    // 1.01 and 98.98.
                    int RandomNumber = r.Next(1, 99);
                    int RandomNumber2 = r.Next(1, 99);
                    // Changing ActionValue on an existing item raises no CollectionChanged, and
                    // CycleType has no change event of its own.
                    this[i].ActionValue = RandomNumber + (RandomNumber2 / 100.0);
                }
            }
        }
    }
}
