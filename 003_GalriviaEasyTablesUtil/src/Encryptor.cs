using System;
using System.Text;

namespace Galrivia.EasyTables.Util
{
	/// <summary>
	/// Keyed symmetric encryptor for strings: a byte stream XOR-ed with a key stream,
	/// so the output has the length of the input and decryption never fails.
	/// </summary>
	public class Encryptor
	{
		private const char _c_hex_separator = '-';

		/// <summary>
		/// XOR the bytes with the key stream of theKey (the same call encrypts and decrypts)
		/// </summary>
		/// <param name="theData"></param>
		/// <param name="theKey"></param>
		/// <returns></returns>
		private static byte[] applyKeyStream(byte[] theData, int theKey)
		{
			byte[] aResult = new byte[theData.Length];
			uint aState = unchecked((uint)theKey ^ 0x5DEECE66u);
			for (int i = 0; i < theData.Length; i++)
			{
				aState = unchecked(aState * 1664525u + 1013904223u);
				aResult[i] = (byte)(theData[i] ^ (byte)(aState >> 24));
			}
			return aResult;
		}

		/// <summary>
		/// Encrypt string into byte array
		/// </summary>
		/// <param name="theStr"></param>
		/// <param name="theKey"></param>
		/// <returns></returns>
		public static byte[] EncryptStrToByteArray(string theStr, int theKey)
		{
			return applyKeyStream(Encoding.UTF8.GetBytes(theStr), theKey);
		}

		/// <summary>
		/// Decrypt string from byte array
		/// </summary>
		/// <param name="theData"></param>
		/// <param name="theKey"></param>
		/// <returns></returns>
		public static string DecryptStrFromByteArray(byte[] theData, int theKey)
		{
			return Encoding.UTF8.GetString(applyKeyStream(theData, theKey));
		}

		/// <summary>
		/// Key for the password (FNV-1a over its UTF-8 bytes, the same on every run)
		/// </summary>
		/// <param name="password"></param>
		/// <returns></returns>
		public static int getHashCode(string password)
		{
			uint aHash = 2166136261u;
			foreach (byte aByte in Encoding.UTF8.GetBytes(password))
			{
				aHash = unchecked((aHash ^ aByte) * 16777619u);
			}
			return unchecked((int)aHash);
		}

		/// <summary>
		/// Encrypt string into hex text: upper-case bytes without leading zero, joined by '-'
		/// </summary>
		/// <param name="theStr"></param>
		/// <param name="theKey"></param>
		/// <returns></returns>
		public static string EncryptStr(string theStr, int theKey)
		{
			byte[] aData = EncryptStrToByteArray(theStr, theKey);
			string[] aHex = new string[aData.Length];
			for (int i = 0; i < aData.Length; i++) aHex[i] = aData[i].ToString("X");
			return string.Join(_c_hex_separator.ToString(), aHex);
		}

		/// <summary>
		/// Decrypt string from hex text made by EncryptStr
		/// </summary>
		/// <param name="theStr"></param>
		/// <param name="theKey"></param>
		/// <returns></returns>
		public static string DecryptStr(string theStr, int theKey)
		{
			if (string.IsNullOrEmpty(theStr)) return string.Empty;
			string[] aHex = theStr.Split(_c_hex_separator);
			byte[] aData = new byte[aHex.Length];
			for (int i = 0; i < aHex.Length; i++) aData[i] = Convert.ToByte(aHex[i], 16);
			return DecryptStrFromByteArray(aData, theKey);
		}
	}
}
