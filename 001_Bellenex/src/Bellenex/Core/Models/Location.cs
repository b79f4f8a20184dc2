/*
 * A point given by latitude and longitude, each a double.
 */
namespace Bellenex.Core.Models
{
    public class Location
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
