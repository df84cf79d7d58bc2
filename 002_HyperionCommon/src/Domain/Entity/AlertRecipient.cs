namespace Hyperion.Common.Domain.Entity
{
    /// <summary>
    /// The link table between MessageRecipient.Dmps and Dmp.NotificationRecipients, named by
    /// [HasManyToMany(typeof(AlertRecipient))]. It is not an entity of its own.
    /// </summary>
    public static class AlertRecipient
    {
        public const string TABLE_NAME = "AlertRecipient";
    }
}
