/*
 * Lets DiffUtil work out how a list of ClaseDeliverHolder rows changed: a row is the same item
 * when its deliver has the same id, and unchanged when Equals holds.
 */
using Android.OS;
using AndroidX.RecyclerView.Widget;
using Java.Lang;
using System.Collections.Generic;

namespace Packages_Tracker
{
    public class NewParsersDiffCallback : DiffUtil.Callback
    {
        private readonly List<ClaseDeliverHolder> oldList;
        private readonly List<ClaseDeliverHolder> newList;

        public NewParsersDiffCallback(List<ClaseDeliverHolder> oldList, List<ClaseDeliverHolder> newList)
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

        public override bool AreItemsTheSame(int oldItemPosition, int newItemPosition)
        {
            // Dereferences deliver on both sides, so every holder in either list needs a non-null
            // deliver or this throws NullReferenceException.
            return oldList[oldItemPosition].deliver.id == newList[newItemPosition].deliver.id;
        }


        /// <summary>
        /// Returning the base value, null, makes each changed row rebind fully.
        /// </summary>
        public override Java.Lang.Object GetChangePayload(int oldItemPosition, int newItemPosition)
        {
            return base.GetChangePayload(oldItemPosition, newItemPosition);
        }   
    }
}
