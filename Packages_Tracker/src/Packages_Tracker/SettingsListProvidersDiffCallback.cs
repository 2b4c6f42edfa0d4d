/*
 * Supplies DiffUtil with old and new ClaseDeliverDB lists; a provider keeps its identity through
 * NombreProvFix, and its row counts as changed when Visible differs.
 */
using AndroidX.RecyclerView.Widget;
using Classes;
using System.Collections.Generic;
using Java.Lang;
using System;

namespace Packages_Tracker
{
    public class SettingsListProvidersDiffCallback : DiffUtil.Callback
    {
        private readonly List<ClaseDeliverDB> oldList;
        private readonly List<ClaseDeliverDB> newList;

        public SettingsListProvidersDiffCallback(List<ClaseDeliverDB> oldList, List<ClaseDeliverDB> newList)
        {
            this.newList = newList;
            this.oldList = oldList;
        }

        public override int NewListSize => newList.Count;

        public override int OldListSize => oldList.Count;

        /// <summary>
        /// Example: a provider with the same NombreProvFix whose Visible goes from true to false
        /// matches as the same item but fails this test, so its row is rebound in place rather than
        /// removed and reinserted.
        /// </summary>
        public override bool AreContentsTheSame(int oldItemPosition, int newItemPosition)
        {
            return oldList[oldItemPosition].NombreProvFix == newList[newItemPosition].NombreProvFix && oldList[oldItemPosition].Visible == newList[newItemPosition].Visible;
        }

        public override bool AreItemsTheSame(int oldItemPosition, int newItemPosition)
        {
            return oldList[oldItemPosition].NombreProvFix == newList[newItemPosition].NombreProvFix;
        }


        public override Java.Lang.Object GetChangePayload(int oldItemPosition, int newItemPosition)
        {
            return base.GetChangePayload(oldItemPosition, newItemPosition);
        }
    }
}
