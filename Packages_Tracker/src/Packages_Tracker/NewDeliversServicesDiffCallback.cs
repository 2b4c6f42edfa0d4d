/*
 * Gives DiffUtil the old and new DeliversServicesDB lists, so a RecyclerView adapter can animate
 * only the differences: a row keeps its identity by its User and Culture pair, while its content
 * is compared with Equals.
 */
using System;
using System.Collections.Generic;
using AndroidX.RecyclerView.Widget;
using Classes;
using Java.Lang;

namespace Packages_Tracker
{
    public class NewDeliversServicesDiffCallback : DiffUtil.Callback
    {
        private readonly List<DeliversServicesDB> oldList;
        private readonly List<DeliversServicesDB> newList;

        public NewDeliversServicesDiffCallback(List<DeliversServicesDB> oldList, List<DeliversServicesDB> newList)
        {
            this.newList = newList;
            this.oldList = oldList;
        }

        public override int NewListSize => newList.Count;

        public override int OldListSize => oldList.Count;

        public override bool AreContentsTheSame(int oldItemPosition, int newItemPosition)
        {
            return oldList[oldItemPosition].Equals(newList[newItemPosition]);
        }

        /// <summary>
        /// Both fields must match; an entry with the same User but another Culture counts as a
        /// removal plus an insertion, not as a change.
        /// </summary>
        public override bool AreItemsTheSame(int oldItemPosition, int newItemPosition)
        {
            return oldList[oldItemPosition].User == newList[newItemPosition].User && oldList[oldItemPosition].Culture == newList[newItemPosition].Culture;
        }


                public override Java.Lang.Object GetChangePayload(int oldItemPosition, int newItemPosition)
        {
            return base.GetChangePayload(oldItemPosition, newItemPosition);
        }
    }
}
