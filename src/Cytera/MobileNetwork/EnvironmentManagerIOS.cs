/*
 * Adds nothing to EnvironmentManager; Initialize and SetLogger are inherited unchanged.
 */
namespace Cytera.MobileNetwork
{
	public class EnvironmentManagerIOS : EnvironmentManager
	{
	}
}
