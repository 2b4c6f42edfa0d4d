using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Classes;

namespace Packages_Tracker
{
    /// <summary>
    /// The carriers' settings rows in the order a list shows them: by name, or the most used first.
    /// Showing or hiding all of them is written to the store.
    /// </summary>
    public class FilteredClaseDeliversDBCollection : IEnumerable<ClaseDeliverDB>
    {
        private readonly List<ClaseDeliverDB> list;

        public FilteredClaseDeliversDBCollection(List<ClaseDeliverDB> listProviders, bool sortMostUsed)
        {
            var byName = listProviders.OrderBy(p => p.NombreProv, StringComparer.CurrentCultureIgnoreCase);
            list = (sortMostUsed ? byName.OrderByDescending(p => p.CountUsed) : byName).ToList();
        }

        public ClaseDeliverDB this[int position] => list[position];

        public int Count => list.Count;

        public int CountSelected() => list.Count(p => p.Visible);

        public bool IsSelectAll() => list.All(p => p.Visible);

        public void SelectAll() => SetVisible(true);

        public void UnSelectAll() => SetVisible(false);

        private void SetVisible(bool visible)
        {
            foreach (var provider in list.Where(p => p.Visible != visible))
            {
                provider.Visible = visible;
                ClaseDB.UpdateDeliverSettings(provider.NombreProvFix, visible);
            }
        }

        /// <summary>The carriers whose name contains the text (any case); all of them for an empty text.</summary>
        public List<ClaseDeliverDB> Filter(string text) =>
            string.IsNullOrWhiteSpace(text) ? new List<ClaseDeliverDB>(list)
                : list.Where(p => (p.NombreProv ?? "").Contains(text.Trim(), StringComparison.CurrentCultureIgnoreCase)).ToList();

        public IEnumerator<ClaseDeliverDB> GetEnumerator() => list.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
