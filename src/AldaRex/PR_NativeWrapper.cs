namespace AldaRex
{
	/// <summary>
	/// Native side of the online module; there is none here.
	/// </summary>
	public static class PR_NativeWrapper
	{
		public static void Initialise(string projectID, string appName)
		{
		}
	}
}
