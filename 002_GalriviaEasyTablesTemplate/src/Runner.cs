/*
 * Opens template forms and exchanges data with them through a shared dictionary of InOutParams,
 * which carries input to the form and receives results back. A caller passes either a form type,
 * which is built through its public parameterless constructor, or a form instance. The instance is
 * routed by its template class to a matching routine. That routine calls beforeRun, shows or acts
 * on the form only when beforeRun returns true, and disposes the form afterwards. Each routine
 * returns whether the form reports a change or an OK result.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using System.Xml.XPath;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Drawing.Printing;
using System.Reflection;

namespace Galrivia.EasyTables.Template {
	public enum Form12Tags { applyIfOpen }
	public enum Form14Tags { applyIfOpen, rowHeadersVisible, fullRowSelect, selectedIdsFieldName, frozenFields }

	/// <summary>
	/// Keys of the parameter dictionary shared by Runner, Common and the forms. Values are stored
	/// as object and cast by the reader, so each key must hold the type its reader expects, such as
	/// RunActions for runAction and bool for idAsString.
	/// </summary>
	public enum InOutParams { bindingSourceMain, bindingSourceMainPosition, bindingSourceMainIdFieldName, 
		runAction, Id, idAsString, selectedIds, previousId, Ids, readOnly, selectedConditions, outData,
		parentId,
		stringTag,
		formTag,
		sortFieldName,
		Tag,
		allowDrop,
		IsModal
	}
	public enum RunActions { Delete, Edit, View, New, Print, PrintPreview, EMail, AddNewMainAndPropFile }
	public enum TemplateExceptions { Abort, Default }

	public class Runner {
		/// <summary>
		/// Returns true only when the form is a FormTemplate_4_5 closed with DialogResult.OK. Any
		/// other FormTemplate_1_4 returns false, and if beforeRun returns false the dialog is never
		/// shown.
		/// </summary>
		public static bool useForm_1_4(FormTemplate_1_4 theForm, Dictionary<InOutParams, object> theInOutParams) {
			bool aResult = false;
			if (theForm.beforeRun(theInOutParams)) theForm.ShowDialog();

			FormTemplate_4_5 aForm = theForm as FormTemplate_4_5;
			if (aForm != null) {
				aResult = aForm.DialogResult == DialogResult.OK;
			}
			return aResult;
		}

		public static bool useForm_1_2(FormTemplate_1_2 theForm, Dictionary<InOutParams, object> theInOutParams) {
			// Falls back to a field named ID when the caller gives no
			// bindingSourceMainIdFieldName.
			string aIdFieldName = "ID";
			if (theInOutParams.ContainsKey(InOutParams.bindingSourceMainIdFieldName)) aIdFieldName = (string)theInOutParams[InOutParams.bindingSourceMainIdFieldName];
			object aValue = null;
			BindingSource aBindingSource = null;

			bool aIdAsString = false;
			if (theInOutParams.ContainsKey(InOutParams.idAsString)) aIdAsString = (bool)theInOutParams[InOutParams.idAsString];
			// With a binding source, the current row's id is taken only if its field holds a
			// string, otherwise Id is set to null, and Ids is filled from the binding source.
			// Without a binding source, the id already in the dictionary is read back.
			if (aIdAsString) {
				if (theInOutParams.ContainsKey(InOutParams.bindingSourceMain)) aBindingSource = theInOutParams[InOutParams.bindingSourceMain] as BindingSource;
				if (aBindingSource != null) {
					if (aBindingSource.Current != null) {
						if (((DataRowView)aBindingSource.Current)[aIdFieldName] is string) aValue = ((DataRowView)aBindingSource.Current)[aIdFieldName].ToString();
					}
					Common.addOrReplaceToDictionary(theInOutParams, InOutParams.Id, aValue);
					Common.addOrReplaceIdsToDictionaryAsString(theInOutParams, aBindingSource, aIdFieldName);
				} else aValue = Common.getIdFromDictionaryAsString(theInOutParams);
			} else {
				if (theInOutParams.ContainsKey(InOutParams.bindingSourceMain)) aBindingSource = theInOutParams[InOutParams.bindingSourceMain] as BindingSource;
				if (aBindingSource != null) {
					if (aBindingSource.Current != null) {
						// Same as the string branch, except the field value must be an int to be
						// taken.
						if (((DataRowView)aBindingSource.Current)[aIdFieldName] is int) aValue = ((DataRowView)aBindingSource.Current)[aIdFieldName];
					}
					Common.addOrReplaceToDictionary(theInOutParams, InOutParams.Id, aValue);
					Common.addOrReplaceIdsToDictionaryAsInteger(theInOutParams, aBindingSource, aIdFieldName);
				} else aValue = Common.getIdFromDictionaryAsInteger(theInOutParams);
			}

			// Throws KeyNotFoundException if runAction is absent; useForm(Type) checks for it
			// before any form is built.
			RunActions aRunAction = (RunActions)theInOutParams[InOutParams.runAction];
			if (aRunAction == RunActions.New) {
				// For New, the id found above is kept as previousId and Id becomes the new-record
				// marker, csNewId or ciNewId. previousId must not already be present, since Add
				// throws on a duplicate key.
				theInOutParams.Add(InOutParams.previousId, aValue);
				if (aIdAsString) aValue = Common.csNewId; else aValue = Common.ciNewId;
				Common.addOrReplaceToDictionary(theInOutParams, InOutParams.Id, aValue);
			}
			if (theForm.beforeRun(theInOutParams)) {
				// Delete runs without showing the form; every other action shows it modally.
				if (aRunAction == RunActions.Delete) theForm.Delete();
				else theForm.ShowDialog();

				// Writes back the form's id after the dialog or the delete, so the caller sees the
				// id the form ended on.
				Common.addOrReplaceToDictionary(theInOutParams, InOutParams.Id, theForm.getId());

			}

			// IsChanged is returned even when beforeRun refused to run the form.
			return theForm.IsChanged;
		}

		public static bool useForm_1_7(FormTemplate_1_7 theForm, Dictionary<InOutParams, object> theInOutParams) {
			if (theForm.beforeRun(theInOutParams)) {
				theForm.ShowDialog();			
				return theForm.IsChanged;
			}
			return false;
		}

		public static bool useForm(Type theFormTemplateClass, Dictionary<InOutParams, object> theInOutParams) {
			if (!theInOutParams.ContainsKey(InOutParams.runAction))
				throw new TemplateException("InOutParams.runAction dont found!");

			// Only a public instance constructor with no parameters is accepted; a type without
			// one yields false rather than an exception.
			ConstructorInfo aConstructorInfo = theFormTemplateClass.GetConstructor(BindingFlags.Instance | BindingFlags.Public, null, CallingConventions.HasThis, new Type[] { }, null);
			if (aConstructorInfo == null) return false;
			object aForm = aConstructorInfo.Invoke(new object[] { });
			if (aForm.GetType() != theFormTemplateClass) return false;
			return useForm(aForm, theInOutParams);
		}

		public static bool useForm(object theForm, Dictionary<InOutParams, object> theInOutParams) {
			// The checks run in this order, so a form deriving from more than one of these
			// templates is handled by the first match. Anything else returns false and is not
			// disposed.
			if (theForm is FormTemplate_1_2) {
				// The using block disposes the form once its routine returns.
				using (FormTemplate_1_2 aForm = theForm as FormTemplate_1_2) {
					return useForm_1_2(aForm, theInOutParams); 
				}
			} else if (theForm is FormTemplate_1_4) {
				using (FormTemplate_1_4 aForm = theForm as FormTemplate_1_4) {
					return useForm_1_4(aForm, theInOutParams); 
				} 
			} else if (theForm is FormTemplate_1_7) {
				using (FormTemplate_1_7 aForm = theForm as FormTemplate_1_7) {
					return useForm_1_7(aForm, theInOutParams); 
				} 
			} else return false;
		}
	}
}
