using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Text;

namespace Classes
{
    /// <summary>
    /// The packages and the sync state as the store keeps them, and as text (DataContract XML)
    /// for the backup and sync files.
    /// </summary>
    public static partial class IO
    {
        /// <summary>The kinds of data file: the packages and the sync state.</summary>
        public enum IOFileTypes { Delivers, Sync }

        /// <summary>Every stored package with its carriers and states.</summary>
        public static List<ClaseDeliverTracker> LoadDataDelivers() => ClaseDB.GetAllDelivers();

        /// <summary>Replaces the stored packages with these.</summary>
        public static void SaveData(List<ClaseDeliverTracker> delivers) => ClaseDB.UpdateAllDelivers(delivers);

        /// <summary>Stores the sync state.</summary>
        public static void SaveData(ClaseSync sync) => ClaseDB.AddSync(LoadDataToString(IOFileTypes.Sync, sync, null));

        /// <summary>
        /// The data as text; with no data, what the store holds of that kind (the packages, or
        /// the stored sync text, empty with none).
        /// </summary>
        public static string LoadDataToString(IOFileTypes type, object data, IEnumerable<Type> knownTypes)
        {
            if (data == null)
            {
                if (type == IOFileTypes.Sync)
                    return ClaseDB.GetSync()?.Sync ?? "";
                data = LoadDataDelivers();
                knownTypes ??= ClaseTrackersList.GetKnownTypes();
            }
            var serializer = new DataContractSerializer(data.GetType(), knownTypes ?? Array.Empty<Type>());
            using var stream = new MemoryStream();
            serializer.WriteObject(stream, data);
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        /// <summary>Stores a file's text: the packages replace the stored ones, a sync text is kept as it is.</summary>
        public static void SaveDataFromString(IOFileTypes type, string data)
        {
            if (type == IOFileTypes.Sync)
            {
                ClaseDB.AddSync(data);
            }
            else if (LoadFromData(data, typeof(List<ClaseDeliverTracker>), ClaseTrackersList.GetKnownTypes()) is List<ClaseDeliverTracker> delivers)
            {
                SaveData(delivers);
            }
        }

        /// <summary>The object of that type read from text, null from empty text.</summary>
        public static object LoadFromData(string data, Type type, IEnumerable<Type> knownTypes = null)
        {
            if (string.IsNullOrEmpty(data))
                return null;
            var serializer = new DataContractSerializer(type, knownTypes ?? Array.Empty<Type>());
            using var stream = new MemoryStream(Encoding.UTF8.GetBytes(data));
            return serializer.ReadObject(stream);
        }
    }
}
