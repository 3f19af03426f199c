using System;

namespace Egg.Utils
{
	/// <summary>
	/// Inspector marker: shows the field while the named condition holds.
	/// </summary>
	public class ShowIfAttribute : Attribute
	{
		public string condition;

		public ShowIfAttribute(string condition)
		{
			this.condition = condition;
		}
	}
}
