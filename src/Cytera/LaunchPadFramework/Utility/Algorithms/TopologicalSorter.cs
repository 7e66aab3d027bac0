/*
 * Depth-first: each node, taken in the given order, first visits its known dependencies, which add
 * themselves to the result before it does.
 */
using System.Collections.Generic;

namespace Cytera.LaunchPadFramework.Utility.Algorithms
{
	/// <summary>
	/// Orders nodes so each comes after its dependencies, otherwise keeping the given order.
	/// Dependencies that name no given node are ignored.
	/// </summary>
	public static class TopologicalSorter
	{
		public static List<ITopologicalNode> Sort(List<ITopologicalNode> nodes)
		{
			Dictionary<string, ITopologicalNode> byId = new Dictionary<string, ITopologicalNode>();
			foreach (ITopologicalNode node in nodes)
			{
				byId[node.TopologicalIdentifier] = node;
			}
			List<ITopologicalNode> sorted = new List<ITopologicalNode>();
			HashSet<string> visited = new HashSet<string>();
			foreach (ITopologicalNode node in nodes)
			{
				Visit(node, byId, visited, sorted);
			}
			return sorted;
		}

		private static void Visit(ITopologicalNode node, Dictionary<string, ITopologicalNode> byId, HashSet<string> visited, List<ITopologicalNode> sorted)
		{
			// A node is marked before its dependencies are visited, so a cycle ends instead of
			// recursing forever. With A needing B and B needing A, A's visit reaches B, B skips A,
			// and the result is B then A.
			if (!visited.Add(node.TopologicalIdentifier))
			{
				return;
			}
			if (node.TopologicalDependencies != null)
			{
				foreach (string dependency in node.TopologicalDependencies)
				{
					ITopologicalNode dependencyNode;
					if (byId.TryGetValue(dependency, out dependencyNode))
					{
						Visit(dependencyNode, byId, visited, sorted);
					}
				}
			}
			sorted.Add(node);
		}
	}
}
