/*
 * Groups a list of status entries under one key; both start empty rather than null.
 */
using System.Collections.Generic;

namespace Classes
{
    public class EstadosCategory
    {
        public string Key { get; set; }
        public List<ClaseEstado> Items { get; set; }
        public EstadosCategory()
        {
            Key = "";
            Items = new List<ClaseEstado>();
        }
    }
}
