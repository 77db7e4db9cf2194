namespace AldaRex
{
	/// <summary>
	/// The competition chosen in the menu, read again when its session is joined.
	/// </summary>
	public static class PR_StaticVariables
	{
		public static PR_ESport curESport;
	}
}
