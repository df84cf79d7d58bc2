using System;

namespace Hyperion.Common.ORM.Attribute
{
    /// <summary>
    /// Marks a property whose column may not hold NULL.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class NotNullAttribute : System.Attribute
    {
    }
}
