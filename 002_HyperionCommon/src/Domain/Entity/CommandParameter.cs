/*
 * Models the link between a command and a parameter as an entity with a composite
 * CommandParameterId identity holding both references, plus the per-link flags Required, ReadOnly
 * and Offset and an OffsetParameterId number. Two link ids count as the same when their referenced
 * objects have equal Id values, even if they are different object instances.
 */
using Hyperion.Common.ORM.Attribute;

namespace Hyperion.Common.Domain.Entity
{
    public class CommandParameter : EntityBase<CommandParameterId>
    {
        public virtual bool Required { get; set; }

        public virtual bool ReadOnly { get; set; }

        public virtual bool Offset { get; set; }

        public virtual int OffsetParameterId { get; set; }

        public CommandParameter()
        {
            Id = new CommandParameterId();
            Required = false;
            ReadOnly = false;
            Offset = false;
            OffsetParameterId = 0;
        }

        /// <summary>
        /// Chains to the default constructor first, so the Id object exists before both references
        /// are set on it.
        /// </summary>
        public CommandParameter(Command command, Parameter parameter)
            : this()
        {
            Id.Command = command;
            Id.Parameter = parameter;
        }

        protected override void Validate()
        {

        }

        public override string ToString()
        {
            // The null-conditional access prints an empty value for a missing side, so a link
            // holding only a parameter whose Id is 7 prints "CommandId=,ParameterId=7".
            return string.Format("CommandId={0},ParameterId={1}", Id.Command?.Id, Id.Parameter?.Id);
        }
    }

    public class CommandParameterId
    {
        [Foreign("FK_CommandParameters_CommandId")]
        public Command Command { get; set; }

        [Foreign("FK_CommandParameters_ParameterId")]
        public Parameter Parameter { get; set; }

        public CommandParameterId()
        {
            Command = null;
            Parameter = null;
        }

        public CommandParameterId(Command command, Parameter parameter)
        {
            Command = command;
            Parameter = parameter;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (!(obj is CommandParameterId))
                return false;

            CommandParameterId q = obj as CommandParameterId;

            if (q == null)
                return false;

            // Two ids with no references on either side are equal.
            if ((Command == null) && (q.Command == null) && (Parameter == null) && (q.Parameter == null))
                return true;

            // These four checks reject any pair where one side has a reference and the other side
            // has null in the same slot.
            if ((Command == null) && (q.Command != null))
                return false;

            if ((Command != null) && (q.Command == null))
                return false;

            if ((Parameter == null) && (q.Parameter != null))
                return false;

            if ((Parameter != null) && (q.Parameter == null))
                return false;

            // At this point both ids share the same null pattern, so only the non-null pair is
            // compared, and it is compared by Id value rather than by object identity.
            if (Command == null)
                return Parameter.Id == q.Parameter.Id;

            if (Parameter == null)
                return Command.Id == q.Command.Id;

            return (Command.Id == q.Command.Id && Parameter.Id == q.Parameter.Id);
        }

        public override int GetHashCode()
        {
            return (Command == null ? 0 : Command.GetHashCode()) ^ (Parameter == null ? 0 : Parameter.GetHashCode());
        }
    }
}
