/*
 * Gathers init actions; Process then orders them by their InitActionDependency attributes with
 * TopologicalSorter and runs each one to its end before the next, all on one EventDispatcher.
 * InitStartEvent, carrying the number of actions added, comes before them all, and
 * InitCompleteEvent comes after.
 */
using System;
using System.Collections.Generic;
using Cytera.LaunchPadFramework.Utility;
using Cytera.LaunchPadFramework.Utility.Algorithms;

namespace Cytera.LaunchPadFramework
{
	/// <summary>
	/// Runs the added init actions, each after the actions its [InitActionDependency] names. A
	/// dependency that was not added is not waited for.
	/// </summary>
	public class InitManager
	{
		private List<InitAction> m_initActions = new List<InitAction>();

		public InitManager(EventDispatcher eventDispatcher)
		{
			EventDispatcher = eventDispatcher;
		}

		public EventDispatcher EventDispatcher { get; private set; }

		public void AddInitAction(InitAction initAction)
		{
			m_initActions.Add(initAction);
		}

		public void Process()
		{
			EventDispatcher.DispatchEvent(new InitStartEvent(m_initActions.Count));

			Dictionary<string, InitAction> actions = new Dictionary<string, InitAction>();
			List<ITopologicalNode> nodes = new List<ITopologicalNode>();
			foreach (InitAction initAction in m_initActions)
			{
				Type type = initAction.GetType();
				List<string> dependencies = new List<string>();
				// inherit is true, so a dependency declared on a base class counts too.
				foreach (InitActionDependencyAttribute dependency in type.GetCustomAttributes(typeof(InitActionDependencyAttribute), true))
				{
					dependencies.Add(dependency.Type.AssemblyQualifiedName);
				}
				// Keyed by type, so of two actions of one type only the one added last runs, and
				// it runs once.
				actions[type.AssemblyQualifiedName] = initAction;
				nodes.Add(new CompletedInitAction(type.AssemblyQualifiedName, dependencies));
			}

			foreach (ITopologicalNode node in TopologicalSorter.Sort(nodes))
			{
				InitAction initAction = actions[node.TopologicalIdentifier];
				initAction.EventDispatcher = EventDispatcher;
				CoroutineHelper.RunCoroutineToCompletion(initAction.Perform());
			}

			EventDispatcher.DispatchEvent(new InitCompleteEvent());
		}
	}
}
