/*
 * Gives DiffUtil the old and new lists of EstadosCategory so a RecyclerView adapter can apply only
 * the differences; each category is matched and compared by its Items value.
 */
using System;
using System.Collections.Generic;
using AndroidX.RecyclerView.Widget;
using Classes;
using Java.Lang;

namespace Packages_Tracker
{
    public class ClaseEstadosCategoryDiffCallback : DiffUtil.Callback
    {
        private readonly List<EstadosCategory> oldList;
        private readonly List<EstadosCategory> newList;

        /// <summary>
        /// Keeps references to both lists without copying them.
        /// </summary>
        public ClaseEstadosCategoryDiffCallback(List<EstadosCategory> oldList, List<EstadosCategory> newList)
        {
            this.newList = newList;
            this.oldList = oldList;
        }

        public override int NewListSize => newList.Count;

        public override int OldListSize => oldList.Count;

        /// <summary>
        /// Uses the == operator on Items, the same test as AreItemsTheSame, so once two rows match
        /// they are never reported as changed.
        /// </summary>
        public override bool AreContentsTheSame(int oldItemPosition, int newItemPosition)
        {
            return oldList[oldItemPosition].Items == newList[newItemPosition].Items;
        }

        public override bool AreItemsTheSame(int oldItemPosition, int newItemPosition)
        {
            return oldList[oldItemPosition].Items == newList[newItemPosition].Items;
        }


        public override Java.Lang.Object GetChangePayload(int oldItemPosition, int newItemPosition)
        {
            return base.GetChangePayload(oldItemPosition, newItemPosition);
        }
    }
}
