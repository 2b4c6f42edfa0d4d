/*
 * Supplies DiffUtil with old and new lists of ClaseCountry so a RecyclerView adapter updates only
 * what differs; countries are matched and compared by code alone.
 */
using AndroidX.RecyclerView.Widget;
using Classes;
using System.Collections.Generic;
using Java.Lang;
using System;

namespace Packages_Tracker
{
    public class SettingsListCountriesDiffCallback : DiffUtil.Callback
    {
        private readonly List<ClaseCountry> oldList;
        private readonly List<ClaseCountry> newList;

        public SettingsListCountriesDiffCallback(List<ClaseCountry> oldList, List<ClaseCountry> newList)
        {
            this.newList = newList;
            this.oldList = oldList;
        }

        public override int NewListSize => newList.Count;

        public override int OldListSize => oldList.Count;

        /// <summary>
        /// Identical to the identity test, so a country whose code appears in both lists is
        /// reported unchanged and keeps its bound view.
        /// </summary>
        public override bool AreContentsTheSame(int oldItemPosition, int newItemPosition)
        {
            return oldList[oldItemPosition].code == newList[newItemPosition].code;
        }

        public override bool AreItemsTheSame(int oldItemPosition, int newItemPosition)
        {
            return oldList[oldItemPosition].code == newList[newItemPosition].code;
        }


        /// <summary>
        /// The base returns null, so no partial-update payload is produced.
        /// </summary>
        public override Java.Lang.Object GetChangePayload(int oldItemPosition, int newItemPosition)
        {
            return base.GetChangePayload(oldItemPosition, newItemPosition);
        }
    }
}
