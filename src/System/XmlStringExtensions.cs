/*
 * Parses a string into an XmlDocument; null, empty or unparsable input gives null, because load
 * errors are swallowed.
 */
using System;
using System.Xml;

namespace System {
	internal static class XmlStringExtensions {
		#region Internal Methodes
		internal static XmlDocument ToXmlDocument(this string str) {
			if( !String.IsNullOrEmpty(str) ) {
				try {
					XmlDocument doc = new XmlDocument();
					doc.LoadXml(str);
					return doc;
				} catch (Exception) {
					//: do nothing. 
				}
			}
			return null;
		}

		#endregion
	}
}
