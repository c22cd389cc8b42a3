using System;
using System.Text;
using System.IO;
using System.Data;

namespace Galrivia.EasyTables.Util
{
	/// <summary>
	/// Base64 encryptor class for string and files.
	/// </summary>
	public class Encryptor_B64
	{
		/// <summary>
		/// Tag name wrapped around the payload in every file this class writes. The readers match
		/// it case-insensitively, so renaming it makes existing files fail the signature check.
		/// </summary>
		public const string CS_ENCRYPTOR_SIGNATURE = "MMM_Encryptor_NNN";
		private const string _cs_xml_declaration = "<?xml version=\"1.0\"?>";
		private const string _cs_signature_begin = "<" + CS_ENCRYPTOR_SIGNATURE + ">";
		private const string _cs_signature_end = "</" + CS_ENCRYPTOR_SIGNATURE + ">";

		/// <summary>
		/// Convert byte array into string (via Base64)
		/// </summary>
		/// <param name="theData"></param>
		/// <returns></returns>
		public static string ByteArrayToStr(byte[] theData)
		{
			return Convert.ToBase64String(theData);
		}

		/// <summary>
		/// Convert string into byte array (via Base64)
		/// </summary>
		/// <param name="theStr"></param>
		/// <returns></returns>
		public static byte[] StrToByteArray(string theStr)
		{
			return Convert.FromBase64String(theStr);
		}

		/// <summary>
		/// Encrypt string into string
		/// </summary>
		/// <param name="theStr"></param>
		/// <param name="theKey"></param>
		/// <returns></returns>
		public static string EncryptStr(string theStr, int theKey)
		{
			// Cipher bytes go through Base64, so the text between the tags holds only Base64
			// characters and can never contain the closing tag.
			return ByteArrayToStr(Encryptor.EncryptStrToByteArray(theStr, theKey));
		}

		/// <summary>
		/// Decrypt string into string
		/// </summary>
		/// <param name="theStr"></param>
		/// <param name="theKey"></param>
		/// <returns></returns>
		public static string DecryptStr(string theStr, int theKey)
		{
			// Base64 decoding happens first, so a payload that is not valid Base64 throws
			// FormatException before the key is used.
			return Encryptor.DecryptStrFromByteArray(StrToByteArray(theStr), theKey);
		}

		/// <summary>
		/// Store the string into file
		/// </summary>
		/// <param name="theValue"></param>
		/// <param name="theOutFileName"></param>
		private static void writeToFileWithXmlSignature(string theValue, string theOutFileName)
		{
			// The layout is declaration, opening tag, payload, closing tag, with no line breaks.
			// readFromFileWithXmlSignature reads the first two as a fixed-length prefix and
			// expects the closing tag as the very last characters. An existing output file is
			// overwritten.
			using (StreamWriter aWriter = new StreamWriter(theOutFileName))
			{
				aWriter.Write(_cs_xml_declaration);
				aWriter.Write(_cs_signature_begin);
				aWriter.Write(theValue);
				aWriter.Write(_cs_signature_end);
				aWriter.Close();
			}
		}

