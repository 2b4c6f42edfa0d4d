/*
 * Supplies DiffUtil with old and new lists of ClaseAmazonOrders so a RecyclerView shows only the
 * differences; the AmazonOrder value is both identity and content.
 */
using AndroidX.RecyclerView.Widget;
using System.Collections.Generic;
using Java.Lang;

namespace Packages_Tracker
{
    public class SettingsListAmazonPackagesDiffCallback : DiffUtil.Callback
    {
        private readonly List<ClaseAmazonOrders> oldList;
        private readonly List<ClaseAmazonOrders> newList;

        /// <summary>
        /// Holds the caller's lists by reference; they are read, not copied.
        /// </summary>
        public SettingsListAmazonPackagesDiffCallback(List<ClaseAmazonOrders> oldList, List<ClaseAmazonOrders> newList)
        {
            this.newList = newList;
            this.oldList = oldList;
        }

        public override int NewListSize => newList.Count;


        public override int OldListSize => oldList.Count;

        /// <summary>
        /// Same check as AreItemsTheSame, so an order present in both lists is never rebound, even
        /// if other fields differ.
        /// </summary>
        public override bool AreContentsTheSame(int oldItemPosition, int newItemPosition)
        {
            return oldList[oldItemPosition].AmazonOrder == newList[newItemPosition].AmazonOrder;
        }

        public override bool AreItemsTheSame(int oldItemPosition, int newItemPosition)
        {
            return oldList[oldItemPosition].AmazonOrder == newList[newItemPosition].AmazonOrder;
        }


        public override Java.Lang.Object GetChangePayload(int oldItemPosition, int newItemPosition)
        {
            return base.GetChangePayload(oldItemPosition, newItemPosition);
        }
    }
}
