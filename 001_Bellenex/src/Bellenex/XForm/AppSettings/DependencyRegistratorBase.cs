/*
 * Fills the SimpleIoc container that ServiceLocator and the view models read from.
 * RegisterServices must run first: it empties the container, points ServiceLocator at it and then
 * calls the virtual RegisterDependencyService, where the shared services, page view models and
 * page interfaces are registered and a platform subclass adds its own.
 */
using Bellenex.Contracts.DataServices;
using Bellenex.Core.Services;
using Bellenex.Core.ViewModels;
using Bellenex.Core.Views;
using Bellenex.XForm.DataServices;
using Bellenex.XForm.Services;
using Bellenex.XForm.Views;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Ioc;

namespace Bellenex.XForm.AppSettings
{
    /// <summary>
    /// Shared registrations; each platform adds its own services in an override.
    /// </summary>
    public abstract class DependencyRegistratorBase
    {
        /// <summary>
        /// Each new App starts from an empty container, so its view models are new.
        /// </summary>
        protected void RegisterServices()
        {
            // Runs before the reset, while the previous container's registrations are still in
            // place.
            ViewModelLocator.Cleanup();
            SimpleIoc.Default.Reset();
            // ViewModelBaseExt's service properties resolve through this provider, so it must
            // point at SimpleIoc.Default before any view model reads a service.
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);
            // Virtual call; a platform override that skips base.RegisterDependencyService leaves
            // the shared registrations below out of the container.
            RegisterDependencyService();
        }

        protected virtual void RegisterDependencyService()
        {
            SimpleIoc.Default.Register<IServiceDialog, ServiceDialog>();
            SimpleIoc.Default.Register<IServiceNavigation, ServiceNavigation>();
            SimpleIoc.Default.Register<IServiceStorage, ServiceStorage>();
            SimpleIoc.Default.Register<IDataServiceRequest, RealDataServiceRequest>();

            // SimpleIoc creates each registered class on its first GetInstance and hands back that
            // same instance afterwards, so every page shares one view model per container.
            SimpleIoc.Default.Register<ClientServicePageViewModel>();
            SimpleIoc.Default.Register<DemandPageViewModel>();
            SimpleIoc.Default.Register<FeedBackPageViewModel>();
            SimpleIoc.Default.Register<HelpPageViewModel>();
            SimpleIoc.Default.Register<LegalAssistantPageViewModel>();
            SimpleIoc.Default.Register<NewDemandPageViewModel>();
            SimpleIoc.Default.Register<PasswordForgottenPageViewModel>();
            SimpleIoc.Default.Register<PersonnalAssistantPageViewModel>();
            SimpleIoc.Default.Register<ProfilPageViewModel>();

            SimpleIoc.Default.Register<IFeedBackPage, FeedBackPage>();
            SimpleIoc.Default.Register<IHelpPage, HelpPage>();
            SimpleIoc.Default.Register<IMenuPage, MenuPage>();
            SimpleIoc.Default.Register<INewsPage, NewsPage>();
            SimpleIoc.Default.Register<IPasswordForgottenPage, PasswordForgottenPage>();
            SimpleIoc.Default.Register<IProfilPage, ProfilPage>();
        }
    }
}
