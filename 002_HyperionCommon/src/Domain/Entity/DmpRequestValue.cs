/*
 * Entity holding one string value under a composite DmpRequestValueId made of a request parameter
 * and an index. Value keeps empty values as null and reads null back as "".
 */
using System;

namespace Hyperion.Common.Domain.Entity
{
    public class DmpRequestValue : EntityBase<DmpRequestValueId>
    {
        public static int VALUE_MAX_LENGTH = 256;

        private string _value;

        public virtual string Value
        {
            get { return _value ?? ""; }
            set { _value = string.IsNullOrEmpty(value) ? null : value; }
        }

        public DmpRequestValue()
        {
            Id = new DmpRequestValueId();
            Value = "";
        }

        protected override void Validate()
        {
            throw new NotImplementedException();
        }

        public override string ToString()
        {
            // The id contributes its own text, giving for example
            // "DmpRequestParameter=<id>,Index=0,Value=abc".
            return string.Format("{0},Value={1}", Id, Value);
        }

    }
}
