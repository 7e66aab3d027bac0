using UnityEngine;

namespace Cytera.LaunchPadFramework
{
    /// <summary>
    /// Signals completion of an Init Action .
    /// </summary>
    public class InitActionCompleteEvent : BaseEvent
    {
        /// <summary>
        /// Set only in the constructor and never changed, so the event always reports the action it
        /// was created with, null included.
        /// </summary>
        private InitAction m_initAction;

        /// <summary>
        /// Constructor for the event.
        /// </summary>
        /// <param name="initAction">Init action.</param>
        public InitActionCompleteEvent(InitAction initAction)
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
