using System;
using Xamarin.Forms.Maps;

namespace Bellenex.Core.Models
{
    public class MessageLocation : MessageBase
    {
        private string _details;

        public string Details
        {
            // Each ", " becomes a line break, so "1 Main St, Paris" shows on two lines. Details
            // never set reads null.
            get { return _details?.Replace(", ", "\r\n"); }
            set { _details = value; }
        }
        public string BusinessName { get; set; }

        public bool HasAddress
        {
            // Coordinates still at their NaN defaults, or equal to each other, count as having no
            // address.
            get { return this.Latitude != this.Longitude && !double.IsNaN(this.Latitude); }
        }
        
        public Position Position
        {
            get { return new Position(this.Latitude, this.Longitude); }
        }

        public double Latitude { get; set; } = double.NaN;
        public double Longitude { get; set; } = double.NaN;
    }
}
