using System;

namespace Hyperion.Common.ORM.Attribute
{
    /// <summary>
    /// Marks a many-to-many collection and names the type whose TABLE_NAME is the link table.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class HasManyToManyAttribute : System.Attribute
    {
        public Type LinkType { get; private set; }

        public HasManyToManyAttribute(Type linkType)
        {
            LinkType = linkType;
        }
    }
}
