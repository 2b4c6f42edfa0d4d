using System.Collections.Generic;

namespace Classes
{
    public partial class ClaseDeliverTracker
    {
        /// <summary>A new package for an order imported from a shop, tracked with that order's carrier.</summary>
        public ClaseDeliverTracker(ClaseDeliverParser order) : this(order.nombre, new List<ClaseDeliverParser> { order })
        {
        }
    }
}
