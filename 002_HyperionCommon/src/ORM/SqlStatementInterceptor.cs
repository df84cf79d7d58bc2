/*
 * NHibernate interceptor that, when created with showSql true, formats each SQL statement with
 * NHibernate's BasicFormatter and writes it to System.Diagnostics.Trace as it is prepared. In both
 * cases the statement goes on unchanged to the base implementation. Output appears only where
 * Trace listeners are configured.
 */
using NHibernate;
using NHibernate.AdoNet.Util;
using NHibernate.SqlCommand;
using System.Diagnostics;

namespace Hyperion.Common.ORM
{
    public class SqlStatementInterceptor : EmptyInterceptor
    {
        private bool _showSql;

        public SqlStatementInterceptor(bool showSql)
        {
            _showSql = showSql;
        }

        public override SqlString OnPrepareStatement(SqlString sql)
        {
            if (_showSql)
            {
                var formatter = new BasicFormatter();
                Trace.WriteLine(formatter.Format(sql.ToString()));
            }

            return base.OnPrepareStatement(sql);
        }
    }
}
