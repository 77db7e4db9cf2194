/*
 * A gift's title, empty by default, and its credit count.
 */
namespace AldaRex
{
	public class PR_Gift
	{
		public string title = string.Empty;
		public int credits;
	}
}
