/*
 * Registers a typed repository factory, then every concrete exported class of this assembly whose
 * name ends in Repository and whose namespace is Hyperion.Common.Repository. Each class is
 * registered against its matching interface with a transient lifestyle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using Castle.Facilities.TypedFactory;
using Hyperion.Common.IoC.Castle.Factory;
using Hyperion.Common.IoC.Castle.Selector;
using Hyperion.Common.Repository;


namespace Hyperion.Common.IoC.Castle.Installer
{
  public class RepositoryInstaller : IWindsorInstaller
  {
    public void Install(IWindsorContainer container, IConfigurationStore store)
    {
      // The factory's methods are resolved through RepositorySelector, so the selector is
      // registered as an ordinary component alongside the factory.
      container.Register( Component.For<RepositorySelector>(),
                          Component.For<IRepositoryFactory>()
                                      .AsFactory(cfg =>  cfg.SelectedWith<RepositorySelector>())
      );

      // The namespace test is an exact match, so classes in sub-namespaces are not picked up.
      List<Type> repositories = GetType().Assembly
                                          .GetExportedTypes()
                                          .Where(t => t.IsClass)
                                          .Where(t => !t.IsAbstract)
                                          .Where(t => t.Name.EndsWith("Repository"))
                                          .Where(t => t.Namespace == "Hyperion.Common.Repository")
                                          .ToList();
      foreach (Type type in repositories)
      {
        Type[] interfaces = type.GetInterfaces();
        // The service interface is the one whose name ends with the class name; for example,
        // DeviceIoChannelRepository matches IDeviceIoChannelRepository. SingleOrDefault throws if
        // two interfaces match.
        Type serviceInterface = interfaces.Where(t => t.Name.EndsWith(type.Name)).SingleOrDefault();
        // Named by the interface's full name; transient, so each resolve creates a new repository.
        container.Register
          ( Component.For( serviceInterface )
                      .ImplementedBy( type )
                      .Named( serviceInterface.ToString() )
                      .LifeStyle.Transient
          );
      }
    }
  }
}
