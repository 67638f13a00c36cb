// Replacement for Mono's Mono.Xml.SecurityParser: reads an XML text with System.Xml's XmlReader into a System.Security.SecurityElement tree.
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Text;
using System.Xml;

namespace Mono.Xml
{
    /// <summary>
    /// Parses XML into a SecurityElement tree: one element per XML element with its tag, its
    /// attributes (read back unescaped through SecurityElement.Attribute), its child elements in
    /// document order and its text (text and CDATA of the element, concatenated). Comments,
    /// processing instructions and the declaration are skipped. A BOM or leading blanks are allowed.
    /// </summary>
    public class SecurityParser
    {
        private SecurityElement root;

        public SecurityParser()
        {
        }

        /// <summary>Parses the document; a malformed document throws XmlException as Mono's parser threw.</summary>
        public void LoadXml(string xml)
        {
            root = null;
            string text = (xml ?? string.Empty).TrimStart('\uFEFF', ' ', '\t', '\r', '\n');
            var settings = new XmlReaderSettings
            {
                DtdProcessing = DtdProcessing.Ignore,
                IgnoreComments = true,
                IgnoreProcessingInstructions = true,
                IgnoreWhitespace = false,
            };
            var stack = new Stack<SecurityElement>();
            var texts = new Stack<StringBuilder>();
            using (var reader = XmlReader.Create(new StringReader(text), settings))
            {
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            var element = new SecurityElement(reader.Name);
                            bool empty = reader.IsEmptyElement;
                            if (reader.MoveToFirstAttribute())
                            {
                                do
                                {
                                    element.AddAttribute(reader.Name, SecurityElement.Escape(reader.Value));
                                }
                                while (reader.MoveToNextAttribute());
                                reader.MoveToElement();
                            }
                            if (stack.Count > 0)
                            {
                                stack.Peek().AddChild(element);
                            }
                            else if (root == null)
                            {
                                root = element;
                            }
                            if (!empty)
                            {
                                stack.Push(element);
                                texts.Push(new StringBuilder());
                            }
                            break;
                        case XmlNodeType.Text:
                        case XmlNodeType.CDATA:
                        case XmlNodeType.Whitespace:
                        case XmlNodeType.SignificantWhitespace:
                            if (texts.Count > 0)
                            {
                                texts.Peek().Append(reader.Value);
                            }
                            break;
                        case XmlNodeType.EndElement:
                            var done = stack.Pop();
                            string content = texts.Pop().ToString();
                            // Mono keeps only non-blank text; layout whitespace between children is dropped.
                            if (content.Trim().Length > 0)
                            {
                                done.Text = SecurityElement.Escape(content);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>The root element of the last document read (null before LoadXml).</summary>
        public SecurityElement ToXml()
        {
            return root;
        }
    }
}
