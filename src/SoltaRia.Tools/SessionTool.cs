namespace SoltaRia.Tools
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Xml;
    using Dto;
    using SoltaRia.DependenciesCloned.CommonTools.XmlToISession;
    using SoltaRia.DependenciesCloned.XmlTools;

    /// <summary>
    /// Turns older session XML documents into SessionDTO objects.
    /// </summary>
    public static class SessionTool
    {
        /// <summary>
        /// Takes the RalviNor2-xml data and converts it into a Session-class used in many of the Test Plugins
        /// The RalviNor2-data is an XmlDocument containing {"&lt;Session&gt;", "&lt;Report&gt;" "&lt;Test&gt;", "&lt;TestName&gt;", "&lt;TestItems&gt;"}-nodes, that was previously
        /// the output from our HimsaXml.Export(XmlWriter, XmlDocument, Protocol, DataType, Status) or from ISession.ToXml(...)
        /// Now they simply call SessionTool.Convert(...) or ISession.BuildSessionFromXml(...) on the ralviNor2-xmlDocument-parameter
        /// </summary>
        public static SessionDTO Convert(XmlDocument ralviNor2)
        {
            // Returns null both for a null document and for any failure while reading, so callers
            // must check for null.
            if (ralviNor2 == null)
            {
                return null;
            }

            var session = new SessionDTO
            {
                // Temporary, while the name is intact
                Protocol = new ProtocolDTO(),
            };

            try
            {
                // The absolute path is tried first; when that finds nothing, the relative path is
                // used as a fallback.
                var ralviNor2All = XmlHelper.SelectNodes(ralviNor2.DocumentElement, "/Session");

                if (ralviNor2All.Count == 0)
                {
                    // Crazy, this is what happens when the ralviNor2-xmldocument is directly loaded from file
                    ralviNor2All = XmlHelper.SelectNodes(ralviNor2.DocumentElement, "Session");
                }

                foreach (XmlElement ralviNor2SessionNode in ralviNor2All)
                {
                    var protocolSettings = XmlHelper.SelectSingleNode(ralviNor2SessionNode, "Settings");

                    var protocolSettingsDoc = new XmlDocument();

                    // Throws when ProtocolName is missing, and the catch below then makes the
                    // whole call return null.
                    var protocolName = XmlHelper.SelectSingleNode(ralviNor2SessionNode, "ProtocolName").InnerText;

                    // NOTE: RalviNor2 can contain more sessions also in shared Xml-node (Non RalviNor2...)
                    // BUT we don't know how to split this into separate data documents - this is why we wrote a new RalviNor2 reporting data format with RalviNor2-specific XMLDocuments holding the different sessions

                    if (protocolSettings != null)
                    {
                        using MemoryStream byteStream = new MemoryStream();
                        // Writes with the StreamWriter's default UTF-8 encoding; Flush is needed
                        // before ToArray or the bytes stay in the writer's buffer.
                        StreamWriter writerBytes = new StreamWriter(byteStream);
                        writerBytes.Write(protocolSettings.OuterXml);
                        writerBytes.Flush();

                        session.Protocol.Settings = byteStream.ToArray();
                    }

                    // Extract all MetaData from the protocolsettings
                    ClonedDependencyExtensions.ExtractMetaDataFromProtocolSettings(session);

                    // STANDARD SIZE REPORT
                    var currReportBase64 = XmlHelper.SelectSingleNode(ralviNor2SessionNode, "Report");
                    // An empty Report element is skipped, so Report stays null instead of becoming
                    // an empty decoded value.
                    if (currReportBase64 != null && currReportBase64.InnerText != "")
                    {
                        session.Report = XmlHelper.Base64Decode(currReportBase64.InnerText);
                    }

                    // Every session node writes into the same session object, so a later Session
                    // element overwrites the protocol settings and report of an earlier one.
                    foreach (XmlElement ralviNor2TestNode in XmlHelper.SelectNodes(ralviNor2SessionNode, "Test"))
                    {
                        var test = SessionDTOExtensions.GetTestInstance(session);

                        // Set instance variables
                        var currNode = XmlHelper.SelectSingleNode(ralviNor2TestNode, "TestName");
                        if (currNode != null)
                        {
                            test.Name = currNode.InnerText;
                        }

                        // "TestSettings" moved from ISession.Settings to ITestItem.Settings -
                        // but we could still load a document containing "TestSettings" from the ISession.Settings... and with a CURRENT version established HimsaXml...!
                        currNode = XmlHelper.SelectSingleNode(ralviNor2TestNode, "ITestItems/Settings");
                        if (currNode != null)
                        {
                            test.Settings = currNode.InnerXml;
                        }

						// Clever juggling... Remove test-data from test temporarily,
						// so we can get the freed up xml-document into the byteStream

						currNode = XmlHelper.SelectSingleNode(ralviNor2TestNode, "ITestItems");
                        if (currNode != null)
                        {
                            // This changes the caller's XmlDocument: the ITestItems child is
                            // removed permanently.
                            ralviNor2TestNode.RemoveChild(currNode);
                        }

						// Reusing protocolSettingsDoc is allowed because LoadXml replaces its
						// whole content on every pass.
						protocolSettingsDoc.LoadXml(ralviNor2TestNode.OuterXml);
						using MemoryStream byteStream = new MemoryStream();
                        StreamWriter writerBytes = new StreamWriter(byteStream);
                        writerBytes.Write(protocolSettingsDoc.InnerXml);
                        writerBytes.Flush();

                        test.Data = byteStream.ToArray();
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("SessionTool.Convert() failed reading RalviNor2 formatted data document.\n\n" + e.Message);
                return null;
            }

            return session;
        }
    }
}
