using System;

namespace torneTec.Veos.Components.SimulationControl.Exceptions
{
	/// <summary>
	/// Thrown when an action needs a project (or its .osa file) and there is none.
	/// </summary>
	public class NoProjectException : Exception
	{
	}
}
