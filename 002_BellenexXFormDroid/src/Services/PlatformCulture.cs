namespace Bellenex.XForm.Droid.Services
{
    /// <summary>
    /// A platform locale; only its language code, e.g. "pt" for "pt-BR", is read.
    /// </summary>
    public class PlatformCulture
    {
        public string LanguageCode { get; set; }
    }
}
