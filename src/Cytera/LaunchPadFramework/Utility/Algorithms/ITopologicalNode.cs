using System.Collections.Generic;

namespace Cytera.LaunchPadFramework.Utility.Algorithms
{
	/// <summary>
	/// A node that <see cref="TopologicalSorter"/> orders after the nodes it depends on.
	/// </summary>
	public interface ITopologicalNode
	{
		string TopologicalIdentifier { get; }
		List<string> TopologicalDependencies { get; }
	}
}
