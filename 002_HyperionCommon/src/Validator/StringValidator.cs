/*
 * Checks a string against rules that the base class parses from XML: a minimum length, a maximum
 * length and a regular expression. Each broken rule adds a message to the caller's list and
 * checking continues, so one call can report several faults.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Hyperion.Common.Schema;

namespace Hyperion.Common.Validator
{
		public class StringValidator : ValidatorBase
		{
				public StringValidator(string xmlRules)
						: base(xmlRules)
				{

				}

				public override bool Validate (string value, IList<string> errors)
				{
						if (value == null)
						{
								errors.Add ("Value to validate cannot be null");
								return false;
						}

						ValidatorRuleValue ruleValue = null;

						int min = -1;

						if (this.Rules.TryGetValue (SchemaRule.RULE_NAME_MIN_LENGTH, out ruleValue))
						{
								// GetLength returns -1 for a missing or unparseable length. That
								// case is reported as a rule failure rather than as a length
								// fault.
								min = GetLength (ruleValue.Value);

								if (min != -1)
								{
										if (value.Length < min)
										{
												// Example: a minimum of "3" with the value "ab" adds
												// "Text is too short (min=3, length=2)".
												errors.Add (string.Format ("Text is too short (min={0}, length={1})", ruleValue.Value, value.Length));
										}
								}
								else
								{
										errors.Add (string.Format ("Failed to get value for rule {0}", SchemaRule.RULE_NAME_MIN_LENGTH));
								}
						}

						int max = -1;
						if (this.Rules.TryGetValue (SchemaRule.RULE_NAME_MAX_LENGTH, out ruleValue))
						{
								max = GetLength (ruleValue.Value);

								if (max != -1)
								{
										if (value.Length > max)
										{
												errors.Add (string.Format ("Text is too long (max={0}, length={1})", ruleValue.Value, value.Length));	
										}
								}
								else
								{
										errors.Add (string.Format ("Failed to get value for rule {0}", SchemaRule.RULE_NAME_MAX_LENGTH));
								}
						}

						if (this.Rules.TryGetValue (SchemaRule.RULE_NAME_PATTERN, out ruleValue))
						{
								try
								{
										// IsMatch finds the pattern anywhere in the value unless
										// the pattern itself is anchored.
										if (!Regex.IsMatch (value, ruleValue.Value))
										{
												errors.Add ("Text does not conform to field rules.");
										}
								}
								catch (Exception ex)
								{
										// An invalid pattern throws here, and the exception is
										// reported as an error instead of escaping.
										errors.Add (string.Format ("Failed to test pattern: {0}", ex.Message));
								}
						}
						
						// Counts the whole list, so entries already in it before the call also
						// make the result false.
						return (errors.Count == 0);
				}

				private int GetLength (string lengthAsString)
				{
						if (string.IsNullOrEmpty (lengthAsString))
						{
								return -1;
						}

						try
						{
								// A literal "-1" also parses to -1, so it is treated the same as a
								// failure.
								return Convert.ToInt32 (lengthAsString);
						}
						catch
						{
								return -1;
						}
				}
				
				public override object GetTypedValue (string value)
				{
						return value;
				}
		}
}
