/*
 * Represents one schema rule as a name and value pair, optionally with a list of values,
 * serialised as a Rule element with name and value attributes. FromString parses such an element
 * back into an object. ShouldSerializeValues keeps an empty Values list out of the XML.
 */
using System;
using System.Xml.Serialization;

namespace Hyperion.Common.Schema
{
    [XmlType("Rule")]
    [XmlRoot("Rule")]
    public class SchemaRule
    {
        /// <summary>
        /// Names a rule may carry in Name.
        /// </summary>
        public const String RULE_NAME_PATTERN = "PATTERN";
        public const String RULE_NAME_MIN_LENGTH = "MIN_LENGTH";
        public const String RULE_NAME_MAX_LENGTH = "MAX_LENGTH";
        public const String RULE_NAME_MIN_INCLUSIVE = "MIN_INCLUSIVE";
        public const String RULE_NAME_MAX_INCLUSIVE = "MAX_INCLUSIVE";
        public const String RULE_NAME_ENUM = "ENUM";

        #region Public Properties

        [XmlAttribute("name")]
        public String Name { get; set; }

        [XmlAttribute("value")]
        public String Value { get; set; }

        public SchemaRuleValueCollection Values { get; set; }

        [XmlIgnore]
        public Boolean HasValues
        {
            get
            {
                // Assumes Values is non-null; the constructor sets it for new instances.
                return this.Values.Count > 0;
            }
        }

        #endregion

        #region Constructor(s)

        public SchemaRule()
        {
            this.Name = String.Empty;
            this.Value = String.Empty;
            this.Values = new SchemaRuleValueCollection();
        }

        #endregion

        #region Public Method(s)

        public override String ToString()
        {
            return String.Format("{0} = {1}", this.Name, this.Value);
        }

        public static SchemaRule FromString(String ruleText)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(SchemaRule));

            SchemaRule rule = null;
            // The text is written into a memory stream and rewound so that the XmlReader starts at
            // the beginning. Without the Seek, the reader would start at the end and find no
            // content.
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                using (System.IO.StreamWriter writer = new System.IO.StreamWriter(stream))
                {
                    writer.Write(ruleText);
                    writer.Flush();

                    stream.Seek(0, System.IO.SeekOrigin.Begin);

                    System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
                    // DTDs are refused and no resolver is set, so the text cannot pull in external
                    // entities.
                    settings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                    settings.XmlResolver = null;

                    using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(stream, settings))
                    {
                        rule = (SchemaRule)serializer.Deserialize(reader);
                    }
                }
            }

            return rule;
        }

        /// <summary>
        /// XmlSerializer calls this by naming convention and omits the Values element when the list
        /// is empty.
        /// </summary>
        public bool ShouldSerializeValues()
        {
            return this.Values.Count > 0;
        }

        #endregion
    }
}
