/*
 * Posts user parameters to the Users operations of the web API through
 * BaseRealDataService.GetWebServiceResult. PasswordForgottenPageViewModel calls SendResetLink,
 * which answers with a bare BaseServiceResult whose IsSuccess the view model reads.
 */
using System.Threading.Tasks;
using GALVANIX.VirtualAssistant.Api.Models;
using GALVANIX.VirtualAssistant.Api.Parameters;

namespace Bellenex.XForm.DataServices
{
    /// <summary>
    /// User operations of the web API; each result is null offline or on an error status.
    /// </summary>
    public class RealDataServiceUser : BaseRealDataService
    {
        /// <summary>
        /// Built like RealDataServiceRequest.Url: ApiUrl, then /api/Users/, then the operation
        /// name, with no separator handling.
        /// </summary>
        private static string Url(string operation) => App.Settings.ApiUrl + "/api/Users/" + operation;

        public Task<UserServiceResult> Authenticate(AuthenticateParameters parameters)
        {
            return GetWebServiceResult<UserServiceResult>(Url("Authenticate"), parameters);
        }

        public Task<BooleanServiceResult> ChangePassword(ChangePasswordParameters parameters)
        {
            return GetWebServiceResult<BooleanServiceResult>(Url("ChangePassword"), parameters);
        }

        public Task<UserServiceResult> UpdateUser(UpdateUserParameters parameters)
        {
            return GetWebServiceResult<UserServiceResult>(Url("UpdateUser"), parameters);
        }

        public Task<BaseServiceResult> SendResetLink(SendResetLinkParameters parameters)
        {
            return GetWebServiceResult<BaseServiceResult>(Url("SendResetLink"), parameters);
        }
    }
}
