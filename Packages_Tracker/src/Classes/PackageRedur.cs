/*
 * Shapes the event-list JSON for Json.NET: a rows list whose entries carry a date string, a place
 * and a description.
 */
using System.Collections.Generic;

namespace Classes
{
    public class PackageRedur
    {
        public List<RedurRows> rows { get; set; }
        public PackageRedur()
        {

        }
    }
    public class RedurRows
    {
        public string fecha { get; set; }
        public string plaza { get; set; }
        public string descripcion { get; set; }
        public RedurRows()
        {

        }
    }
}
