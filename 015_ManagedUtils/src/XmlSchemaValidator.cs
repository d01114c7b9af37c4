/*
 * Validates an XML stream against one or more XSD streams and collects every reported message in a
 * list, which GetErrors exposes until the next Validate clears it. Afterwards the document and
 * every schema stream are rewound to the start so that callers can read them again, which requires
 * seekable streams.
 */
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Collections;
using System.Collections.Generic;

namespace ManagedUtils
{
    public class XmlSchemaValidator
    {
        private List<string> m_errors = new List<string>();
        
        public bool Validate(Stream xmlDoc, Stream[] xmlSchema)
        {
            m_errors.Clear();

            XmlSchemaSet xsds = new XmlSchemaSet();
            XmlReader xmlReader = null;

            XmlReaderSettings settings = new XmlReaderSettings();
            foreach (Stream xsd in xmlSchema)
            {
                xsds.Add(null, XmlReader.Create(xsd, settings));
            }

            settings.ValidationEventHandler += ValidationEventHandler;
            settings.ValidationType = ValidationType.Schema;
            settings.Schemas = xsds;

            try
            {
                xmlReader = XmlReader.Create(xmlDoc, settings);

                while (xmlReader.Read()) ;
            }
            catch (XmlException ex)
            {
                // A well-formedness error stops the reading; its message is recorded and false is
                // returned, with the streams still rewound in finally.
                m_errors.Add(ex.Message);
                return false;
            }
            finally
            {
                if (xmlReader != null)
                    xmlReader.Close();
                xmlDoc.Seek(0, SeekOrigin.Begin);
                foreach (Stream xsd in xmlSchema)
                {
                    xsd.Seek(0, SeekOrigin.Begin);
                }
            }

            // Schema problems reported through the handler do not throw, so success depends on
            // whether any were collected.
            return m_errors.Count == 0;
        }

        private void ValidationEventHandler(object sender, ValidationEventArgs args)
        {
            m_errors.Add(args.Message);
        }

        public IList<string> GetErrors()
        {
            return m_errors;
        }
    }
}
