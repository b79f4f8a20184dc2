using System;

namespace Bellenex.Core.Models
{
    /// <summary>
    /// An item of the demand list: a request of the user as last read from the server.
    /// </summary>
    public class DemandViewModel
    {
        public Guid IdDemand { get; set; }

        public string Object { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Date of the request's last update; the list is sorted on it, newest first.
        /// </summary>
        public DateTime DateDemand { get; set; }
    }
}
