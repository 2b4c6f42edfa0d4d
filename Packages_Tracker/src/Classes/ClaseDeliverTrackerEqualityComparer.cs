using System.Collections.Generic;

namespace Classes
{
    /// <summary>
    /// Two packages are the same package when they have the same id (copies of it from two
    /// devices).
    /// </summary>
    public class ClaseDeliverTrackerEqualityComparer : IEqualityComparer<ClaseDeliverTracker>
    {
        public bool Equals(ClaseDeliverTracker x, ClaseDeliverTracker y) =>
            ReferenceEquals(x, y) || (x != null && y != null && x.id == y.id);

        public int GetHashCode(ClaseDeliverTracker obj) => obj?.id?.GetHashCode() ?? 0;
    }
}
