/*
 * Loads the feedback page's XAML and binds it to the feedback view model from App.Locator, while
 * keeping static references to a page instance.
 */
using Xamarin.Forms;

namespace Bellenex.XForm.Views 
{
    public partial class FeedBackPage : Controls.ExtContentPage, Core.Views.IFeedBackPage
    {
        private static FeedBackPage _instance;

        [Xamarin.Forms.Internals.Preserve]
        public FeedBackPage()
        {
            _instance = this;
            InitializeComponent();
                        
            BindingContext = App.Locator.FeedBack;
        }
        /// <summary>
        /// Set at first use of the type, while _instance is still null, so this builds one page;
        /// later constructions change _instance but not Instance.
        /// </summary>
        public static FeedBackPage Instance { get; set; } = _instance ?? new FeedBackPage();
    }
}
