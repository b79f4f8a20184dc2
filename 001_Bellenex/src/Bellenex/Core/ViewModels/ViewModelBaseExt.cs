/*
 * Gives every page view model an IsLoading flag with its inverse CanExecute, plus accessors for
 * the shared services. The services are looked up in ServiceLocator on every access rather than
 * cached, so they follow whatever container DependencyRegistratorBase.RegisterServices last
 * installed, and they must be registered there before a view model first uses them.
 */
using System.Globalization;
using Bellenex.Core.Services;
using Bellenex.XForm;
using Bellenex.XForm.DataServices;
using CommonServiceLocator;
using GalaSoft.MvvmLight;

namespace Bellenex.Core.ViewModels
{
    /// <summary>
    /// Busy state and the services every page view model uses.
    /// </summary>
    public abstract class ViewModelBaseExt : ViewModelBase
    {
        private bool _isLoading;

        /// <summary>
        /// Hook for a view model that prepares its data when its page appears.
        /// </summary>
        public virtual void InitializeViewModel()
        {
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                if (_isLoading == value) return;
                _isLoading = value;
                RaisePropertyChanged();
                // CanExecute has no field of its own, so its change is announced here together
                // with IsLoading's.
                RaisePropertyChanged(() => CanExecute);
            }
        }

        public bool CanExecute => !IsLoading;

        /// <summary>
        /// Resolved from the locator on each read; an unregistered interface fails here, at first
        /// use, not at construction.
        /// </summary>
        public IServiceDialog ServiceDialog => ServiceLocator.Current.GetInstance<IServiceDialog>();

        public IServiceNavigation ServiceNavigation => ServiceLocator.Current.GetInstance<IServiceNavigation>();

        public ILocalizationService LocalizationService => ServiceLocator.Current.GetInstance<ILocalizationService>();

        public ILoginService LoginService => ServiceLocator.Current.GetInstance<ILoginService>();

        public RealDataServiceUser DataServiceUser => App.Services.DataServiceUser;

        /// <summary>
        /// Asks LocalizationService on every read, so it reflects a culture change made after the
        /// view model was built.
        /// </summary>
        public CultureInfo CurrentCulture => LocalizationService.GetCurrentCultureInfo();
    }
}
