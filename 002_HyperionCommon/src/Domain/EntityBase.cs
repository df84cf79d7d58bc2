using System.Collections.Generic;
using Hyperion.Common.Core;

namespace Hyperion.Common.Domain
{
    /// <summary>
    /// Members are virtual so NHibernate can proxy derived entities.
    /// </summary>
    public abstract class EntityBase<TId> : AggregateRoot, IEntityKey<TId>
    {
        /// <summary>
        /// Filled only through AddBrokenRule. BrokenRules returns this same list, not a copy.
        /// </summary>
        protected List<BusinessRule> _brokenRules = new List<BusinessRule>();

        #region ... Abstract Methods ...

        /// <summary>
        /// For a specific entity range all its properties and perform any
        /// additional checks (e.g. data availability). Upon finding conflicting
        /// settings, add a new broken rule.
        /// </summary>
        protected abstract void Validate();

        #endregion

        #region ... IEntityKey<TId> Members ...

        /// <summary>
        /// A surrogate key for all entity types.
        /// </summary>
        public virtual TId Id { get; set; }

        #endregion

        #region ... Properties ...

        /// <summary>
        /// Broken rules detected during validation via Validate()
        /// </summary>
        public virtual IList<BusinessRule> BrokenRules
        {
            get { return _brokenRules; }
        }

        /// <summary>
        /// Whether this instance has broken rules.
        /// </summary>
        /// <returns>true if no broken rules, false otherwise.</returns>
        public virtual bool IsValid()
        {
            // Clearing before validating keeps rules from an earlier call from lingering after the
            // entity has been corrected. The order must stay clear, then validate.
            ClearBrokenRules();
            Validate();

            if (_brokenRules.Count > 0)
            {
                return false;
            }

            return true;
        }

        #endregion

        #region ... Methods ...

        /// <summary>
        /// Adds the broken rule.
        /// </summary>
        /// <param name="brokenRule">The broken rule.</param>
        protected virtual void AddBrokenRule(BusinessRule brokenRule)
        {
            _brokenRules.Add(brokenRule);
        }

        /// <summary>
        /// Adds the broken rule.
        /// </summary>
        /// <param name="property">
        /// The offending property.
        /// </param>
        /// <param name="rule">
        /// The offending rule.
        /// </param>
        protected virtual void AddBrokenRule(string property, string rule)
        {
            // Null arguments become empty strings, so a stored rule never has a null Property or
            // Rule.
            _brokenRules.Add(new BusinessRule
                                 {
                                     Property = property ?? string.Empty,
                                     Rule = rule ?? string.Empty
                                 });
        }

        /// <summary>
        /// Clears current broken rules.
        /// </summary>
        protected virtual void ClearBrokenRules()
        {
            _brokenRules.Clear();
        }

        #endregion
    }
}
