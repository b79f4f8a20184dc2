/*
 * Message kinds with explicit values 0 to 4, so stored numbers survive reordering.
 */
namespace Bellenex.Core.Models
{
	public enum TypesMessage
	{
		SimpleText = 0,
		RichText = 1,
		Location = 2,
		Sms = 3,
		Reminder = 4
	}
}
