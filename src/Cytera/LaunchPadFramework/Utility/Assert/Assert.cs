using System.Diagnostics;
using Cytera.LaunchPadFramework;

namespace Cytera.LaunchPadFramework.Utility.Assert
{
    /// <summary>
    /// Assert.
    /// </summary>
    public class Assert
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Assert"/> class.
        /// </summary>
        public Assert()
        {
        }

        /// <summary>
        /// Evaluates validity of a condition
        /// </summary>
        /// <param name="comparison">If set to <c>true</c> comparison.</param>
        /// <param name="message">Message.</param>
        [Conditional("UNITY_EDITOR")]
        public static void That(bool comparison, string message)
        {
            // Calls are removed, with their arguments, wherever the caller lacks UNITY_EDITOR.
            if (!comparison)
            {
                Logger.LogWarning(typeof(Assert), message);
                // Written directly as well, so the warning still appears when the Logger's filters
                // drop it.
                UnityEngine.Debug.LogWarning(message);
                // Pauses the editor instead of throwing, so execution continues past the assert.
                UnityEngine.Debug.Break();

                //NOTE: We cannot throw here, or we will screw ourselves over
            }
        }

        /// <summary>
        /// Throw the specified message.
        /// </summary>
        /// <param name="message">Message.</param>
        [Conditional("UNITY_EDITOR")]
        public static void Throw(string message)
        {
            // Despite the name, this only warns. It neither throws nor pauses.
            Logger.LogWarning(typeof(Assert), message);
            UnityEngine.Debug.LogWarning(message);

            //NOTE: We cannot throw here, or we will screw ourselves over
        }
    }
}
