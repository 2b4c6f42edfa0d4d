using System;
using System.Collections.Generic;
using System.Linq;

namespace Classes
{
    /// <summary>
    /// The carrier registry: every carrier parser of the app, known by its class name
    /// (nombreProvFix). ClaseDeliverAuto is the detector, not a carrier, so it is left out.
    /// </summary>
    public static partial class ClaseTrackersList
    {
        private static readonly Lazy<Dictionary<string, Type>> trackers = new Lazy<Dictionary<string, Type>>(() =>
            typeof(ClaseDeliverParser).Assembly.GetTypes()
                .Where(t => t.IsSubclassOf(typeof(ClaseDeliverParser)) && !t.IsAbstract && t != typeof(ClaseDeliverAuto)
                    && t.GetConstructor(Type.EmptyTypes) != null)
                .OrderBy(t => t.Name, StringComparer.Ordinal)
                .ToDictionary(t => t.Name));

        /// <summary>A new carrier template for the key, null for an unknown key.</summary>
        public static ClaseDeliverParser GetItem(string nameProvFix)
        {
            if (string.IsNullOrEmpty(nameProvFix) || !trackers.Value.TryGetValue(nameProvFix, out Type type))
                return null;
            return (ClaseDeliverParser)Activator.CreateInstance(type);
        }

        /// <summary>The settings row of every carrier, as a new store is filled with them.</summary>
        public static List<ClaseDeliverDB> ListTrackersInit() =>
            trackers.Value.Keys.Select(key => new ClaseDeliverDB(GetItem(key))).ToList();

        /// <summary>The carriers of this version that the store has no settings row for yet.</summary>
        public static List<ClaseDeliverParser> ListNewTrackers() =>
            trackers.Value.Keys.Where(key => string.IsNullOrEmpty(ClaseDB.GetDeliverSettings(key)?.NombreProvFix))
                .Select(GetItem).ToList();

        /// <summary>The types a DataContract serializer needs to read and write packages.</summary>
        public static List<Type> GetKnownTypes() =>
            trackers.Value.Values.Concat(new[] { typeof(ClaseDeliverParser), typeof(ClaseDeliverTracker), typeof(ClaseEstado), typeof(ClaseLabel) }).ToList();
    }
}
