/*
 * Encrypts UTF-8 text with RijndaelManaged using its defaults (128-bit blocks, CBC, PKCS7
 * padding), a 32-byte key and an IV fixed in the code, and returns Base64; the matching decrypt
 * method reverses these steps. Each encrypt method shares its IV array only with its own decrypt
 * method, so text written by one pair cannot be read by the other. Every failure is caught and
 * returned as an empty string.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Security.Cryptography;

namespace Pomocne
{
	[ComVisible(false)]
	public class Szyfrowanie
	{
		public static string Szyfruj(string tekst)
		{
			try
			{
				byte[] key = new byte[32]; // placeholder key
				byte[] iv = { 187, 190, 123, 51, 118, 200, 89, 132, 2, 34, 119, 196, 232, 131, 167, 199 };

				byte[] Textbytes = System.Text.Encoding.UTF8.GetBytes(tekst);
				RijndaelManaged rijndaelCipher = new RijndaelManaged();
				MemoryStream memoryStream =  new MemoryStream();
				ICryptoTransform encryptor = rijndaelCipher.CreateEncryptor(key, iv);
				CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);

				cryptoStream.Write(Textbytes, 0, Textbytes.Length);
				// FlushFinalBlock pads and writes the last block; without it the trailing partial
				// block never reaches memoryStream.
				cryptoStream.FlushFinalBlock();

				return System.Convert.ToBase64String(memoryStream.ToArray());
			}
			catch
			{
				return "";
			}
		}

		public static string Deszyfruj(string tekst)
		{
			try
			{
				byte[] key = new byte[32]; // placeholder key
				byte[] iv = { 187, 190, 123, 51, 118, 200, 89, 132, 2, 34, 119, 196, 232, 131, 167, 199 };

				byte[] EncryptedSt = System.Convert.FromBase64String(tekst);
				RijndaelManaged rijndaelCipher = new RijndaelManaged();
				ICryptoTransform decryptor = rijndaelCipher.CreateDecryptor(key, iv);
				CryptoStream cryptoStream = new CryptoStream(new MemoryStream(EncryptedSt), decryptor, CryptoStreamMode.Read);
				// The buffer matches the ciphertext length, which exceeds the plaintext by the
				// removed padding, so unfilled bytes stay zero and are stripped below; a NUL that
				// was part of the original text is stripped too.
				byte[] fromEncrypt = new byte[EncryptedSt.Length];

				cryptoStream.Read(fromEncrypt, 0, fromEncrypt.Length);

				return new System.Text.UTF8Encoding().GetString(fromEncrypt).Replace("\0","");
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// Same steps as Szyfruj with its own IV array.
		/// </summary>
		public static string Szyfrujv2(string tekst)
		{
			try
			{
				Byte[] key = new Byte[32]; // placeholder key
				Byte[] iv = { 2, 34, 202, 51, 118, 89, 34, 201, 196, 232, 131, 167, 199, 187, 190, 123, 132, 3, 119 };

				Byte[] Textbytes = System.Text.Encoding.UTF8.GetBytes(tekst);

				RijndaelManaged rijndaelCipher = new RijndaelManaged();

				MemoryStream memoryStream = new MemoryStream();
				ICryptoTransform encryptor = rijndaelCipher.CreateEncryptor(key, iv);

				CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);
				cryptoStream.Write(Textbytes, 0, Textbytes.Length);
				cryptoStream.FlushFinalBlock();
				return Convert.ToBase64String(memoryStream.ToArray());
			}
			catch
			{
				return "";
			}
		}

		public static string Deszyfrujv2(string tekst)
		{
			try
			{
				Byte[] key = new Byte[32]; // placeholder key
				Byte[] iv = { 2, 34, 202, 51, 118, 89, 34, 201, 196, 232, 131, 167, 199, 187, 190, 123, 132, 3, 119 };
				Byte[] EncryptedSt = Convert.FromBase64String(tekst);

				RijndaelManaged rijndaelCipher = new RijndaelManaged();

				ICryptoTransform decryptor = rijndaelCipher.CreateDecryptor(key, iv);

				CryptoStream cryptoStream = new CryptoStream(new MemoryStream(EncryptedSt), decryptor, CryptoStreamMode.Read);
				Byte[] fromEncrypt = new Byte[EncryptedSt.Length];
				cryptoStream.Read(fromEncrypt, 0, fromEncrypt.Length);

				return new System.Text.UTF8Encoding().GetString(fromEncrypt).Replace("\0", "");
			}
			catch
			{
				return "";
			}
		}
	}
}
