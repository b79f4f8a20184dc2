/*
 * Reads the current CultureInfo and sets a new one, reporting success as a bool.
 */
using System.Globalization;

namespace Bellenex.Core.Services
{
	public interface ILocalizationService
	{
		CultureInfo GetCurrentCultureInfo();

		bool SetLocale(CultureInfo ci);
	}
}
