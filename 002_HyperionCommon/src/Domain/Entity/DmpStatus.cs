/*
 * Entity linking a DMP command to one parameter; it holds that parameter's values and flags and
 * builds the command text for it. CreateParameterText returns an empty string in three cases: the
 * status is an offset parameter, it has no values, or nothing is pending and it is not Required.
 * Otherwise it renders the first value as ",Token=value", with quotes when the parameter asks for
 * enclosure. UpdateStatusValues stamps every value with one status and a shared UTC time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hyperion.Common.Core;

namespace Hyperion.Common.Domain.Entity
{
    public class DmpStatus : EntityBase<DmpStatusId>
    {
        public virtual bool Required { get; set; }

        public virtual bool ReadOnly { get; set; }

        public virtual bool OffsetParameter { get; set; }

        public virtual int OffsetParameterId { get; set; }

        public virtual ICollection<DmpStatusValue> Values { get; set; }

        public DmpStatus()
        {
            Id = new DmpStatusId();

            Required = false;
            ReadOnly = false;
            OffsetParameter = false;
            OffsetParameterId = 0;
            Values = new List<DmpStatusValue>();
        }

        public DmpStatus(DmpCommand dmpCommand, Parameter parameter)
            : this()
        {
            Id.DmpCommand = dmpCommand;
            Id.Parameter = parameter;
        }

        protected override void Validate()
        {
            throw new NotImplementedException();
        }

        public override string ToString()
        {
            return string.Format("DMP={0},Command={1},Parameter={2}", Id.DmpCommand.Id.Dmp.Id, Id.DmpCommand.Id.Command.Id, Id.Parameter.Id);
        }

        public virtual string CreateParameterText()
        {
            int count = 0;

            // OffsetParameters can not and should not be directly modified by the command generator and always have
            // a ParameterValue associated (if applicable) that is a ChangePending state, and only one ParameterValue.
            // Note that the offset parameter id should always be sent with the corresponding offset value.
            if (OffsetParameter)
            {
                return "";
            }

            if (Values.Count == 0)
            {
                return "";
            }

            // This counts the values awaiting a change. With none pending, a Required status still
            // produces text, so its current value is sent anyway.
            count = Values.Where(x => x.Status == ExchangeStatusId.ChangePending).Count();

            if (count == 0 && !Required)
            {
                return "";
            }

            if (Id.Parameter.Array == false)
            {
                // Only the first value is used for a non-array parameter, whatever its status.
                // With Token T and value 5, the plain form gives ,T=5 and the enclosed form wraps
                // 5 in double quotes.
                DmpStatusValue value = Values.First();

                if (Id.Parameter.Enclose)
                {
                    return string.Format(",{0}{1}{2}{3}{2}", Id.Parameter.Token, '=', '"', value.Value);
                }
                else
                {
                    return string.Format(",{0}{1}{2}", Id.Parameter.Token, '=', value.Value);
                }
            }
            else
            {

                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Updates the status of all ChannelValue instances.
        /// </summary>
        /// <param name="status">Status to update ChannelValue to.</param>
        public virtual void UpdateStatusValues(ExchangeStatusId status)
        {
            if (this.Values == null || this.Values.Count == 0)
            {
                return;
            }

            // One timestamp is taken before the loop, so every value gets the same LastUpdated.
            DateTime now = DateTime.UtcNow;

            foreach (DmpStatusValue value in Values)
            {
                value.Status = status;
                value.LastUpdated = now;
            }
        }

        public virtual int GetValueLength()
        {
            if (Values == null || Values.Count == 0)
            {
                return 0;
            }

            // Only the length of the first value's text is returned; any other values are not
            // considered.
            return Values.First().Value.Length;
        }
    }

    public class DmpStatusId
    {
        public DmpCommand DmpCommand { get; set; }

        public Parameter Parameter { get; set; }

        public DmpStatusId()
        {
            DmpCommand = null;
            Parameter = null;
        }

        public DmpStatusId(DmpCommand dmpCommand, Parameter parameter) : this()
        {
            DmpCommand = dmpCommand;
            Parameter = parameter;
        }

        public override bool Equals(object obj)
        {
            DmpStatusId id = obj as DmpStatusId;

            if (id == null)
            {
                return false;
            }

            // Commands are compared by Id through Equals and parameters by Id with ==; GetHashCode
            // below hashes the same two Ids.
            return (DmpCommand.Id.Equals(id.DmpCommand.Id)) && (Parameter.Id == id.Parameter.Id);
        }

        public override int GetHashCode()
        {
            return DmpCommand.Id.GetHashCode() ^ Parameter.Id.GetHashCode();
        }
    }
}
