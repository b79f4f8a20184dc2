[assembly: global::Android.Runtime.ResourceDesignerAttribute("Bellenex.XForm.Droid.Resource")]

namespace Bellenex.XForm.Droid
{
    public partial class Resource
    {
        public partial class Attribute
        {
            public const int colorPrimary = 0x7f010000;
        }

        public partial class Drawable
        {
            public const int ic_notification_2 = 0x7f020000;
            public const int trans = 0x7f020001;
        }

        public partial class Color
        {
            public const int blue_light = 0x7f030000;
        }

        public partial class Style
        {
            public const int WaxTheme = 0x7f040000;
            public const int Theme_Splash = 0x7f040001;
        }
    }
}
