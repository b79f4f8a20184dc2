/*
 * Network reachability states: none, via carrier data, or via Wi-Fi.
 */
namespace Bellenex.Contracts.Enums
{
	public enum StatusConnexions
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaWiFiNetwork
	}
}
