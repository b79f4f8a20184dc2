/*
 * Passes a bound string through the ToText extension for display, and returns any non-string
 * value, including null, unchanged.
 */
using System;
using System.Globalization;
using Bellenex.Core.Extensions;
using Xamarin.Forms;

namespace Bellenex.XForm
{
	public class HtmlToTextConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var text = value as string;

			if (text == null)
			{
				return value;
			}

			return text.ToText();
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
