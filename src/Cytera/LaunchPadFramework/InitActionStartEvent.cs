using UnityEngine;

namespace Cytera.LaunchPadFramework
{
    /// <summary>
    /// Signals initiation of InitAction
    /// </summary>
    public class InitActionStartEvent : BaseEvent
    {
        /// <summary>
        /// Assigned only by the constructor, with no setter, so the event keeps the action it was
        /// raised for, even when that is null.
        /// </summary>
        private InitAction m_initAction;

        /// <summary>
        /// Constructor for the event.
        /// </summary>
        /// <param name="initAction">Init action.</param>
        public InitActionStartEvent(InitAction initAction)
        {
            this.m_initAction = initAction;
        }

        /// <summary>
        /// The InitAction associated with this event instance.
        /// </summary>
        public InitAction initAction
        {
            get { return m_initAction; }
        }
    }
}
