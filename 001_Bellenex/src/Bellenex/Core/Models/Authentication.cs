/*
 * Pairs an authentication flag with a token string.
 */
namespace Bellenex.Core.Models
{
    public class Authentication
    {
        public bool IsAuthenticate { get; set; }
        public string Token { get; set; }
    }
}
