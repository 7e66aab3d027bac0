/*
 * A contract of one method, Init, with no arguments and no result.
 */
namespace Cytera.MobileNetwork
{
	public interface IInitializable
	{
		void Init();
	}
}
