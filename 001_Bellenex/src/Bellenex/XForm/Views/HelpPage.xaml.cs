/*
 * Loads the help page's XAML and exposes one shared page instance through a static property.
 */
using Xamarin.Forms;
using Prism.Commands;

namespace Bellenex.XForm.Views
{
    public partial class HelpPage : Controls.ExtContentPage, Core.Views.IHelpPage
    {
        private static HelpPage _instance;

        [Xamarin.Forms.Internals.Preserve]
        public HelpPage()
        {            
            _instance = this;
            InitializeComponent();
        }

        /// <summary>
        /// Set at first use of the type, before any constructor has set _instance, so this builds
        /// one page that the getter always returns.
        /// </summary>
        public static HelpPage Instance { get; } = _instance ?? (_instance = new HelpPage());
    }
}
