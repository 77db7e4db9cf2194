// Stands in for UrlShortener: Decode(url) gives a stable, file-safe name for a url (the lower-case
// hex SHA-1 of it), which the cache uses as a file name.
using System;
using System.Security.Cryptography;
using System.Text;

public static class UrlShortener
{
	public static string Decode(string url)
	{
		return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(url))).ToLowerInvariant();
	}
}
