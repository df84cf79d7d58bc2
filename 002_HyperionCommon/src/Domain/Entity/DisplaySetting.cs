/*
 * A persisted display setting holding decimal places and a unit for a list of DmpChannel items.
 * The constructor creates it with INVALID_ID and an empty channel list.
 */
using System.Collections.Generic;

namespace Hyperion.Common.Domain.Entity
{
		public class DisplaySetting : EntityBase<int>
		{
				public const int INVALID_ID = 0;

				public virtual int DecimalPlaces
				{
						get;
						set;
				}

				public virtual UnitOfMeasurement UnitOfMeasurement
				{
						get;
						set;
				}

				public virtual IList<DmpChannel> DmpChannels
				{
						get;
						set;
				}

				public DisplaySetting()
				{
						Id = INVALID_ID;
						DecimalPlaces = 0;
						UnitOfMeasurement = null;
						DmpChannels = new List<DmpChannel>();
				}

				/// <summary>
				/// Adds no broken rules.
				/// </summary>
				protected override void Validate()
				{
				}
		}
}
