/*
 * Turns text into base64 AES ciphertext and back, with both directions using the same key and IV
 * fields, so Decrypt reads what Encrypt wrote. Encrypt writes the UTF-8 bytes through a
 * CryptoStream into memory. Decrypt base64-decodes its input and reads it back through the
 * decryptor as UTF-8 text.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

// Encryption of the save files: AES (CBC, PKCS7) with the game's fixed key, base64 text.
public class Crypt
{
	private static readonly byte[] _key = Encoding.UTF8.GetBytes("bA2rGnSys-Sv9Kf3xQ7mLp4wZ8tY1cE6");//32 bytes: AES-256
	private static readonly byte[] _iv = Encoding.UTF8.GetBytes("ba2Sv-iV7hT3qW9z");//16 bytes

	public static string Encrypt(string text)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = _key;
			aes.IV = _iv;
			using (ICryptoTransform encryptor = aes.CreateEncryptor())
			using (MemoryStream ms = new MemoryStream())
			{
				// The inner using closes the CryptoStream before ms is read, which writes the last
				// padded block. Reading ms earlier would miss that block.
				using (CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
				{
					byte[] plain = Encoding.UTF8.GetBytes(text);
					cs.Write(plain, 0, plain.Length);
				}
				return Convert.ToBase64String(ms.ToArray());
			}
		}
	}

	public static string Decrypt(string text)
	{
		// Trim drops surrounding whitespace, such as a trailing newline, before decoding. Text
		// that is not base64 throws FormatException.
		byte[] cipher = Convert.FromBase64String(text.Trim());
		using (Aes aes = Aes.Create())
		{
			aes.Key = _key;
			aes.IV = _iv;
			using (ICryptoTransform decryptor = aes.CreateDecryptor())
			using (MemoryStream ms = new MemoryStream(cipher))
			using (CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
			using (StreamReader sr = new StreamReader(cs, Encoding.UTF8))
			{
				return sr.ReadToEnd();
			}
		}
	}
}
