using UnityEngine;

namespace Cytera.LaunchPadFramework
{
    /// <summary>
    /// Signals Completion of all InitActions .
    /// </summary>
    public class InitCompleteEvent : BaseEvent
    {
    }
}
