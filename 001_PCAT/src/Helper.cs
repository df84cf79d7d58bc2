/*
 * Turns a command template into a module-specific command by replacing every "@" with the module
 * number, e.g. "R@" with 3 gives "R3". An invalid module, a null or empty command, or any
 * exception yields an empty string.
 */
using System;
using PCAT.PressureGauge;

namespace PCAT
{
    public class Helper
    {
        internal string GetCommand(string command, int module)
        {
            try
            {
                if (module == GaugeModule.INVALID_GAUGE_NUMBER)
                {
                    return string.Empty;
                }
                if (command != null && command.Length > 0)
                {
                    return command.Replace("@", module.ToString());
                }
                return string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
