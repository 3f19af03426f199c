using System;

namespace SollaVik
{
	/// <summary>
	/// Inspector marker: shows the property.
	/// </summary>
	public class ExposePropertyAttribute : Attribute
	{
	}
}
