// Stand-in for Android.Locations.Geocoder: the device's geocoding service is not here, so a place
// name finds no address.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Android.Locations
{
    public class Address
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public class Geocoder
    {
        public Geocoder(Android.Content.Context context) { }

        public Task<IList<Address>> GetFromLocationNameAsync(string locationName, int maxResults) =>
            Task.FromResult<IList<Address>>(new List<Address>());
    }
}
