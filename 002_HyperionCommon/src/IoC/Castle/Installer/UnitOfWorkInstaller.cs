/*
 * Registers NHibernateUnitOfWork as the implementation of IUnitOfWork.
 */
using Castle.Windsor;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Hyperion.Common.UnitOfWork;


namespace Hyperion.Common.IoC.Castle.Installer
{
  public class UnitOfWorkInstaller : IWindsorInstaller
  {
    public void Install(IWindsorContainer container, IConfigurationStore store)
    {
      // Transient: each resolve creates a new unit of work, so components resolved separately do
      // not share one.
      container.Register
        ( Component.For<IUnitOfWork>()
                      .ImplementedBy<NHibernateUnitOfWork>()
                      .LifeStyle.Transient
        );
    }
  }
}
