/*
 * Keys for navigation parameters, each mapped to an object in a dictionary.
 */
namespace Bellenex.Contracts.Enums
{
	public enum ParameterKeys
	{
		PreviousPage,
		IdModelToLoad,
		Data
	}
}
