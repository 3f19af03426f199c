using System;

namespace Utils
{
	/// <summary>
	/// Inspector marker: a dropdown fed by the named method.
	/// </summary>
	public class StringListAttribute : Attribute
	{
		public string methodName;

		public StringListAttribute(string methodName)
		{
			this.methodName = methodName;
		}
	}
}
