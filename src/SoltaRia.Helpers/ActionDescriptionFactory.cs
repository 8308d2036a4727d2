using System;
using System.Xml;
using SoltaRia.DependenciesCloned.CommonDb;
using SoltaRia.DependenciesCloned.CommonTools;
using SoltaRia.DependenciesCloned.CommonTools.CollectionTools;
using SoltaRia.DependenciesCloned.XmlTools;

namespace SoltaRia.Helpers {
	/// <summary>
	/// IMPORTANT: This class has no Noah3 equivalent. Changes to IMPD2 must be reviewed in respect of this class.
	/// Noah3 isn't able to handle a description string longer than 64 characters.
	/// </summary>
	internal static class ActionDescriptionFactory {
		#region Constants

		private const int HimsaActionDescriptionMaxChar = 64;

		#endregion
		#region Internal Methodes

		internal static string GenerateDescription(XmlDocument ralviNor, string defaultActionDescription) {
			string actionDescription = defaultActionDescription;
			try {

				if (ralviNor?.DocumentElement != null) {
					//: add the NoahComment-field from the session
					string sessionComment = ralviNor.DocumentElement.ReadValue<string>("Session/Settings/NoahComment", string.Empty);
					// The session comment goes first, so when truncated the default description
					// may be partly or wholly cut.
					actionDescription = sessionComment.IsNullOrEmpty() ? defaultActionDescription : sessionComment + ", " + defaultActionDescription;
				}
			} catch (Exception) {
				//: this means that we don't have a standard sessionstart with comment etc inside the sa-file.
				//: Then the Description-comment will be null. 
			}

			// Truncation runs after concatenation so the whole string fits 64 characters.
			actionDescription = actionDescription.Truncate(HimsaActionDescriptionMaxChar);
			// An empty result becomes "N/A" so the description is never blank.
			return actionDescription.IsNullOrEmpty() ? "N/A" : actionDescription;
		}
		
		#endregion
		#region Private Methodes

		private static string Truncate(this string str,int length) 
		{
			if (String.IsNullOrEmpty(str)) return String.Empty;

			return str.Substring(0, Math.Min(str.Length, length)); 
		}
		#endregion
	}
}
