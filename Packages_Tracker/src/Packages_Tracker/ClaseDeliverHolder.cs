/*
 * Wraps a single ClaseDeliverParser in a mutable property so it can be passed around as one
 * object.
 */
namespace Packages_Tracker
{
    public class ClaseDeliverHolder
    {
        public global::Classes.ClaseDeliverParser deliver { get; set; }

        public ClaseDeliverHolder(global::Classes.ClaseDeliverParser deliver)
        {
            this.deliver = deliver;
        }
    }
}
