namespace Classes
{
    /// <summary>The names the detail's map reads a place by.</summary>
    public partial class ClaseLocation
    {
        public string location => lugar;
        public double locLat => lat;
        public double locLong => lng;
    }
}
