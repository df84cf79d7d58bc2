/*
 * Holds one process-wide Windsor container, created lazily on first use of Instance. Bootstrap
 * installs installers into it, and Release disposes it so that the next access starts a new, empty
 * container.
 */
using System;
using Castle.MicroKernel.Registration;
using Castle.Windsor;

namespace Hyperion.Common.IoC.Castle
{
    public static class CastleContainer
    {
        private static IWindsorContainer _instance = null;

        /// <summary>
        /// Get an instance of the Windsor container.
        /// </summary>
        public static IWindsorContainer Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new WindsorContainer();
                }

                return _instance;
            }
        }

        public static Boolean IsBootstrapped { get; private set; }
        static CastleContainer()
        {
            CastleContainer.IsBootstrapped = false;
        }

        /// <summary>
        /// Install the specified installers into the container.
        /// </summary>
        /// <param name="installers">To install.</param>
        public static void Bootstrap(params IWindsorInstaller[] installers)
        {
            // A null array is ignored, but Bootstrap() with no arguments passes an empty array,
            // which still sets IsBootstrapped to true.
            if (installers != null)
            {
                CastleContainer.IsBootstrapped = true;
                CastleContainer.Instance.Install(installers);
            }
        }

        /// <summary>
        /// Release resources used by container.
        /// </summary>
        public static void Release()
        {
            // Resets IsBootstrapped only when a container existed; after this, Instance builds a
            // fresh container with no registrations.
            if (_instance != null)
            {
                _instance.Dispose();
                _instance = null;

                CastleContainer.IsBootstrapped = false;
            }
        }
    }
}
