/*
 * Describes the device by its model, operating system version and app version.
 */
namespace Bellenex.Core.Models
{
    public class DeviceInfo
    {
        public string DeviceModel { get; set; }
        public string OsVersion { get; set; }
        public string AppVersion { get; set; }
    }
}
