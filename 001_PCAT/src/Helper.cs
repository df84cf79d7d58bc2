using System;
using System.Web.Services.Description;

namespace PCAT
{
    public class Helper
    {
        internal string GetCommand(string command, int module)
        {
            try
            {
                if (module == 0)
                {
                    return string.Empty;
                }
                var res = command;
                if (res != null && res.Length > 0)
                {
                    res = res.Replace("@", module.ToString());
                    return res;
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return string.Empty;
            }
        }
    }
}
