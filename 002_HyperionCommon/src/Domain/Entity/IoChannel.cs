namespace Hyperion.Common.Domain.Entity
{
    /// <summary>
    /// A sensor type from the system schema. The id is the one the schema assigns and that
    /// devices report (DeviceIoChannelId.ChannelId).
    /// </summary>
    public class IoChannel : EntityBase<int>
    {
        public const int INVALID_ID = 0;

        private string _direction;
        private string _description;

        /// <summary>
        /// Empty is stored as null and read back as "", as is Description.
        /// </summary>
        public virtual string Direction
        {
            get { return _direction ?? ""; }
            set { _direction = string.IsNullOrEmpty(value) ? null : value; }
        }

        public virtual string Description
        {
            get { return _description ?? ""; }
            set { _description = string.IsNullOrEmpty(value) ? null : value; }
        }

        public virtual int RangeLow { get; set; }

        public virtual int RangeHigh { get; set; }

        public virtual float ScaleFactor { get; set; }

        public virtual int DecimalPlaces { get; set; }

        public virtual UnitOfMeasurement UnitOfMeasurement { get; set; }

        public virtual DataType DataType { get; set; }

        public IoChannel()
        {
            Id = INVALID_ID;
            Direction = "";
            Description = "";
            RangeLow = 0;
            RangeHigh = 0;
            // 1 when not given, as for a schema sensor.
            ScaleFactor = 1F;
            DecimalPlaces = 0;
            UnitOfMeasurement = null;
            DataType = null;
        }

        protected override void Validate()
        {
        }
    }
}
