using System;
using UnityEngine;

namespace Cytera.LaunchPadFramework
{
	/// <summary>
	/// Attribute used to specify a dependency for an InitAction object
	/// </summary>
	[AttributeUsage( AttributeTargets.Class, AllowMultiple = true )]
    public sealed class InitActionDependencyAttribute : Attribute
    {
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name='dependencyType'>
		/// The type of object referenced as a dependency
		/// </param>
		public InitActionDependencyAttribute( Type dependencyType )
		{
			// AllowMultiple lets one action class carry this attribute once per dependency. Each
			// instance holds a single type, and null is stored as given.
			m_dependentType = dependencyType;
		}
		
		/// <summary>
		/// The type of thing targeted for this dependency
		/// </summary>
		public Type Type
		{
			get { return m_dependentType; }
			set { m_dependentType = value; }
		}
	
		private Type m_dependentType;
    }
}
