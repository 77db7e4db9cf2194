using System.Collections;

namespace AldaRex
{
	/// <summary>
	/// One friend from the Facebook friends list.
	/// </summary>
	public class FBFriendProfile
	{
		public string id;
		public string name;

		public FBFriendProfile(Hashtable data)
		{
			id = PR_Utility.ParseString(data, "id");
			name = PR_Utility.ParseString(data, "name");
		}
	}
}
