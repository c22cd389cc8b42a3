using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Galrivia.EasyTables.Template {
	/// <summary>
	/// Shared helpers of the templates: texts and the in/out parameters of Runner.
	/// </summary>
	public class Common {
		/// <summary>
		/// Id of a record that is not saved yet (string ids and integer ids).
		/// </summary>
		public const string csNewId = "NEW_ID";
		public const int ciNewId = -1;

		/// <summary>
		/// Text of the key from ResourceLng, or the key itself when there is none.
		/// </summary>
		public static string lng(string theValue) {
			string aResult = ResourceLng.ResourceManager.GetString(theValue, ResourceLng.Culture);
			if (aResult == null) return theValue;
			return aResult;
		}

		public static void addOrReplaceToDictionary(Dictionary<InOutParams, object> theDictionary, InOutParams theKey, object theValue) {
			if (theDictionary.ContainsKey(theKey)) theDictionary[theKey] = theValue;
			else theDictionary.Add(theKey, theValue);
		}

		/// <summary>
		/// Puts the string ids of all rows of the list under InOutParams.Ids.
		/// </summary>
		public static void addOrReplaceIdsToDictionaryAsString(Dictionary<InOutParams, object> theDictionary, BindingSource theBindingSource, string theIdFieldName) {
			List<string> aIds = new List<string>();
			foreach (object aItem in theBindingSource.List) {
				DataRowView aRow = aItem as DataRowView;
				if (aRow != null && aRow[theIdFieldName] is string) aIds.Add((string)aRow[theIdFieldName]);
			}
			addOrReplaceToDictionary(theDictionary, InOutParams.Ids, aIds);
		}

		/// <summary>
		/// Puts the integer ids of all rows of the list under InOutParams.Ids.
		/// </summary>
		public static void addOrReplaceIdsToDictionaryAsInteger(Dictionary<InOutParams, object> theDictionary, BindingSource theBindingSource, string theIdFieldName) {
			List<int> aIds = new List<int>();
			foreach (object aItem in theBindingSource.List) {
				DataRowView aRow = aItem as DataRowView;
				if (aRow != null && aRow[theIdFieldName] is int) aIds.Add((int)aRow[theIdFieldName]);
			}
			addOrReplaceToDictionary(theDictionary, InOutParams.Ids, aIds);
		}

		/// <summary>
		/// The Id when it is a string, else null.
		/// </summary>
		public static string getIdFromDictionaryAsString(Dictionary<InOutParams, object> theDictionary) {
			if (theDictionary.ContainsKey(InOutParams.Id)) return theDictionary[InOutParams.Id] as string;
			return null;
		}

		/// <summary>
		/// The Id when it is an integer, else null.
		/// </summary>
		public static int? getIdFromDictionaryAsInteger(Dictionary<InOutParams, object> theDictionary) {
			if (theDictionary.ContainsKey(InOutParams.Id) && theDictionary[InOutParams.Id] is int) return (int)theDictionary[InOutParams.Id];
			return null;
		}
	}
}
