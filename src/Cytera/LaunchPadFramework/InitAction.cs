using System.Collections;

namespace Cytera.LaunchPadFramework
{
	/// <summary>
	/// One step of the start-up. Perform raises InitActionStartEvent, runs the step and raises
	/// InitActionCompleteEvent, both through EventDispatcher.
	/// </summary>
	public abstract class InitAction
	{
		public EventDispatcher EventDispatcher { get; set; }

		public IEnumerator Perform()
		{
			EventDispatcher.DispatchEvent(new InitActionStartEvent(this));
			yield return Execute();
			EventDispatcher.DispatchEvent(new InitActionCompleteEvent(this));
		}

		protected abstract IEnumerator Execute();
	}
}
