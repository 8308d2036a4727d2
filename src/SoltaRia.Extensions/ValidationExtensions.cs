/*
 * Serializes objects to XDocument and validates documents against an XSD embedded as a resource in
 * the executing assembly. ValidateAgainstSchema reports every warning and error to the logger and
 * returns false if any was raised, rather than throwing.
 */
using SoltaRia;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SoltaRia.Extensions
{
    internal static class ValidationExtensions
    {
        public static XDocument ToXDocument<T>(this object assesment)
        {
            var returnValue = new XDocument();

            // Follows the same steps as ToXmlDocument<T> but produces an XDocument, replacing the
            // empty document created above.
            using (MemoryStream memoryStream = new MemoryStream())
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                XmlWriter xmlWriter = new XmlTextWriter(memoryStream, System.Text.Encoding.UTF8);

                xmlSerializer.Serialize(xmlWriter, assesment);
                memoryStream.Position = 0;
                returnValue = XDocument.Load(memoryStream);
                memoryStream.Close();
            }

            return returnValue;
        }

        public static bool ValidateAgainstSchema(XDocument xdoc, string resource, ILogger logger)
        {
            XmlSchemaSet schemas = new XmlSchemaSet();

            // The resource name must match the embedded resource's full manifest name.
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resource))
            {
                var schema = XmlSchema.Read(stream, null);
                schemas.Add(schema);
            }
            bool result = true;
            xdoc.Validate(schemas, (sender, args) =>
            {
                if (args.Severity == XmlSeverityType.Warning)
                {
                    logger.Warn("\tWarning: Matching schema not found. No validation occurred." + args.Message);
                }
                else
                {
                    logger.Warn("\tValidation error: " + args.Message);
                }

                // Warnings also count as failure, so a document passes only when the callback
                // never runs.
                result = false;
            });
            return result;
        }
    }
}
