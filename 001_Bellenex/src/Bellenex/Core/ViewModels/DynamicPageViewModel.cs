using System.Collections.Generic;
using Bellenex.Core.Extensions;
using Bellenex.XForm;
using GALVANIX.VirtualAssistant.Api.Models;

namespace Bellenex.Core.ViewModels
{
    /// <summary>
    /// A page whose entries are the values of one remote configuration.
    /// </summary>
    public abstract class DynamicPageViewModel : ViewModelBaseExt
    {
        protected DynamicPageViewModel(string remoteConfigKey)
        {
            Entries = App.Settings.RemoteConfigs.GetRemoteConfig(remoteConfigKey)?.Values;
        }

        public IList<RemoteConfigValue> Entries { get; }
    }
}
