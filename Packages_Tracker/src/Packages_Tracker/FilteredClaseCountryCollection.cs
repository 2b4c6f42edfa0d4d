using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Classes;

namespace Packages_Tracker
{
    /// <summary>
    /// The countries a carrier may ask for, by name: one per two-letter region code the system
    /// knows.
    /// </summary>
    public class FilteredClaseCountryCollection : IEnumerable<ClaseCountry>
    {
        private readonly List<ClaseCountry> list;

        public FilteredClaseCountryCollection()
        {
            list = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .Select(c => new RegionInfo(c.Name))
                .Where(r => r.TwoLetterISORegionName.Length == 2 && r.TwoLetterISORegionName.All(char.IsLetter))
                .GroupBy(r => r.TwoLetterISORegionName)
                // DisplayName follows the UI language; with none set it is the country's own name.
                .Select(g => new ClaseCountry(g.Key, CultureInfo.CurrentUICulture.Name == "" ? g.First().EnglishName : g.First().DisplayName))
                .OrderBy(c => c.name, StringComparer.CurrentCultureIgnoreCase).ToList();
        }

        public ClaseCountry this[int position] => list[position];

        public int Count => list.Count;

        /// <summary>The country with this code, null with none.</summary>
        public ClaseCountry GetItem(string code) => list.FirstOrDefault(c => c.code == code);

        /// <summary>The countries whose name or code contains the text (any case); all for an empty text.</summary>
        public List<ClaseCountry> Filter(string text) =>
            string.IsNullOrWhiteSpace(text) ? new List<ClaseCountry>(list)
                : list.Where(c => c.name.Contains(text.Trim(), StringComparison.CurrentCultureIgnoreCase) || c.code.Equals(text.Trim(), StringComparison.OrdinalIgnoreCase)).ToList();

        public IEnumerator<ClaseCountry> GetEnumerator() => list.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
