/*
 * Windsor installer that adds the TypedFactoryFacility to the container. With it, interfaces
 * registered as typed factories are implemented by the container, which resolves components when
 * their methods are called.
 */
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Hyperion.Common.IoC.Castle.Installer
{
    public class TypedFactoryFacilityInstaller : IWindsorInstaller
    {
        #region IWindsorInstaller Members

        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.AddFacility(new TypedFactoryFacility());
        }

        #endregion
    }
}
