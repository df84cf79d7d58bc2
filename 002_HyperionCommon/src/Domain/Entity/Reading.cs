/*
 * Holds one channel's minimum, maximum and average at a timestamp. Each reading belongs to a
 * Report and carries a status code and a list of notes.
 */
using System;
using System.Collections.Generic;

using Hyperion.Common.Core;

namespace Hyperion.Common.Domain.Entity
{
		public class Reading : EntityBase<Int64>
		{
				/// <summary>
				/// The constructor assigns this value, so a new Reading has id 0 until it is given
				/// another.
				/// </summary>
				public const Int64 INVALID_ID = 0;

				public virtual Report Report			{ get; set; }

				public virtual Int16 ChannelNumber		{ get; set; }

				public virtual DateTime Timestamp		{ get; set; }

				public virtual float Min				{ get; set; }

				public virtual float Max				{ get; set; }

				public virtual float Avg				{ get; set; }

				public virtual ReadingStatusCode ReadingStatus	{ get; set; }

				public virtual IList<ReadingNote> Notes { get; set; }

				public Reading()
				{
						Id 				= INVALID_ID;
						Report 			= null;
						ChannelNumber 	= 0;
						// The sentinel timestamp and Unknown status mark a reading not yet filled
						// in.
						Timestamp 		= Constants.SENTINAL_TIMESTAMP;
						// The chained assignment sets all three statistics to zero.
						Min				= Max = Avg = 0.0f;
						ReadingStatus	= ReadingStatusCode.Unknown;
						Notes			= new List<ReadingNote>();
				}

				/// <summary>
				/// Adds no broken rules.
				/// </summary>
				protected override void Validate()
				{
				}
		}
}
