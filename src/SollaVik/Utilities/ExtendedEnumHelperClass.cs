namespace SollaVik.Utilities
{
	/// <summary>
	/// One named value of an enum-like class.
	/// </summary>
	public class ExtendedEnumHelperClass
	{
		public string name;
		public int value;

		public ExtendedEnumHelperClass(string name, int value)
		{
			this.name = name;
			this.value = value;
		}
	}
}
