using System;
using System.Linq;
using System.Xml;
using SoltaRia.DependenciesCloned.CommonDb;
using SoltaRia.DependenciesCloned.XmlTools;

namespace SoltaRia.Data.Converters.Rem {

	internal static class RemRalviNorTools {

		/// <summary>
		/// Merges two RalviNor documents together. They have to have an identical structure which is currently valid for Modul=REM
		/// </summary>
		/// <param name="sourceLeft">One of the RalviNor documents - must not be null</param>
		/// <param name="sourceRight">One of the RalviNor documents - must not be null</param>
		/// <param name="destination">Result from merging two RalviNor documents</param>
		/// <returns>True if success - otherwise false</returns>
		internal static bool MergeXMLfromRightAndLeft(XmlDocument sourceLeft, XmlDocument sourceRight, ref XmlDocument destination) {
			// Destination becomes the left document itself, so merging also changes sourceLeft.
			try {
				//: since complete session (all tests, protcol info, comments etc) from right and left are available, we can use left until end.
				//: we might need to be careful about session content of previous sessions..
				destination = sourceLeft;

				//: select all "session/test/data"-nodes from source left
				XmlNodeList destRecordedDataList = XmlHelper.SelectNodes(destination.DocumentElement, "Session/Test/Data/RecordedData");

				//: select all "session/test/data"-nodes from source right
				XmlNodeList sourceRecordedDataList = XmlHelper.SelectNodes(sourceRight.DocumentElement, "Session/Test/Data/RecordedData");

				//: copy all stuff from the right session test data section, into resulting document test data section
				if (destRecordedDataList.Count != sourceRecordedDataList.Count) {
					//: error. we can't have different of data in each session.
					return false;
				} else {
					// RecordedData nodes are paired by position, so both documents must list them
					// in the same order.
					for (int i = 0; i < destRecordedDataList.Count; i++) {
						//: handle "Measured"-nodes.
						//: read all "Meassured"-nodes from one source and store in destination
						foreach (XmlNode measured in XmlHelper.SelectNodes((XmlElement)sourceRecordedDataList[i], "Measured")) {
							XmlNode node = destination.ImportNode(measured, true);
							// Each imported Measured node goes right after the first child, so
							// several nodes end up in reverse order.
							destRecordedDataList[i].InsertAfter(node, destRecordedDataList[i].FirstChild);
						}

						//: handle "Calculated"-nodes.
						foreach (XmlNode calculated in XmlHelper.SelectNodes((XmlElement)sourceRecordedDataList[i], "Calculated")) {
							XmlNode node = destination.ImportNode(calculated, true);
							// Calculated nodes are appended after the last child and keep their
							// source order.
							destRecordedDataList[i].InsertAfter(node, destRecordedDataList[i].LastChild);
						}
					}
				}

				return true;
			} catch (Exception ex) {
				// Any failure, including a null document, is rethrown wrapped rather than returned
				// as false.
				throw new Exception("Failed to combine two RalviNor2 formatted documents. ", ex);
			}
		}


		/// <summary>
		/// Returns a copy of the document holding only the requested ear's data, or null when that
		/// ear has no Measured node; any side other than Right yields the left copy.
		/// </summary>
		internal static XmlDocument GetXmlEarSeparated(XmlDocument ralviNor, EarSideId earSideId) {

			if( ralviNor == null) {
				return null;
			}

			XmlDocument left = null;
			XmlDocument right = null;
			SplitXMLinRightAndLeft(ralviNor, ref left, ref right);
			return earSideId == EarSideId.Right ? right : left;
		}

		private static void SplitXMLinRightAndLeft(XmlDocument source, ref XmlDocument destinationLeft, ref XmlDocument destinationRight) {
			// Both copies are reparsed from the source text, so removals never touch the source
			// document.
			try {
				//: if destination documents are null, create new.
				if (destinationLeft == null) {
					destinationLeft = new XmlDocument();
				}
				if (destinationRight == null) {
					destinationRight = new XmlDocument();
				}

				//: get copy from source
				destinationLeft.LoadXml(source.InnerXml);
				destinationRight.LoadXml(source.InnerXml);

				//: remove all non-left measured in destinationLeft
				foreach (XmlNode node in XmlHelper.SelectNodes(destinationLeft.DocumentElement, "Session/Test/Data/RecordedData/Measured[ns:EarSide='Right']")) {
					node.ParentNode.RemoveChild(node);
				}
				//: remove all non-left calculated in destinationLeft
				foreach (XmlNode node in XmlHelper.SelectNodes(destinationLeft.DocumentElement, "Session/Test/Data/RecordedData/Calculated[ns:EarSide='Right']")) {
					node.ParentNode.RemoveChild(node);
				}
				//: remove all non-right measured in destinationRight
				foreach (XmlNode node in XmlHelper.SelectNodes(destinationRight.DocumentElement, "Session/Test/Data/RecordedData/Measured[ns:EarSide='Left']")) {
					node.ParentNode.RemoveChild(node);
				}
				//: remove all non-right calculated in destinationRight
				foreach (XmlNode node in XmlHelper.SelectNodes(destinationRight.DocumentElement, "Session/Test/Data/RecordedData/Calculated[ns:EarSide='Left']")) {
					node.ParentNode.RemoveChild(node);
				}

				//: we do not want to return a document with zero measured values, so sett doc=null instead..
				//: right ear at the moment
				if (XmlHelper.SelectSingleNode(destinationRight.DocumentElement, "Session/Test/Data/RecordedData/Measured") == null) {
					// An ear with no Measured data is returned as null so callers never convert an
					// empty result.
					destinationRight = null;
				}
				//: left ear at the moment
				if (XmlHelper.SelectSingleNode(destinationLeft.DocumentElement, "Session/Test/Data/RecordedData/Measured") == null) {
					destinationLeft = null;
				}

			} catch (Exception) {
				//: do nothing...
				// NOTE: This error is acceptable - not all documents has all sorts of tests like reflex.
			}
		}
	}
}
