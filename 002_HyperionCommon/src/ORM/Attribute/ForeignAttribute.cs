using System;

namespace Hyperion.Common.ORM.Attribute
{
    /// <summary>
    /// Names the foreign key constraint of a reference, in place of the generated FK_000000NN name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ForeignAttribute : System.Attribute
    {
        public string Name { get; private set; }

        public ForeignAttribute(string name)
        {
            Name = name;
        }
    }
}
