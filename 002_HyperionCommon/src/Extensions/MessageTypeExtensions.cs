/*
 * Maps MessageType values to and from their description text, as returned by EnumUtility.
 */
using Hyperion.Common.Core;

namespace Hyperion.Common.Extensions
{
		public static class MessageTypeExtensions
		{
				public static string ToStringId(this MessageType type)
				{
						return EnumUtility.GetDescription<MessageType>(type);
				}

				/// <summary>
				/// Tries Data, Text and EncodedData in turn using case-sensitive equality. Any
				/// other text, null included, gives Unknown.
				/// </summary>
				public static MessageType FromStringId(string stringId)
				{
						if (stringId == EnumUtility.GetDescription<MessageType>(MessageType.Data))
						{
								return MessageType.Data;
						}

						if (stringId == EnumUtility.GetDescription<MessageType>(MessageType.Text))
						{
								return MessageType.Text;
						}
						if (stringId == EnumUtility.GetDescription<MessageType>(MessageType.EncodedData))
						{
								return MessageType.EncodedData;
						}

						return MessageType.Unknown;
				}
		}
}
