/*
 * Builds one validator at a time from a DataType with a base type and rule XML, via
 * ValidatorCollection under Id 7, and checks both the result of Validate and the exact error
 * messages it adds.
 */
using System;
using System.Collections.Generic;
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.Validator;
using Xunit;

namespace Hyperion.Common.Tests
{
    public class ValidatorTests
    {
        /// <summary>
        /// Any Id works as long as the lookup uses the one given to Initialise.
        /// </summary>
        private static IValidator ValidatorFor(string baseType, string rules)
        {
            var collection = new ValidatorCollection(null);
            collection.Initialise(new[] { new DataType { Id = 7, BaseType = baseType, Rules = rules } });
            return collection.GetValidator(7);
        }

        /// <summary>
        /// Asserts the result of Validate and returns the errors it added, so a test can check both
        /// in one line.
        /// </summary>
        private static List<string> Errors(IValidator validator, string value, bool expected)
        {
            var errors = new List<string>();
            Assert.Equal(expected, validator.Validate(value, errors));
            return errors;
        }

        [Fact]
        public void IntegerValuesMustLieWithinTheInclusiveLimits()
        {
            IValidator validator = ValidatorFor("INTEGER",
                "<Rules><Rule name=\"MIN_INCLUSIVE\" value=\"-5\" /><Rule name=\"MAX_INCLUSIVE\" value=\"10\" /></Rules>");

            Assert.IsType<IntegerValidator>(validator);
            Assert.Empty(Errors(validator, "-5", true));
            Assert.Empty(Errors(validator, "10", true));
            Assert.Equal(new[] { "Value is too small (min=-5, value=-6)" }, Errors(validator, "-6", false));
            Assert.Equal(new[] { "Value is too large (max=10, value=11)" }, Errors(validator, "11", false));
            // A decimal string is refused for an integer type; the message quotes the input.
            Assert.Equal(new[] { "Invalid setting passed to Validate method: '1.5'" }, Errors(validator, "1.5", false));
            // Null gives an error instead of an exception.
            Assert.Equal(new[] { "null value passed to Validate method" }, Errors(validator, null, false));
            // GetTypedValue converts the text into the type's value, here the integer 42.
            Assert.Equal(42, validator.GetTypedValue("42"));
        }

        [Fact]
        public void IntegerRuleThatIsNotANumberIsReported()
        {
            IValidator validator = ValidatorFor("INTEGER", "<Rules><Rule name=\"MAX_INCLUSIVE\" value=\"ten\" /></Rules>");

            // An unparsable rule value shows up when validating, not when the validator is built.
            Assert.Equal(new[] { "Failed to get value for rule MAX_INCLUSIVE" }, Errors(validator, "3", false));
            // With no rules there are no limits, so the largest int passes.
            Assert.Empty(Errors(ValidatorFor("INTEGER", null), "2147483647", true));
        }

        [Fact]
        public void BaseTypeWithoutAValidatorGivesNull()
        {
            // A base type that has no validator gives null rather than throwing.
            Assert.Null(ValidatorFor("BOOLEAN", null));
        }

        [Fact]
        public void DatesMustLieWithinTheInclusiveLimits()
        {
            // The maximum includes a time of day, so the whole last day passes.
            IValidator validator = ValidatorFor("DATE",
                "<Rules><Rule name=\"MIN_INCLUSIVE\" value=\"2020-01-01\" /><Rule name=\"MAX_INCLUSIVE\" value=\"2020-12-31 23:59:59\" /></Rules>");

            Assert.IsType<DateValidator>(validator);
            Assert.Empty(Errors(validator, "2020-01-01", true));
            Assert.Empty(Errors(validator, "2020-12-31 23:59:59", true));
            // As both sides show, the messages print a value at midnight as a bare date and any
            // other value with its time.
            Assert.Equal(new[] { "Value is too small (min=2020-01-01, value=2019-12-31 23:59:59)" }, Errors(validator, "2019-12-31 23:59:59", false));
            Assert.Equal(new[] { "Value is too large (max=2020-12-31 23:59:59, value=2021-01-01)" }, Errors(validator, "2021-01-01", false));
            Assert.Equal(new[] { "Invalid setting passed to Validate method: 'tomorrow'" }, Errors(validator, "tomorrow", false));
            Assert.Equal(new DateTime(2020, 6, 1, 12, 30, 0), validator.GetTypedValue("2020-06-01 12:30:00"));
        }
    }
}
