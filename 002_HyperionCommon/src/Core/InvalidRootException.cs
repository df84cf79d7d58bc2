/*
 * Exception that carries the list of broken business rules it was built with; the list reference
 * is kept exactly as it was passed in.
 */
using System;
using System.Collections.Generic;

namespace Hyperion.Common.Core
{
    public class InvalidRootException : Exception
    {
        private IList<BusinessRule> _brokenRules;

        public IList<BusinessRule> BrokenRules { get { return _brokenRules; } }

        public InvalidRootException(IList<BusinessRule> brokenRules)
        {
            _brokenRules = brokenRules;
        }
    }
}
