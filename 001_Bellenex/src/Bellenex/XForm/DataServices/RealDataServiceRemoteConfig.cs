using System.Threading.Tasks;
using GALVANIX.VirtualAssistant.Api.Models;
using GALVANIX.VirtualAssistant.Api.Parameters;

namespace Bellenex.XForm.DataServices
{
    /// <summary>
    /// Remote configurations of the web API; the result is null offline or on an error status.
    /// </summary>
    public class RealDataServiceRemoteConfig : BaseRealDataService
    {
        public Task<RemoteConfigSetServiceResult> GetConfig(GetConfigParameters parameters)
        {
            return GetWebServiceResult<RemoteConfigSetServiceResult>(App.Settings.ApiUrl + "/api/RemoteConfigs/GetConfig", parameters);
        }
    }
}
