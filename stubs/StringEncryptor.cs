// Stand-in for the string decryptor that the detector's hidden strings are passed through. The strings
// stay hidden: this decodes nothing and only returns the bytes' Base64, a stable text made from the
// bytes themselves, so that equal arrays give equal strings and different arrays different ones.
using System;

/// <summary>
/// Turns a hidden string's bytes into a stable text without decoding them.
/// </summary>
public static class StringEncryptor
{
	/// <summary>
	/// The bytes' Base64; nothing is decoded.
	/// </summary>
	public static string Decrypt(byte[] data, bool fOAEP)
	{
		return Convert.ToBase64String(data);
	}
}
