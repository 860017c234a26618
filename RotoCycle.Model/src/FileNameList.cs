/*
 * Collects FileDetail entries but silently drops any whose extension fails IsValid. Add can
 * therefore return normally without Count growing.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;

namespace RotoCycle.Model
{
    public class FileNameList : Collection<FileDetail>
    {
        protected override void InsertItem(int index, FileDetail item)
        {
            if (IsValid(item))
                base.InsertItem(index, item);
        }
        /// <summary>
        /// An invalid replacement is skipped, leaving the existing item at that index in place.
        /// </summary>
        protected override void SetItem(int index, FileDetail item)
        {
            if (IsValid(item))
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

        /// <summary>
        /// Contains is an ordinal, case-sensitive match: ".cyc" and ".cycx" pass, while ".CYC" does
        /// not. A null item or a null Extension throws NullReferenceException.
        /// </summary>
        private bool IsValid(FileDetail item)
        {
            // accept only extensions containing ".cyc"
            if (item.Extension.Contains(".cyc")) return true;
            return false;
        }
    }
}
