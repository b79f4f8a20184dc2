using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;
using Bellenex.Core.Services;
using Bellenex.XForm;
using Xamarin.Forms;
using System.Net.Http;
using Microsoft.Rest;
using System.Linq;

namespace Bellenex.Core.ViewModels
{
    /// <summary>
    /// This class contains references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// <para>
    /// Use the <strong>mvvmlocatorproperty</strong> snippet to add ViewModels
    /// to this locator.
    /// </para>
    /// <para>
    /// In Silverlight and WPF, place the ViewModelLocator in the App.xaml resources:
    /// </para>
    /// <code>
    /// &lt;Application.Resources&gt;
    ///     &lt;vm:ViewModelLocator xmlns:vm="clr-namespace:Bellenex.Core.ViewModels"
    ///                                  x:Key="Locator" /&gt;
    /// &lt;/Application.Resources&gt;
    /// </code>
    /// <para>
    /// Then use:
    /// </para>
    /// <code>
    /// DataContext="{Binding Source={StaticResource Locator}, Path=ViewModelName}"
    /// </code>
    /// <para>
    /// You can also use Blend to do all this with the tool's support.
    /// </para>
    /// <para>
    /// See http://www.galasoft.ch/mvvm
    /// </para>
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// Cleans up every view model the container has created, so none of them answers the
        /// app's messages once a new App has its own.
        /// </summary>
        public static void Cleanup()
        {
            foreach (var viewModel in new[]
            {
                typeof(ClientServicePageViewModel), typeof(DemandPageViewModel), typeof(FeedBackPageViewModel),
                typeof(HelpPageViewModel), typeof(LegalAssistantPageViewModel), typeof(NewDemandPageViewModel),
                typeof(PasswordForgottenPageViewModel), typeof(PersonnalAssistantPageViewModel), typeof(ProfilPageViewModel)
            }.SelectMany(SimpleIoc.Default.GetAllCreatedInstances).OfType<ViewModelBase>())
            {
                viewModel.Cleanup();
            }
        }

        /// <summary>
        /// Each getter asks the container on every read. Whether it returns a shared or a new
        /// instance depends on how the type was registered, and an unregistered type fails to
        /// resolve.
        /// </summary>
        public ClientServicePageViewModel ClientService
        {
            get { return ServiceLocator.Current.GetInstance<ClientServicePageViewModel>(); }
        }

        public DemandPageViewModel Demand
        {
            get { return ServiceLocator.Current.GetInstance<DemandPageViewModel>(); }
        }

        public FeedBackPageViewModel FeedBack
        {
            get { return ServiceLocator.Current.GetInstance<FeedBackPageViewModel>(); }
        }

        public HelpPageViewModel Help
        {
            get { return ServiceLocator.Current.GetInstance<HelpPageViewModel>(); }
        }

        public LegalAssistantPageViewModel LegalAssistance
        {
            get { return ServiceLocator.Current.GetInstance<LegalAssistantPageViewModel>(); }
        }

        public NewDemandPageViewModel NewDemand
        {
            get { return ServiceLocator.Current.GetInstance<NewDemandPageViewModel>(); }
        }

        public PasswordForgottenPageViewModel PasswordForgotten
        {
            get { return ServiceLocator.Current.GetInstance<PasswordForgottenPageViewModel>(); }
        }

        public PersonnalAssistantPageViewModel PersonnalAssistance
        {
            get { return ServiceLocator.Current.GetInstance<PersonnalAssistantPageViewModel>(); }
        }

        /// <summary>
        /// The ProfilPageViewModel constructor reads App.Settings.User, so this property resolves
        /// only once a user is loaded.
        /// </summary>
        public ProfilPageViewModel Profil
        {
            get { return ServiceLocator.Current.GetInstance<ProfilPageViewModel>(); }
        }
    }
}
