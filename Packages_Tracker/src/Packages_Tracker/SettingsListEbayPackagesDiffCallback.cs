/*
 * Supplies DiffUtil with old and new lists of ClaseEbayOrders so a RecyclerView applies only the
 * differences; eBayOrder is both the identity key and the only content compared.
 */
using AndroidX.RecyclerView.Widget;
using System.Collections.Generic;
using Java.Lang;

namespace Packages_Tracker
{
    public class SettingsListEbayPackagesDiffCallback : DiffUtil.Callback
    {
        private readonly List<ClaseEbayOrders> oldList;
        private readonly List<ClaseEbayOrders> newList;

        /// <summary>
        /// Stores both lists as given; DiffUtil reads their sizes and items through the members
        /// below.
        /// </summary>
        public SettingsListEbayPackagesDiffCallback(List<ClaseEbayOrders> oldList, List<ClaseEbayOrders> newList)
        {
            this.newList = newList;
            this.oldList = oldList;
        }

        public override int NewListSize => newList.Count;


        public override int OldListSize => oldList.Count;

        /// <summary>
        /// Because this repeats the identity test, a matching eBayOrder always counts as unchanged
        /// and that row is not rebound.
        /// </summary>
        public override bool AreContentsTheSame(int oldItemPosition, int newItemPosition)
        {
            return oldList[oldItemPosition].eBayOrder == newList[newItemPosition].eBayOrder;
        }

        public override bool AreItemsTheSame(int oldItemPosition, int newItemPosition)
        {
            return oldList[oldItemPosition].eBayOrder == newList[newItemPosition].eBayOrder;
        }


        public override Java.Lang.Object GetChangePayload(int oldItemPosition, int newItemPosition)
        {
            return base.GetChangePayload(oldItemPosition, newItemPosition);
        }
    }
}
