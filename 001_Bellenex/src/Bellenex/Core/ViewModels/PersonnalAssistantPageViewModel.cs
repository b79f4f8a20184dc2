using System;
using System.Collections.Generic;
using System.Linq;
using Bellenex.Contracts.DataServices;
using Bellenex.Core.Models;
using Bellenex.Core.Services;
using Bellenex.XForm;
using Bellenex.XForm.Helpers;
using CommonServiceLocator;
using GALVANIX.VirtualAssistant.Api.Parameters;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Bellenex.Core.ViewModels
{
    /// <summary>
    /// The user's demands, kept in storage and refreshed from the server when a push says a
    /// request changed.
    /// </summary>
    public sealed class PersonnalAssistantPageViewModel : ViewModelBaseExt
    {
        private const string DemandsKey = "Demands";

        [Preserve]
        public PersonnalAssistantPageViewModel()
        {
            Demands = Storage.LoadData<List<DemandViewModel>>(DemandsKey) ?? new List<DemandViewModel>();
            ApplyPendingPayloads();

            // "ticks:ids" from the push listener while the app runs; ids that are no request id
            // update nothing.
            MessagingCenter.Subscribe<App, string>(this, Messages.IncomingPayloadReceivedInternal,
                (app, payload) => { if (Guid.TryParse(payload.Split(':')[1], out var id)) OnUpdatedRequest(id); });
            // A notification's JSON handed on by the activity it opened.
            MessagingCenter.Subscribe<App, string>(this, Messages.IncomingPayloadReceived,
                (app, payload) => OnUpdatedRequest(Guid.Parse(HelperJson.Deserialize<NotificationPush>(payload).Id.ToString())));
        }

        private static IServiceStorage Storage => ServiceLocator.Current.GetInstance<IServiceStorage>();

        private static IDataServiceRequest DataServiceRequest => ServiceLocator.Current.GetInstance<IDataServiceRequest>();

        public List<DemandViewModel> Demands { get; }

        /// <summary>
        /// Applies the ids received by push while this list was not loaded or the app was in the
        /// background, then empties the queue.
        /// </summary>
        public void ApplyPendingPayloads()
        {
            foreach (var id in App.Settings.PendingPayloads.ToList())
            {
                OnUpdatedRequest(Guid.Parse(id));
            }
            App.Settings.PendingPayloads = new List<string>();
        }

        /// <summary>
        /// Fetches the request and updates or adds it, then sorts and stores the list.
        /// </summary>
        public async void OnUpdatedRequest(Guid requestId)
        {
            var result = await DataServiceRequest.GetRequest(new GetRequestParameters
            {
                AssistantId = App.Settings.AssistantId,
                RequestId = requestId
            });
            if (result == null || !result.IsSuccess || result.Value == null)
            {
                return;
            }

            var demand = Demands.FirstOrDefault(d => d.IdDemand == requestId);
            if (demand == null)
            {
                demand = new DemandViewModel { IdDemand = requestId };
                Demands.Add(demand);
            }
            demand.Object = result.Value.Object;
            demand.Description = result.Value.Description;
            demand.DateDemand = result.Value.LastUpdate;

            Demands.Sort((modelA, modelB) => modelB.DateDemand.CompareTo(modelA.DateDemand));
            SaveRequests();
        }

        public void SaveRequests()
        {
            Storage.SaveData(DemandsKey, Demands);
        }

        /// <summary>
        /// Stops answering the app's payload messages.
        /// </summary>
        public override void Cleanup()
        {
            MessagingCenter.Unsubscribe<App, string>(this, Messages.IncomingPayloadReceivedInternal);
            MessagingCenter.Unsubscribe<App, string>(this, Messages.IncomingPayloadReceived);
            base.Cleanup();
        }
    }
}
