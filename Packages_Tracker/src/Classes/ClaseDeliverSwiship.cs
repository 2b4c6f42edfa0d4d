/*
 * Sets up a Swiship tracking provider on top of ClaseDeliverParser: both constructors run
 * Initialize after the base constructor, which builds the tracking page URL from numSeguimiento
 * and sets the display name, icon and colours.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace Classes
{
    [DataContract]
    public partial class ClaseDeliverSwiship : ClaseDeliverParser
    {
        public ClaseDeliverSwiship() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverSwiship(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.swiship.com/track?loc=en-US&id=" + numSeguimiento;
            nombreProv = "Swiship";
            pathImage = "ms-appx:///Assets/Icons/swiship-icon.png";
            providerColorBackground = "#FF000000";
            providerColorForeground = "#FFFE8300";
        }

        /// <summary>
        /// Rebuilds the same URL as Initialize so that it reflects the current numSeguimiento,
        /// since Initialize runs only during construction.
        /// </summary>
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.swiship.com/track?loc=en-US&id=" + numSeguimiento;
        }
    }

}
