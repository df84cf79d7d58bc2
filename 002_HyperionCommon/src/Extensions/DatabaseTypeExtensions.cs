/*
 * Maps each DatabaseType value to the strings that data access and ASP.NET membership
 * configuration need. These are a description taken from EnumUtility, an ADO.NET provider
 * invariant name, and the type and assembly names of the membership and role providers. SQL Server
 * 2005 and 2008 share one answer, as do Oracle 9 and 10. Any value without a case gets the
 * UNSUPPORTED marker instead of an exception. The two SQL Server Compact versions have a provider
 * name but no membership or role provider.
 */
using System;
using System.Data.SqlClient;
using System.Web.Security;
using Hyperion.Common.Core;
using Oracle.DataAccess.Client;
using Oracle.Web.Security;

namespace Hyperion.Common.Extensions
{
    public static class DatabaseTypeExtensions
    {
        private const string MSSQL_PROVIDER_NAME = "System.Data.SqlClient";

        private const string ORACLE_PROVIDER_NAME = "Oracle.DataAccess.Client";

        private const string SQLCE35_PROVIDER_NAME = "System.Data.SqlServerCe.3.5";

        private const string SQLCE40_PROVIDER_NAME = "System.Data.SqlServerCe.4.0";

        /// <summary>
        /// Every lookup here except GetDescription returns this marker for a value it does not map,
        /// instead of throwing, so callers must check for it.
        /// </summary>
        private const string UNSUPPORTED_PROVIDER_NAME = "UNSUPPORTED";

        public static string GetDescription(this DatabaseType type)
        {
            return EnumUtility.GetDescription<DatabaseType>(type);
        }

        public static string GetProviderName(this DatabaseType type)
        {
            switch (type)
            {
                case DatabaseType.SqlServer2005:
                case DatabaseType.SqlServer2008:
                    {
                        // The namespace of SqlConnection, System.Data.SqlClient, is also the
                        // provider invariant name, so the type supplies it instead of a literal.
                        return typeof(SqlConnection).Namespace;
                    }

                case DatabaseType.Oracle9:
                case DatabaseType.Oracle10:
                    {
                        // In the same way, the namespace of OracleConnection,
                        // Oracle.DataAccess.Client, serves as the invariant name.
                        return typeof(OracleConnection).Namespace;
                    }

                case DatabaseType.SqlServerCe40:
                    {
                        return SQLCE40_PROVIDER_NAME;
                    }

                case DatabaseType.SqlServerCe35:
                    {
                        return SQLCE35_PROVIDER_NAME;
                    }

                // Unknown and any value not listed here fall through to the same marker.
                case DatabaseType.Unknown:
                default:
                    {
                        return UNSUPPORTED_PROVIDER_NAME;
                    }
            }
        }

        public static string GetMembershipProviderName(this DatabaseType databaseType)
        {
            // This stays null only on the default path, and that path returns before the format
            // below, so type.Namespace is never read while type is null.
            Type type = null;

            switch (databaseType)
            {
                case DatabaseType.SqlServer2005:
                case DatabaseType.SqlServer2008:
                    {
                        type = typeof(SqlMembershipProvider);
                        break;
                    }

                case DatabaseType.Oracle9:
                case DatabaseType.Oracle10:
                    {
                        type = typeof(OracleMembershipProvider);
                        break;
                    }

                default:
                    {
                        return UNSUPPORTED_PROVIDER_NAME;
                    }
            }

            // Namespace plus the simple name gives the full type name, for example
            // System.Web.Security.SqlMembershipProvider for either SQL Server version.
            return string.Format("{0}.{1}", type.Namespace, type.Name);
        }

        public static string GetMembershipProviderAssemblyName(this DatabaseType databaseType)
        {
            switch (databaseType)
            {
                case DatabaseType.SqlServer2005:
                case DatabaseType.SqlServer2008:
                    {
                        // Assembly.FullName holds the assembly's name, version, culture and public
                        // key token, not just its simple name.
                        return typeof(SqlMembershipProvider).Assembly.FullName;
                    }

                case DatabaseType.Oracle9:
                case DatabaseType.Oracle10:
                    {
                        return typeof(OracleMembershipProvider).Assembly.FullName;
                    }

                default:
                    {
                        return UNSUPPORTED_PROVIDER_NAME;
                    }
            }
        }

        public static string GetRoleProviderName(this DatabaseType databaseType)
        {
            Type type = null;

            switch (databaseType)
            {
                case DatabaseType.SqlServer2005:
                case DatabaseType.SqlServer2008:
                    {
                        type = typeof(SqlRoleProvider);
                        break;
                    }

                case DatabaseType.Oracle9:
                case DatabaseType.Oracle10:
                    {
                        type = typeof(OracleRoleProvider);
                        break;
                    }

                default:
                    {
                        return UNSUPPORTED_PROVIDER_NAME;
                    }
            }

            // Built the same way as the membership name, for example
            // System.Web.Security.SqlRoleProvider for SQL Server.
            return string.Format("{0}.{1}", type.Namespace, type.Name);
        }

        public static string GetRoleProviderAssemblyName(this DatabaseType databaseType)
        {
            switch (databaseType)
            {
                case DatabaseType.SqlServer2005:
                case DatabaseType.SqlServer2008:
                    {
                        return typeof(SqlRoleProvider).Assembly.FullName;
                    }

                case DatabaseType.Oracle9:
                case DatabaseType.Oracle10:
                    {
                        return typeof(OracleRoleProvider).Assembly.FullName;
                    }

                default:
                    {
                        return UNSUPPORTED_PROVIDER_NAME;
                    }
            }
        }
    }
}