		/// <summary>
		/// Read string from encrypted file
		/// </summary>
		/// <param name="theValue"></param>
		/// <param name="theInFileName"></param>
		/// <param name="theKey"></param>
		/// <returns></returns>
		private static bool readFromFileWithXmlSignature(ref string theValue, string theInFileName, int theKey)
		{
			// theValue is assigned only when both tags match, so on false the caller's value is
			// left as it was. Exceptions from opening the file or from DecryptStr propagate.
			bool aResult = false;
			string aValue = null;
			using (StreamReader aReader = new StreamReader(theInFileName))
			{
				//Check XML signature in the first line
				string aSignature = _cs_xml_declaration + _cs_signature_begin;
				char[] aBuffer = new char[aSignature.Length];
				// Reads exactly the prefix length: 21 characters of declaration plus 19 of opening
				// tag, 40 in all. A shorter file gives aLen below that and is rejected.
				int aLen = aReader.Read(aBuffer, 0, aSignature.Length);
				StringBuilder aStr = new StringBuilder();
				aStr.Append(aBuffer);
				aResult = (aLen == aSignature.Length) && (aSignature.Equals(aStr.ToString(), StringComparison.InvariantCultureIgnoreCase));
				if (aResult)
				{
					//Check XML signature in the last line
					aValue = aReader.ReadToEnd();
					// Anything after the closing tag, even a trailing newline, changes this suffix
					// and the file is rejected.
					string aPostfix = aValue.Length < _cs_signature_end.Length ? string.Empty : aValue.Substring(aValue.Length - _cs_signature_end.Length, _cs_signature_end.Length);
					aResult = _cs_signature_end.Equals(aPostfix, StringComparison.InvariantCultureIgnoreCase);
					if (aResult)
					{
						aValue = DecryptStr(aValue.Substring(0, aValue.Length - _cs_signature_end.Length), theKey);
						theValue = aValue;
					}
				}

				aReader.Close();
			}
			// True means both tags were found. The key is not verified by this method.
			return aResult;
		}

		/// <summary>
		/// Check whether the file carries the encryption signature
		/// </summary>
		/// <param name="theInFileName"></param>
		/// <returns></returns>
		public static bool isFileEncrypted_XML(string theInFileName)
		{
			bool aResult = false;
			// 21 + 19 + 20 = 60 characters, the size of a file with an empty payload. Shorter
			// files return false.
			int aSignatureLen = _cs_xml_declaration.Length + _cs_signature_begin.Length + _cs_signature_end.Length;
			char[] aBuffer = new char[aSignatureLen];
			using (StreamReader aReader = new StreamReader(theInFileName))
			{
				int aLen = aReader.Read(aBuffer, 0, aSignatureLen);
				if (aLen == aSignatureLen)
				{
					StringBuilder aStr = new StringBuilder();
					aStr.Append(aBuffer);
					// The test is greater than zero, not zero or more, so the opening tag must be
					// preceded by something. Only the opening tag is looked for: neither the
					// declaration text nor the closing tag is compared.
					aResult = (aStr.ToString().IndexOf(_cs_signature_begin, StringComparison.InvariantCultureIgnoreCase) > 0);
				}
				aReader.Close();
			}
			return aResult;
		}
		
		/// <summary>
		/// There's file to be encrypted and will be saved into output file. 
		/// Encrypt the content of the input file, using required key.
		/// </summary>
		/// <param name="theInFileName"></param>
		/// <param name="theOutFileName"></param>
		/// <param name="theKey"></param>
		public static void EncryptFile_XML(string theInFileName, string theOutFileName, int theKey)
		{
			string aEncStr = null;
			using (StreamReader aReader = new StreamReader(theInFileName))
			{
				// The whole input is read and decoded as text before encryption, so what
				// round-trips is text, not raw bytes.
				aEncStr = EncryptStr(aReader.ReadToEnd(), theKey);
				aReader.Close();
			}
			writeToFileWithXmlSignature(aEncStr, theOutFileName);
		}
		
		/// <summary>
		/// There's file to be encrypted and will be saved into output file. 
		/// Encrypt the content of the input file, using required key.
		/// </summary>
		/// <param name="theInFileName"></param>
		/// <param name="theOutFileName"></param>
		/// <param name="thePassword"></param>
		public static void EncryptFile_XML(string theInFileName, string theOutFileName, string thePassword)
		{
			// The int key comes from Encryptor.getHashCode, so decryption needs the same password
			// or the key it produces.
			EncryptFile_XML(theInFileName, theOutFileName, Encryptor.getHashCode(thePassword));
		}

