/*
 * Keeps named sections of string settings in a static in-memory cache and persists each section
 * either to an XML file or under a registry key. FileName wins when it is set; RegistryRootKey is
 * used only when FileName is empty, and with both empty the values live only in memory. Typed
 * getters reload the section before reading and fall back to a default for a missing or unparsable
 * value. Setters update the cache and then save the whole section, so every get and set reaches
 * the storage.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using System.Xml;
using System.IO;
using System.Xml.XPath;

namespace Galrivia.EasyTables.Template {
	public static class TuningSaver {
		private static string registryRootKey = String.Empty;
		private static string fileName = String.Empty;

		private static Dictionary<string, Dictionary<string, string>> dictionaryHash;

		/// <summary>
		/// Created lazily on first access, so the getter never returns null.
		/// </summary>
		private static Dictionary<string, Dictionary<string, string>> DictionaryHash {
			get { 
				if (dictionaryHash == null) dictionaryHash = new Dictionary<string, Dictionary<string, string>>();
				return TuningSaver.dictionaryHash; 
			}
			set { TuningSaver.dictionaryHash = value; }
		}

		/// <summary>
		/// Registers an empty section on first request, so later calls return the same instance,
		/// and changes made through it are what Save writes.
		/// </summary>
		public static Dictionary<string, string> getDictionary(string theSectionName) {
			if (DictionaryHash.ContainsKey(theSectionName)) return DictionaryHash[theSectionName];
			else {
				Dictionary<string, string> aDictionary = new Dictionary<string, string>();
				DictionaryHash.Add(theSectionName, aDictionary);
				return aDictionary;
			}
		}


		public static string RegistryRootKey { get { return TuningSaver.registryRootKey; } set { TuningSaver.registryRootKey = value; } }
		public static string FileName { 
			get { return TuningSaver.fileName; } 
			// Stores the name relative to the executable's folder: with the executable in folder
			// D, setting settings.xml gives D\settings.xml.
			set { TuningSaver.fileName = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath)+"\\"+value; } 
		}


		/// <summary>
		/// Bypasses the FileName setter, so the path is rooted in the user's Personal folder rather
		/// than the executable's folder. The application folder is created if it is missing.
		/// </summary>
		public static void setFileNameInUserApplicationFolder(string theApplicationFolder, string theFileName) {
			string aPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal)+"\\"+theApplicationFolder;
			if (!Directory.Exists(aPath)) Directory.CreateDirectory(aPath);
			TuningSaver.fileName = aPath + "\\" + theFileName;
		}


		public static void Save(string theSectionName) {
			// With no storage configured nothing is written, and the values set stay in the cache
			// only.
			if (String.Empty.Equals(FileName) && String.Empty.Equals(TuningSaver.RegistryRootKey)) return;

			// A non-empty FileName takes priority over RegistryRootKey.
			if (!String.Empty.Equals(FileName)) saveToFile(theSectionName);
			else saveToRegister(theSectionName);
		}

		public static void Load(string theSectionName) {
			if (String.Empty.Equals(FileName) && String.Empty.Equals(TuningSaver.RegistryRootKey)) return;

			if (!String.Empty.Equals(FileName)) loadFromFile(theSectionName);
			else loadFromRegister(theSectionName);
		}


		public static string getString(string theSectionName, string theKey) { return getString(theSectionName, theKey, String.Empty); }
		public static string getString(string theSectionName, string theKey, string theDefault) {
			// Load runs first, so a stored value replaces the cached one. With no storage, the
			// cached value or the default is returned.
			Load(theSectionName);
			Dictionary<string, string> aDictionary = getDictionary(theSectionName);
			if (aDictionary.ContainsKey(theKey)) return aDictionary[theKey];
			return theDefault;
		}
		public static void setString(string theSectionName, string theKey, string theValue) {
			Dictionary<string, string> aDictionary = getDictionary(theSectionName);
			// Save follows every change and writes the whole section, so setting several keys
			// writes the section once per key.
			if (aDictionary.ContainsKey(theKey)) aDictionary[theKey] = theValue; 
			else aDictionary.Add(theKey, theValue);
			Save(theSectionName);
		}

		public static bool getBool(string theSectionName, string theKey, bool theDefault) {
			Load(theSectionName);
			Dictionary<string, string> aDictionary = getDictionary(theSectionName);
			if (aDictionary.ContainsKey(theKey)) {
				bool aValue = false;
				// bool.ToString writes True or False, which TryParse reads back; any other text
				// yields theDefault.
				if (bool.TryParse(aDictionary[theKey], out aValue)) return aValue;
				return theDefault;
			}
			return theDefault;
		}
		public static void setBool(string theSectionName, string theKey, bool theValue) {
			Dictionary<string, string> aDictionary = getDictionary(theSectionName);
			if (aDictionary.ContainsKey(theKey)) aDictionary[theKey] = theValue.ToString();
			else aDictionary.Add(theKey, theValue.ToString());
			Save(theSectionName);
		}

		public static int getInt(string theSectionName, string theKey, int theDefault) {
			Load(theSectionName);
			Dictionary<string, string> aDictionary = getDictionary(theSectionName);
			if (aDictionary.ContainsKey(theKey)) {
				int aValue = 0;
				// A stored value such as abc, or one outside the int range, yields theDefault.
				if (int.TryParse(aDictionary[theKey], out aValue)) return aValue;
				return theDefault;
			}
			return theDefault;
		}
		public static void setInt(string theSectionName, string theKey, int theValue) {
			Dictionary<string, string> aDictionary = getDictionary(theSectionName);
			if (aDictionary.ContainsKey(theKey)) aDictionary[theKey] = theValue.ToString();
			else aDictionary.Add(theKey, theValue.ToString());
			Save(theSectionName);
		}


		// =================================================
		// начало кода основанного на записи в регистр
		// =================================================

		private static void saveToRegister(string theSectionName) {
			// The registry path is RegistryRootKey with the section name appended directly, so any
			// separator must already end RegistryRootKey.
			Galrivia.EasyTables.Util.Util.saveDictionaryToRegister(TuningSaver.RegistryRootKey + theSectionName, getDictionary(theSectionName));
		}

		private static void loadFromRegister(string theSectionName) {
			Galrivia.EasyTables.Util.Util.loadDictionaryFromRegister(TuningSaver.RegistryRootKey + theSectionName, getDictionary(theSectionName));
		}

		// =================================================
		// конец >>>>>>>> кода основанного на записи в регистр
		// =================================================


		// =================================================
		// начало кода основанного на записи в файл
		// =================================================

		// заворачиваем в <TuningSaver><SectionName><Key>VALUE</Key></SectionName></TuningSaver>
		private static void saveToFile(string theSectionName) {
			string aRootTag = "TuningSaver";
			XmlDocument aXmlDocument = new XmlDocument();
			// No external resources are resolved while the file is loaded.
			aXmlDocument.XmlResolver = null;
			// An existing file is loaded so the other sections and keys it holds are kept;
			// otherwise the document starts as an empty root element.
			if (File.Exists(fileName)) aXmlDocument.Load(fileName);
			else aXmlDocument.LoadXml(String.Format("<{0}></{0}>", aRootTag));
				XPathNavigator gXml = aXmlDocument.CreateNavigator().SelectSingleNode("/"+aRootTag);
				// Section and key names serve both as XPath steps and as element names, so they
				// must be valid XML names.
				XPathNavigator aSectionXml = gXml.SelectSingleNode(theSectionName);
				Dictionary<string, string> aDictionary = getDictionary(theSectionName);
				// A missing section is appended with every cached key. In an existing section each
				// key is updated in place or appended, and keys in the file that the cache lacks
				// are left untouched.
				if (aSectionXml == null) {
					XmlWriter aXmlWriter = gXml.AppendChild();
					aXmlWriter.WriteStartElement(theSectionName);
					foreach (KeyValuePair<string, string> aKeyValue in aDictionary) {
						aXmlWriter.WriteStartElement(aKeyValue.Key);
						aXmlWriter.WriteValue(aKeyValue.Value);
						aXmlWriter.WriteEndElement();
					}
					aXmlWriter.WriteEndElement();
					aXmlWriter.Close();
				} else {
					foreach (KeyValuePair<string, string> aKeyValue in aDictionary) {
						XPathNavigator aKeyXml = aSectionXml.SelectSingleNode(aKeyValue.Key);
						if (aKeyXml == null) {
							XmlWriter aXmlWriter = aSectionXml.AppendChild();
							aXmlWriter.WriteStartElement(aKeyValue.Key);
							aXmlWriter.WriteValue(aKeyValue.Value);
							aXmlWriter.WriteEndElement();
							aXmlWriter.Close();
						} else aKeyXml.SetValue(aKeyValue.Value);
					}
				}

			// The whole document is rewritten, replacing the previous file.
			using (XmlTextWriter aXmlTextWriter = new XmlTextWriter(fileName, null)) {
				aXmlDocument.Save(aXmlTextWriter);
			}
		}

		// считывает структуру из файла <TuningSaver><SectionName><Key>VALUE</Key></SectionName></TuningSaver>
		private static void loadFromFile(string theSectionName) {
			string aRootTag = "TuningSaver";
			XPathDocument gXml;
			// Without the file, the cache is left as it is.
			if (File.Exists(fileName)) {
				XmlReaderSettings aSettings = new XmlReaderSettings();
				aSettings.XmlResolver = null;
				using (XmlReader aReader = XmlReader.Create(fileName, aSettings)) {
					gXml = new XPathDocument(aReader);
				}
			}
			else return;
			XPathNavigator aGroupXml = gXml.CreateNavigator();
			// Every child element of the section becomes a key, with its text content as the
			// value. Cached keys that are not in the file keep their values.
			XPathNodeIterator aNodeXml = aGroupXml.Select("/" + aRootTag + "/" + theSectionName + "/*");
			Dictionary<string, string> aDictionary = getDictionary(theSectionName);
			while (aNodeXml.MoveNext()) {
				string aKey = aNodeXml.Current.Name;
				string aValue = aNodeXml.Current.Value;
				if (aDictionary.ContainsKey(aKey)) aDictionary[aKey] = aValue;
				else aDictionary.Add(aKey, aValue);
			}
		}

		// =================================================
		// конец >>>>>>>> кода основанного на записи в файл
		// =================================================

	}
}
