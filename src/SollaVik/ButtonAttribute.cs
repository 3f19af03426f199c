using System;

namespace SollaVik
{
	/// <summary>
	/// Inspector marker: a button that calls the method.
	/// </summary>
	public class ButtonAttribute : Attribute
	{
		public enum Mode
		{
			PlayOnly,
			Allways
		}

		public Mode mode;

		public ButtonAttribute(Mode mode)
		{
			this.mode = mode;
		}
	}
}
