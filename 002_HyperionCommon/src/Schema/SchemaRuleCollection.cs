/*
 * XML-serialisable list of SchemaRule items under a Rules root element. It offers typed access, a
 * lookup by name, and a parser that builds the collection from XML text. Add and the sequence
 * constructor keep duplicates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Xml;
using System.IO;
using System.Xml.Serialization;

namespace Hyperion.Common.Schema
{
    [XmlRoot("Rules")]
    public class SchemaRuleCollection : System.Collections.CollectionBase, IEnumerable<SchemaRule>
    {
        /// <summary>
        /// new hides the untyped enumerator, so foreach yields SchemaRule, with each item cast from
        /// the underlying list.
        /// </summary>
        public new IEnumerator<SchemaRule> GetEnumerator()
        {
            foreach (SchemaRule rule in List)
            {
                yield return rule;
            }
        }

        /// <summary>
        /// Initializes a new instance of the SchemaRuleCollection class.
        /// </summary>
        public SchemaRuleCollection()
        {
        }

        public SchemaRuleCollection(IEnumerable<SchemaRule> rules)
        {
            foreach (SchemaRule rule in rules)
            {
                List.Add(rule);
            }
        }

        public void Add(SchemaRule rule)
        {
            List.Add(rule);
        }

        public SchemaRule this[int index]
        {
            get { return (SchemaRule)List[index]; }
            set { List[index] = value; }
        }

        public bool ContainsRule(string ruleName)
        {
            foreach (SchemaRule rule in List)
            {
                // CompareTo is culture-sensitive and case-sensitive, so "Max" does not match
                // "max". A rule whose Name is null throws here.
                if (rule.Name.CompareTo(ruleName) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        public override string ToString()
        {
            return string.Format("Count = {0}", List.Count);
        }

        public static SchemaRuleCollection FromString(string ruleText)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(SchemaRuleCollection));

            // The text is encoded as UTF-8 and the stream is rewound to position 0 before reading;
            // otherwise the reader would start at the end and find no content.
            byte[] bytes = Encoding.UTF8.GetBytes(ruleText);
            MemoryStream stream = new MemoryStream();
            stream.Write(bytes, 0, bytes.Length);
            stream.Seek(0, SeekOrigin.Begin);

            XmlReaderSettings settings = new XmlReaderSettings();
            // DTD processing is prohibited and the resolver is cleared. Input that contains a DTD
            // therefore raises an XmlException, and no external resource is fetched.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;

            // as gives null only when the root deserialises to some other type. Malformed XML
            // makes Deserialize throw an InvalidOperationException instead.
            return serializer.Deserialize(XmlReader.Create(stream, settings)) as SchemaRuleCollection;
        }
    }
}
