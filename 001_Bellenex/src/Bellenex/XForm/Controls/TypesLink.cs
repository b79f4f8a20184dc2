/*
 * Link kinds for text: default, email, phone number or location.
 */
namespace Bellenex.XForm.Controls
{
	public enum TypesLink
	{
		Default,
		Email,
		PhoneNumber,
		Location
	}
}
