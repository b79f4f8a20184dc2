/*
 * Message color converters. The foreground one reads a bool flag, and the background one ignores
 * its input and always returns white.
 */
using System;
using System.Globalization;

using Xamarin.Forms;

namespace Bellenex.XForm
{
	public class NewRequestForegroundConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// True gives a fixed hex color, while false or any non-bool value gives the
			// COLOR_FOREGROUND_MESSAGE_ME application resource; that key must exist and hold a
			// Color, or the lookup or cast throws.
			if(value is bool isMessageFromOpenRequest) return isMessageFromOpenRequest ? Color.FromHex("9CC646"): (Color)Application.Current.Resources["COLOR_FOREGROUND_MESSAGE_ME"];
			return (Color)Application.Current.Resources["COLOR_FOREGROUND_MESSAGE_ME"];
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}

	public class NewRequestBackgroundConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return Color.White;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}


}
