using System;
using System.IO;

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Lets the compiler emit a module initializer; .NET Framework 4.8 has no such attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace PCAT.Tests
{
    /// <summary>
    /// Points PCAT's data folder (under the local application data folder) at a fresh temporary
    /// folder before any test runs, so the tests never touch the user's own settings; Mono's
    /// registry goes to PcatBench's run folder there.
    /// </summary>
    internal static class TestEnvironment
    {
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Initialise()
        {
            var folder = Path.Combine(Path.GetTempPath(), "PCAT.Tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);

            // Mono reads the registry's place once; PcatBench's stand-ins register their ports there.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(folder, "bench", "registry"));
        }
    }
}
