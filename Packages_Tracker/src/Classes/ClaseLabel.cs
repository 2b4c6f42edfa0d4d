/*
 * A user label made of four DataContract text members; ClaseTrackersList.GetKnownTypes includes
 * this type, so the DataContractSerializer that writes and reads the packages can handle it.
 */
using System.Runtime.Serialization;

namespace Classes
{
    /// <summary>
    /// A label the user puts on packages.
    /// </summary>
    [DataContract]
    public class ClaseLabel
    {
        [DataMember] public string id { get; set; }
        [DataMember] public string nombre { get; set; }
        [DataMember] public string color { get; set; }
        [DataMember] public string description { get; set; }

        /// <summary>
        /// The values are copied as given, with no checks, so null or empty values stay as they
        /// are.
        /// </summary>
        public ClaseLabel(string id, string nombre, string color, string description)
        {
            this.id = id;
            this.nombre = nombre;
            this.color = color;
            this.description = description;
        }
    }
}
