/*
 * Loads the news page's XAML and exposes its binding context as a typed view model.
 */
using Bellenex.Core.ViewModels;
using Xamarin.Forms;

namespace Bellenex.XForm.Views
{
    public partial class NewsPage : Controls.ExtContentPage, Core.Views.INewsPage
    {
        [Xamarin.Forms.Internals.Preserve]
        public NewsPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        /// <summary>
        /// Gives null when BindingContext is unset or is not a NewsPageViewModel, so callers must
        /// check before use.
        /// </summary>
        public NewsPageViewModel ViewModel
        {
            get { return BindingContext as NewsPageViewModel; }
        }
    }
}
