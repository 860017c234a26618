/*
 * Holds MachineType entries and can produce a copy of the whole list through Clone. Removal with a
 * negative index is ignored.
 */
using System.Collections.ObjectModel;

namespace RotoCycle.Model
{
    public class MachineTypeList : Collection<MachineType>
    {
        protected override void InsertItem(int index, MachineType item)
        {
            base.InsertItem(index, item);
        }
        protected override void SetItem(int index, MachineType item)
        {
            base.SetItem(index, item);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
        }
        protected override void RemoveItem(int index)
        {
            if (index < 0) return;
            base.RemoveItem(index);
        }

        //  clone MachineTypeList
        public MachineTypeList Clone()
        {  // get new shell

            // Each entry is cloned in order, so the new list holds new MachineType objects. Their
            // IText and OText lists are still shared with the source, and a null entry throws at
            // mt.Clone().
            MachineTypeList myList = new MachineTypeList();
            foreach (MachineType mt in this)
            {
                myList.Add(mt.Clone());
            }
            return myList;
        }
    }
}
