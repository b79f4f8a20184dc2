/*
 * Registers the Android implementations of the app's service interfaces in the MvvmLight SimpleIoc
 * default container, on top of what the shared base registrator adds. Creating an instance starts
 * registration through the base RegisterServices.
 */
using Bellenex.Core.Services;
using Bellenex.XForm.AppSettings;
using Bellenex.XForm.Droid.Services;
using GalaSoft.MvvmLight.Ioc;

namespace Bellenex.XForm.Droid.AppSettings
{
    public sealed class DependencyRegistrator : DependencyRegistratorBase
    {
        public DependencyRegistrator()
        {
            RegisterServices();
        }

        protected override void RegisterDependencyService()
        {
            // Base registrations run first, so the platform bindings below are added after the
            // shared ones.
            base.RegisterDependencyService();
            SimpleIoc.Default.Register<IServiceDeviceInfo, ServiceDeviceInfo>();
            SimpleIoc.Default.Register<IServiceLog, ServiceLog>();
            SimpleIoc.Default.Register<IServiceMailing, ServiceMailing>();
            SimpleIoc.Default.Register<IServiceNetwork, ServiceNetwork>();
            SimpleIoc.Default.Register<IServiceReminder, ServiceReminder>();
            SimpleIoc.Default.Register<IServiceRequest, ServiceRequest>();
            SimpleIoc.Default.Register<ILoginService, LoginService>();
            SimpleIoc.Default.Register<IFeedbackService, FeedbackService>();
            SimpleIoc.Default.Register<ILocalizationService, LocalizationService>();
        }
    }
}
