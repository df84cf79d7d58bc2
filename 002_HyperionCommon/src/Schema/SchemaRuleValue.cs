using System.Xml.Serialization;

namespace Hyperion.Common.Schema
{
		/*
		 <Rules>
    <Rule type="MIN_VALUE">
      <Value value="0x30"/>
    </Rule>
    <Rule type="MAX_VALUE">
      <Value value="0x39"/>
    </Rule>
  </Rules>

		 */
		
		[XmlRoot ("Value")]
		[XmlType ("Value")]
		public class SchemaRuleValue
		{
				/// <summary>
				/// Kept as raw text so hex forms like "0x30" are not converted.
				/// </summary>
				[XmlAttribute ("value")]
				public string Value { get; set; }

				public SchemaRuleValue()
				{
						
				}
		}
}
