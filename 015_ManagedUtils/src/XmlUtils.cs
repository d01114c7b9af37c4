using System;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Text.RegularExpressions;

namespace ManagedUtils
{
    /// <summary>
    /// XML helpers: schema-checked load and save, escaping, and HTML to plain text.
    /// </summary>
    public class XmlUtils
    {
        protected static T DeserializeFromXml<T>(StreamReader xml, Stream xmlSchema)
        {
            if (xmlSchema != null)
            {
                XmlSchemaValidator xsv = new XmlSchemaValidator();
                // A validation failure throws only the first error collected.
                if (!xsv.Validate(xml.BaseStream, new Stream[] { xmlSchema }))
                    throw new System.Xml.XmlException(xsv.GetErrors()[0]);
            }

            // Validation has already rewound the stream, so the serializer reads the document from
            // its start.
            System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(T));
            T deserialized = (T)xs.Deserialize(xml);
            return deserialized;
        }

        /// <summary>
        /// Returns the encoding from the XML declaration, or an empty string when it has none; the
        /// stream is always rewound afterwards.
        /// </summary>
        public static string GetEncoding(Stream xml)
        {
            string encoding = "";
            XmlTextReader reader = new XmlTextReader(xml);
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.XmlDeclaration)
                {
                    if (!reader.HasAttributes)
                        break;

                    while (reader.MoveToNextAttribute())
                    {
                        if (reader.Name == "encoding")
                            encoding = reader.Value;
                    }    
                    break;
                }
            }
            // The rewind allows the same stream to be read again with the right encoding, so the
            // stream must be seekable.
            xml.Seek(0, SeekOrigin.Begin);
            return encoding;
        }

        public static T DeserializeFromXml<T>(string xml, Stream xmlSchema = null)
        {
            T result;
            using (FileStream xmlStream = new FileStream(xml, FileMode.Open, FileAccess.Read))
            {
                result = DeserializeFromXml<T>(xmlStream, xmlSchema);
            }
            return result;
        }

        public static T DeserializeFromXml<T>(Stream xml, Stream xmlSchema = null)
        {
            string encoding = GetEncoding(xml);
            // With no declared encoding the reader falls back to its default detection.
            if (encoding.Length == 0)
            {
                StreamReader reader = new StreamReader(xml);
                return DeserializeFromXml<T>(reader, xmlSchema);
            }

            // An unknown encoding name in the declaration throws here.
            StreamReader reader2 = new StreamReader(xml, System.Text.Encoding.GetEncoding(encoding));
            return DeserializeFromXml<T>(reader2, xmlSchema);
       }

        /// <summary>
        /// Truncates the stream first, so a shorter document leaves no tail of older content; the
        /// stream stays open.
        /// </summary>
        public static void SerializeToXml<T>(Stream xml, T content)
        {

            xml.SetLength(0);
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
            serializer.Serialize(xml, content);
            xml.Flush();
        }

        public static string XmlEscape(string unescaped)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode node = doc.CreateElement("root");
            node.InnerText = unescaped;
            // Reading InnerXml of a text node escapes characters such as < and &, for example
            // "a<b" turns into "a&lt;b".
            return node.InnerXml;
        }

        public static string XmlUnescape(string escaped)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode node = doc.CreateElement("root");
            // The input must be well-formed XML content, or setting InnerXml throws.
            node.InnerXml = escaped;
            return node.InnerText;
        }

        /// <summary>
        /// Helper func for HTML2Text
        /// </summary>
        /// <param name="source">Text to convert</param>
        /// <returns>HTML-free text</returns>
        public static string StripHTML(string source)
        {
            string result;

            // Replace (ignoring case) any of head section with <head> tag
            result = System.Text.RegularExpressions.Regex.Replace(source, "<( )*head([^>])*>", "<head>", RegexOptions.IgnoreCase);

            // Replace (ignoring case) any of head section with </head> tag
            result = System.Text.RegularExpressions.Regex.Replace(result, "(<( )*(/)( )*head( )*>)", "</head>", RegexOptions.IgnoreCase);

            // Remove (ignoring case) any text between of </head> tag
            result = System.Text.RegularExpressions.Regex.Replace(result, "(<head>).*?(</head>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);

            // Replace (ignoring case) any of script section with <script> tag
            result = System.Text.RegularExpressions.Regex.Replace(result, "<( )*script([^>])*>", "<script>", RegexOptions.IgnoreCase);

            // Replace (ignoring case) script section with </script> tag
            result = System.Text.RegularExpressions.Regex.Replace(result, "(<( )*(/)( )*script( )*>)", "</script>", RegexOptions.IgnoreCase);

            // Remove (ignoring case) any text between of </script> tag
            result = System.Text.RegularExpressions.Regex.Replace(result,
            "(<script>).*?(</script>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);

            // Replace (ignoring case) any of style section with <style> tag
            result = System.Text.RegularExpressions.Regex.Replace(result, "<( )*style([^>])*>", "<style>", RegexOptions.IgnoreCase);

            // Replace (ignoring case) style section with </style> tag
            result = System.Text.RegularExpressions.Regex.Replace(result, "(<( )*(/)( )*style( )*>)", "</style>", RegexOptions.IgnoreCase);

            // Remove (ignoring case) any text between of </style> tag
            result = System.Text.RegularExpressions.Regex.Replace(result, "(<style>).*?(</style>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);

            // Replace (ignoring case) any of table data section with spaces
            result = System.Text.RegularExpressions.Regex.Replace(result, "<( )*td([^>])*>", "    ", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // Replace (ignoring case) any of break line tags with next line
            result = System.Text.RegularExpressions.Regex.Replace(result, "<( )*br( )*>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // Replace (ignoring case) any of list item tags with next line
            result = System.Text.RegularExpressions.Regex.Replace(result, "<( )*li( )*>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // Replace (ignoring case) any of div tags with next line
            result = System.Text.RegularExpressions.Regex.Replace(result, "<( )*div([^>])*>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // Replace (ignoring case) any of table row tag with next line
            result = System.Text.RegularExpressions.Regex.Replace(result, "<( )*tr([^>])*>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // Replace (ignoring case) any of half paragraph tags with next line
            result = System.Text.RegularExpressions.Regex.Replace(result, "<( )*p([^>])*>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // Remove (ignoring case) any other remaining html tags
            result = System.Text.RegularExpressions.Regex.Replace(result, "<[^>]*>", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result, "&nbsp;", " ", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, "&bull;", " * ", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, "&lsaquo;", "<", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, "&rsaquo;", ">", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, "&trade;", "(tm)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, "&frasl;", "/", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, "&lt;", "<", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, "&gt;", ">", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, "&copy;", "(c)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, "&reg;", "(r)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // Each pass shortens runs of three or more newlines; the pass count is capped at
            // about twelve so the loop cannot spin for long.
            string dnl = "\n\n\n";
            for (int i = 0; i < result.Length; i++) 
            {
                result = result.Replace(dnl, "\n\n");
                if (i > 10)
                    break;
            }
            // Every line after the first begins with one space.
            result = result.Replace("\n", "\n ");
            return result;
        }

        /// <summary>
        /// Converts HTML encoded string to plain text
        /// </summary>
        /// <param name="html">Text to convert</param>
        /// <returns>HTML-free text</returns>
        public static string HTML2Text(string html)
        {
            // A null input gives null back instead of throwing.
            if (html == null)
                return null;

            string text = StripHTML(html);
            // decode any character numbers (& # 8 2 2 1 ;)
            StringBuilder sb = new StringBuilder();
            // Decoding only shortens text, so the input length is an upper bound for the buffer.
            sb.Capacity = text.Length;
            int prev = 0;
            int len = 0;
            // Only numeric references of 2 to 6 digits are decoded, so "&#8221;" becomes a right
            // double quote.
            MatchCollection matches2 = System.Text.RegularExpressions.Regex.Matches(text, @"&#(\d{2,6});");
            foreach (Match match2 in matches2)
            {
                // Copies the plain text between the end of the last reference and this one.
                if (match2.Index > prev + len)
                    sb.Append(text.Substring(prev + len, match2.Index - prev - len));
                prev = match2.Index;
                len = match2.Length;
                int charValue = 0;
                if (int.TryParse(match2.Value.Substring(2, match2.Value.Length - 3), out charValue) && charValue <= 0x10FFFF && (charValue < 0xD800 || charValue > 0xDFFF))
                    sb.Append(char.ConvertFromUtf32(charValue));
                else
                    sb.Append(text.Substring(prev, match2.Length));
            }
            if (text.Length > prev + len)
                sb.Append(text.Substring(prev + len));

            return sb.ToString();
        }
    }
}
