/*
 * Lets subclasses send a parameter as JSON in an HTTP POST and read the JSON reply as T. The
 * network, dialog and log services are fetched from the service locator on first use and then kept
 * in fields. If there is no connection, it shows a message and returns default(T) without sending
 * anything. A reply with a failure status also returns default(T).
 */
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Bellenex.Core.Services;
using Bellenex.XForm.Helpers;
using CommonServiceLocator;
using Newtonsoft.Json;

namespace Bellenex.XForm.DataServices
{
    public abstract class BaseRealDataService
    {
        private readonly HttpClient _clientHttp = new HttpClient();
        private IServiceDialog _serviceDialog;
        private IServiceLog _serviceLog;
        private IServiceNetwork _serviceNetwork;

        protected BaseRealDataService()
        {
        }

        /// <summary>
        /// Each of these three properties asks the locator only on first read, so building the
        /// object does not need the services to be registered yet.
        /// </summary>
        public IServiceNetwork ServiceNetwork => _serviceNetwork ?? (_serviceNetwork = ServiceLocator.Current.GetInstance<IServiceNetwork>());
        public IServiceDialog ServiceDialog => _serviceDialog ?? (_serviceDialog = ServiceLocator.Current.GetInstance<IServiceDialog>());
        public IServiceLog ServiceLog => _serviceLog ?? (_serviceLog = ServiceLocator.Current.GetInstance<IServiceLog>());

        /// <summary>
        /// It logs the URL and status for every reply. The body is read in every case but is only
        /// deserialized when the status is a success code.
        /// </summary>
        public async Task<T> GetWebServiceResult<T>(string url, object parameter)
        {
            if (!ServiceNetwork.IsConnected())
            {
                await ServiceDialog.ShowMessage("Aucune connexion détéctée", "Problème de connexion");
                return default(T);

            }

            // A null parameter is passed to the serializer as it is.
            var content = new StringContent(HelperJson.Serialize(parameter), Encoding.UTF8, "application/json");

            var response = await _clientHttp.PostAsync(url, content);
            ServiceLog.Log($"Call to : {url} : {response.StatusCode}");
            if (response != null)
            {
                var json = response.Content.ReadAsStringAsync().Result;
                if (response.IsSuccessStatusCode)
                {
                    return JsonConvert.DeserializeObject<T>(json);
                }
            }

            return default(T);
        }
    }
}
