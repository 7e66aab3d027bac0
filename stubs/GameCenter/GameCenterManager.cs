// Stand-in for Apple's Game Center plugin: only the type, which the Game Center achievement
// manager holds a field of.
namespace Cytera.MobileNetwork
{
	public class GameCenterManager
	{
	}
}
