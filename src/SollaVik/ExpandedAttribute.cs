using System;

namespace SollaVik
{
	/// <summary>
	/// Inspector marker: shows the field unfolded.
	/// </summary>
	public class ExpandedAttribute : Attribute
	{
	}
}
