/*
 * Typed-factory component selector that asks the container for the component named after the full
 * type name of the factory method's first generic type argument. For example, a call such as
 * Get<Foo>() resolves the component registered under Foo's full name.
 */
using Castle.Facilities.TypedFactory;
using System;
using System.Reflection;

namespace Hyperion.Common.IoC.Castle.Selector
{
    public class RepositorySelector : DefaultTypedFactoryComponentSelector
    {
        protected override string GetComponentName(MethodInfo method, object[] arguments)
        {
            Type[] types = method.GetGenericArguments();

            if (types == null)
                throw new Exception("Invalid type parameter passed to repository name selector: type argument missing");

            // A non-generic method gives an empty array and is rejected. Any type arguments after
            // the first are ignored.
            if (types.Length == 0)
            {
                string error = string.Format("Invalid type parameter passed to repository name selector: Expected 1 type got {0}", types.Length);
                throw new Exception(error);
            }

            return types[0].FullName;
        }
    }
}
