// Stand-in for Oracle.Web.Security.OracleMembershipProvider of the Oracle.Web assembly (the ODP.NET
// ASP.NET providers), which can't be had here. Hyperion.Common only reads the type's namespace, name
// and assembly name to fill in a membership provider entry.
namespace Oracle.Web.Security
{
    /// <summary>
    /// Names the Oracle membership provider; provides no membership.
    /// </summary>
    public class OracleMembershipProvider
    {
    }
}
