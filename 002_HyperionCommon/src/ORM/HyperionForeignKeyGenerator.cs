using System;

namespace Hyperion.Common.ORM
{
    /// <summary>
    /// Provides a method to generate unique names for the Foreign Key to be used in Mapping Entity relationships.
    /// Intended to be used in conjunction with FluentNHibernate fluent-entity-mapper
    /// </summary>
    public static class HyperionForeignKeyGenerator
    {
        private volatile static Int32 _key;

        public static string NextKey
        {
            get
            {
                // The static counter never resets, so names continue across configurations in one
                // process. The first call gives "FK_00000001" and the 255th gives "FK_000000FF".
                return string.Format("FK_{0:X8}", ++_key);
            }
        }
    }
}
