using System.Collections;
using System.Text.Json;

/// <summary>
/// JSON conversions for strings, Hashtables and ArrayLists. Decoding goes through MiniJSON; an
/// empty, null or non-matching text gives an empty table or list.
/// </summary>
public static class PR_Extensions
{
	public static ArrayList toArrayList(this string json)
	{
		return (string.IsNullOrEmpty(json) ? null : MiniJSON.jsonDecode(json) as ArrayList) ?? new ArrayList();
	}

	public static Hashtable toHashtable(this string json)
	{
		return (string.IsNullOrEmpty(json) ? null : MiniJSON.jsonDecode(json) as Hashtable) ?? new Hashtable();
	}

	public static string toJson(this Hashtable data)
	{
		return JsonSerializer.Serialize(data);
	}

	public static string toJson(this ArrayList data)
	{
		return JsonSerializer.Serialize(data);
	}
}
