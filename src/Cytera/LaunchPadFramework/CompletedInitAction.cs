using UnityEngine;
using System.Collections.Generic;

using Cytera.LaunchPadFramework.Utility.Algorithms ;

namespace Cytera.LaunchPadFramework
{
/// <summary>
/// A graph node for dependency ordering. Both the identifier and the dependency strings are
/// AssemblyQualifiedNames of init action types.
/// </summary>
public class CompletedInitAction : ITopologicalNode
{
	#region Construction

	/// <summary>
	/// Create new instances of a completed init action object
	/// </summary>
	/// <param name='id'>
	/// AssemblyQualifiedName of the action type
	/// </param>
	/// <param name='dependencies'>
	/// List containing the AssemblyQualifiedName of each of this actions dependencies [ can also be an empty or null list ]
	/// </param>
	public CompletedInitAction( string id, List<string> dependencies )
	{
		m_identifier = id ;
		// The list is kept by reference, not copied, so later changes by the caller show through
		// TopologicalDependencies; a null list stays null.
		m_dependencies = dependencies ;
	}
	
	#endregion
	
	#region ITopologicalNode implementation

	/// <summary>
	/// Return the identifier for this action
	/// </summary>
	public string TopologicalIdentifier
	{
		get { return m_identifier ; }
	}
	
	
	/// <summary>
	/// Returns a list of identifiers representing the dependencies for this action
	/// </summary>
	public List<string> TopologicalDependencies
	{
		get { return m_dependencies ; }
	}
	
	#endregion
	
	#region private interface
	private string m_identifier ;  
	private List<string> m_dependencies ;
	#endregion
	 
}

}
