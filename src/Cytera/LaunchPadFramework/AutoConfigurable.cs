using System.Collections.Generic;

namespace Cytera.LaunchPadFramework
{
	/// <summary>
	/// A system that configures itself from its dictionary of the <see cref="Configurator"/>.
	/// </summary>
	public abstract class AutoConfigurable
	{
		public abstract void Configure(IDictionary<string, object> dictionary);
	}
}