		/// <summary>
		/// Input file is encrypted, decrypt it and save to output file.
		/// </summary>
		/// <param name="theInFileName"></param>
		/// <param name="theOutFileName"></param>
		/// <param name="theKey"></param>
		/// <returns>True - file was succesfully opened with key theKey</returns>
		public static bool DecryptFile_XML(string theInFileName, string theOutFileName, int theKey)
		{
			bool aResult = false;
			string aValue = null;
			aResult = readFromFileWithXmlSignature(ref aValue, theInFileName, theKey);
			// On a signature mismatch the output file is never opened, so an existing file there
			// is left untouched.
			if (!aResult) return false;
			using (StreamWriter aWriter = new StreamWriter(theOutFileName))
			{
				aWriter.Write(aValue);
				aWriter.Close();
			}
			return aResult;
		}
		
		/// <summary>
		/// Input file is encrypted, decrypt it and save to output file.
		/// </summary>
		/// <param name="theInFileName"></param>
		/// <param name="theOutFileName"></param>
		/// <param name="thePassword"></param>
		/// <returns>True - file was succesfully opened with key theKey</returns>
		public static bool DecryptFile_XML(string theInFileName, string theOutFileName, string thePassword)
		{
			return DecryptFile_XML(theInFileName, theOutFileName, Encryptor.getHashCode(thePassword));
		}
		
		/// <summary>
		/// Values of Dataset are encrypted and stored into mentioned file
		/// </summary>
		/// <param name="theDataSet"></param>
		/// <param name="theXmlWriteMode"></param>
		/// <param name="theOutFileName"></param>
		/// <param name="theKey"></param>
		public static void EncryptDataSet_XML(DataSet theDataSet, XmlWriteMode theXmlWriteMode, string theOutFileName, int theKey)
		{
			string aEncStr = null;
			using (MemoryStream aStream = new MemoryStream())
			{
				theDataSet.WriteXml(aStream, theXmlWriteMode);
				// Rewind is needed because WriteXml leaves the position at the end, and ReadToEnd
				// would then return nothing.
				aStream.Seek(0, SeekOrigin.Begin);
				using (StreamReader aReader = new StreamReader(aStream))
				{
					aEncStr = EncryptStr(aReader.ReadToEnd(), theKey);
				}
			}
			writeToFileWithXmlSignature(aEncStr, theOutFileName);
		}

		/// <summary>
		/// Values of Dataset are encrypted and stored into mentioned file
		/// </summary>
		/// <param name="theDataSet"></param>
		/// <param name="theXmlWriteMode"></param>
		/// <param name="theOutFileName"></param>
		/// <param name="thePassword"></param>
		public static void EncryptDataSet_XML(DataSet theDataSet, XmlWriteMode theXmlWriteMode, string theOutFileName, string thePassword)
		{
			EncryptDataSet_XML(theDataSet, theXmlWriteMode, theOutFileName, Encryptor.getHashCode(thePassword));
		}

		/// <summary>
		/// Values from file are "deencrypted" and then stored in the supplied argument
		/// </summary>
		/// <param name="theDataSet"></param>
		/// <param name="theXmlReadMode"></param>
		/// <param name="theInFileName"></param>
		/// <param name="theKey"></param>
		public static bool DecryptDataSet_XML(DataSet theDataSet, XmlReadMode theXmlReadMode, string theInFileName, int theKey)
		{
			bool aResult = false;
			string aValue = null;
			aResult = readFromFileWithXmlSignature(ref aValue, theInFileName, theKey);
			if (!aResult) return false;
			using (StringReader aReader = new StringReader(aValue))
			{
				// ReadXml loads into the supplied DataSet as it is. Existing tables and rows are
				// not cleared here.
				theDataSet.ReadXml(aReader, theXmlReadMode);
			}
			return aResult;
		}

		/// <summary>
		/// Values from file are "deencrypted" and then stored in the supplied argument
		/// </summary>
		/// <param name="theDataSet"></param>
		/// <param name="theXmlReadMode"></param>
		/// <param name="theInFileName"></param>
		/// <param name="thePassword"></param>
		public static bool DecryptDataSet_XML(DataSet theDataSet, XmlReadMode theXmlReadMode, string theInFileName, string thePassword)
		{
			return DecryptDataSet_XML(theDataSet, theXmlReadMode, theInFileName, Encryptor.getHashCode(thePassword));
		}
	}
}
