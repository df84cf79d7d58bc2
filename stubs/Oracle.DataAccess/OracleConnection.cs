// Stand-in for Oracle.DataAccess.Client.OracleConnection of the Oracle.DataAccess assembly (ODP.NET,
// unmanaged), which can't be had here. Hyperion.Common only reads typeof(OracleConnection).Namespace,
// the ADO.NET provider invariant name; no Oracle connection is made on this machine.
namespace Oracle.DataAccess.Client
{
    /// <summary>
    /// Names the Oracle data provider; holds no connection.
    /// </summary>
    public sealed class OracleConnection
    {
    }
}
