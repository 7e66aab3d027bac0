namespace Cytera.LaunchPadFramework
{
	/// <summary>
	/// Base of every event sent through an <see cref="EventDispatcher"/>.
	/// </summary>
	public abstract class BaseEvent
	{
	}
}
