using UnityEngine;

namespace Cytera.LaunchPadFramework
{
    /// <summary>
    /// Signals begining of all init actions.
    /// </summary>
    public class InitStartEvent : BaseEvent
    {
        /// <summary>
        /// Stored exactly as passed. Zero or negative counts are accepted, and nothing here
        /// compares the count with the actions actually run.
        /// </summary>
        private int m_numActions;

        /// <summary>
        /// Constructor for the event.
        /// </summary>
        /// <param name="numActions">Total number of InitActions to be performed.</param>
        public InitStartEvent(int numActions)
        {
            this.m_numActions = numActions;
        }

        /// <summary>
        /// # of InitActions.
        /// </summary>
        public int numActions
        {
            get { return m_numActions; }
        }
    }
}
