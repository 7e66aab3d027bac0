/*
 * Adds nothing: it reads build settings exactly as EnvironmentManager does.
 */
namespace Cytera.MobileNetwork
{
	public class EnvironmentManagerAndroid : EnvironmentManager
	{
	}
}
