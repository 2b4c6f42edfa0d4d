/*
 * Lets DiffUtil compare old and new lists of tracked deliveries for a RecyclerView: rows are
 * matched by id, then each match is checked for changes with Equals.
 */
using AndroidX.RecyclerView.Widget;
using Classes;
using System.Collections.Generic;
using Java.Lang;

namespace Packages_Tracker
{
    public class NewListTrackerDiffCallback : DiffUtil.Callback
    {
        private readonly List<ClaseDeliverTracker> oldList;
        private readonly List<ClaseDeliverTracker> newList;

        public NewListTrackerDiffCallback(List<ClaseDeliverTracker> oldList, List<ClaseDeliverTracker> newList)
        {
            this.newList = newList;
            this.oldList = oldList;
        }

        public override int NewListSize => newList.Count;


        public override int OldListSize => oldList.Count;

        public override bool AreContentsTheSame(int oldItemPosition, int newItemPosition)
        {
            // The cast to object makes the call resolve to the virtual Equals(object), so an
            // override on ClaseDeliverTracker runs rather than any typed overload.
            return ((object)oldList[oldItemPosition]).Equals(newList[newItemPosition]);
        }

        public override bool AreItemsTheSame(int oldItemPosition, int newItemPosition)
        {
            return oldList[oldItemPosition].id == newList[newItemPosition].id;
        }


        /// <summary>
        /// The base returns null, so a changed row is rebound in full.
        /// </summary>
        public override Java.Lang.Object GetChangePayload(int oldItemPosition, int newItemPosition)
        {
            return base.GetChangePayload(oldItemPosition, newItemPosition);
        }
    }
}
