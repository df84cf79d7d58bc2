/*
 * Links a Dmp to an export field with a text value. The link is keyed by a composite
 * DmpExportFieldId built from both ids.
 */
using System;

namespace Hyperion.Common.Domain.Entity
{
		public class DmpExportField : EntityBase<DmpExportFieldId>
		{
				private string _value;

				public virtual Dmp DeviceMeasurementPoint { get; set; }

				public virtual ExportField ExportField { get; set; }

				public virtual string Value
				{
						// Null and "" are both stored as null and read back as "", so the length
						// check in Validate never meets a null.
						get { return _value ?? ""; }
						set { _value = string.IsNullOrEmpty(value) ? null: value; }
				}

				public DmpExportField()
				{
						Id 							= new DmpExportFieldId();
						DeviceMeasurementPoint		= null;
						ExportField					= null;
						Value						= "";
				}

				protected override void Validate()
				{
						ClearBrokenRules();

						if (Value.Length > Mappings.DmpExportFieldMap.VALUE_MAX_LENGTH)
						{
								AddBrokenRule("Value", string.Format("Value is too long (max. {0})", Mappings.DmpExportFieldMap.VALUE_MAX_LENGTH));
						}
				}
		}

		/// <summary>
		/// A composite key. Equals and GetHashCode use both parts, so two separate instances
		/// holding the same pair of ids count as one key.
		/// </summary>
		public class DmpExportFieldId
		{
				public Guid DeviceMeasurementPointId { get; set;}

				public int ExportFieldId { get; set;}

				public DmpExportFieldId()
				{
						DeviceMeasurementPointId = Dmp.INVALID_ID;
						ExportFieldId = 0;
				}


				public override bool Equals(object obj)
				{
						DmpExportFieldId other = obj as DmpExportFieldId;

						// Null, or an object of a different type, ends here as not equal.
						if (other == null)
						{
								return false;
						}

						return ((this.DeviceMeasurementPointId == other.DeviceMeasurementPointId) && (this.ExportFieldId == other.ExportFieldId));
				}

				public override int GetHashCode()
				{
						return this.DeviceMeasurementPointId.GetHashCode() ^ this.ExportFieldId.GetHashCode();
				}
				
		}
}
