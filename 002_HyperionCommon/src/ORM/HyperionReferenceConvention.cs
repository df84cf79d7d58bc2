using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.Instances;

namespace Hyperion.Common.ORM
{
    /// <summary>
    /// Class descibing a Many-to-One relationship between two entities
    /// PARENT --< CHILD
    /// For example: a DataFormat may be used by many Datatypes by 
    /// Dataformat      --< Datatype
    /// FK_00000001     --< DataTypes.DataFormatId
    /// </summary>
    public class HyperionReferenceConvention : IReferenceConvention
    {
        /// <summary>
        /// When applying the reference convention to an entity, generate
        /// the next sequential name for the FK, starting at "FK_00000001"
        /// </summary>
        /// <param name="instance"></param>
        public void Apply(IManyToOneInstance instance)
        {
            // Names depend on the order in which relationships are visited, so adding a map can
            // renumber later keys.
            instance.ForeignKey(HyperionForeignKeyGenerator.NextKey);
        }
    }

    public class HyperionHasManyConvention : IHasManyConvention
    {
        public void Apply(IOneToManyCollectionInstance instance)
        {
            instance.Key.ForeignKey(HyperionForeignKeyGenerator.NextKey);
        }
    }

    public class HyperionHasManyToManyConvention : IHasManyToManyConvention
    {
        public void Apply(IManyToManyCollectionInstance instance)
        {
            // A many-to-many link table takes two names, one for each side. For example, if the
            // counter is at 4 this yields FK_00000005 and FK_00000006.
            instance.Key.ForeignKey(HyperionForeignKeyGenerator.NextKey);
            instance.OtherSide.Key.ForeignKey(HyperionForeignKeyGenerator.NextKey);
        }
    }
}
