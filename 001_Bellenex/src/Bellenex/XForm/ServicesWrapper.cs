/*
 * Groups the dialog, toast, user data and network services in one object. Each is set once when
 * the wrapper is built.
 */
using Bellenex.Core.Services;
using Bellenex.XForm.DataServices;
using CommonServiceLocator;

namespace Bellenex.XForm
{
    public class ServicesWrapper
    {
        public IServiceDialog ServiceDialog { get; } = ServiceLocator.Current.GetInstance<IServiceDialog>();
        /// <summary>
        /// Unlike the other two services, the toaster comes from Xamarin's DependencyService.
        /// </summary>
        public IToastNotifier Toaster { get; } = Xamarin.Forms.DependencyService.Get<IToastNotifier>();
        /// <summary>
        /// Each wrapper creates its own user data service.
        /// </summary>
        public RealDataServiceUser DataServiceUser { get; } = new RealDataServiceUser();
        public IServiceNetwork ServiceNetwork { get; } = ServiceLocator.Current.GetInstance<IServiceNetwork>();
    }
}
