// Stand-in for Oracle.Web.Security.OracleRoleProvider of the Oracle.Web assembly (the ODP.NET
// ASP.NET providers), which can't be had here. Hyperion.Common only reads the type's namespace, name
// and assembly name to fill in a role provider entry.
namespace Oracle.Web.Security
{
    /// <summary>
    /// Names the Oracle role provider; provides no roles.
    /// </summary>
    public class OracleRoleProvider
    {
    }
}
