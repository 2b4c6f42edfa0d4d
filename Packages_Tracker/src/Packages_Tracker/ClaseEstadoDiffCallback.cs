/*
 * Tells AndroidX DiffUtil how an old and a new list of ClaseEstado differ, so a RecyclerView can
 * update only the rows that moved, appeared or vanished; fecha alone decides both identity and
 * content.
 */
using System;
using System.Collections.Generic;
using AndroidX.RecyclerView.Widget;
using Classes;
using Java.Lang;

namespace Packages_Tracker
{
    public class ClaseEstadoDiffCallback : DiffUtil.Callback
    {
        private readonly List<ClaseEstado> oldList;
        private readonly List<ClaseEstado> newList;

        public ClaseEstadoDiffCallback(List<ClaseEstado> oldList, List<ClaseEstado> newList)
        {
            this.newList = newList;
            this.oldList = oldList;
        }

        public override int NewListSize => newList.Count;

        public override int OldListSize => oldList.Count;

        /// <summary>
        /// Same test as AreItemsTheSame, and DiffUtil calls this only after that one returns true,
        /// so a matched row is always reported unchanged.
        /// </summary>
        public override bool AreContentsTheSame(int oldItemPosition, int newItemPosition)
        {
            return oldList[oldItemPosition].fecha == newList[newItemPosition].fecha;
        }

        public override bool AreItemsTheSame(int oldItemPosition, int newItemPosition)
        {
            return oldList[oldItemPosition].fecha == newList[newItemPosition].fecha;
        }


        public override Java.Lang.Object GetChangePayload(int oldItemPosition, int newItemPosition)
        {
            return base.GetChangePayload(oldItemPosition, newItemPosition);
        }
    }
}
