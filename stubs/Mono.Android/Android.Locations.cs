// Stands in for Mono.Android's Android.Locations; there is no Android here. The device's position and the address
// found there are what the device shell gives (AndroidHost.SetLocation).
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;

namespace Android.Locations
{
    /// <summary>A position of the device: its latitude, its longitude and the provider that gave it.</summary>
    public class Location : Java.Lang.Object
    {
        public Location(string _provider)
        {
            Provider = _provider;
        }

        public string Provider { get; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    /// <summary>A postal address found at a position: street number, street, postcode and town.</summary>
    public class Address : Java.Lang.Object
    {
        public string SubThoroughfare { get; set; }
        public string Thoroughfare { get; set; }
        public string PostalCode { get; set; }
        public string Locality { get; set; }
    }

    /// <summary>Every provider knows the position the device was given (null before any).</summary>
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";
        internal static readonly LocationManager Instance = new LocationManager();
        internal static Location position;
        internal static Address address;

        public Location GetLastKnownLocation(string _provider)
        {
            return position == null ? null : new Location(_provider) { Latitude = position.Latitude, Longitude = position.Longitude };
        }
    }

    /// <summary>The address found at the device's position is the one it was given with it; elsewhere, none.</summary>
    public class Geocoder : Java.Lang.Object
    {
        public Geocoder(Context _context)
        {
        }

        public IList<Address> GetFromLocation(double _latitude, double _longitude, int _maxResults)
        {
            Location p = LocationManager.position;
            return p != null && LocationManager.address != null && p.Latitude == _latitude && p.Longitude == _longitude && _maxResults > 0
                ? new List<Address> { LocationManager.address } : new List<Address>();
        }

        public Task<IList<Address>> GetFromLocationAsync(double _latitude, double _longitude, int _maxResults)
        {
            return Task.Run(() => GetFromLocation(_latitude, _longitude, _maxResults));
        }
    }
}
