using System.Web;

namespace Hyperion.Common.IoC.Castle.Facility
{
    /// <summary>
    /// Ends each request's component scope, disposing its NHibernate session. A web application
    /// that uses NHibernateWebFacility registers this module in web.config.
    /// </summary>
    public class WebRequestScopeModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.EndRequest += (sender, args) => WebRequestScopeAccessor.EndScope(((HttpApplication)sender).Context);
        }

        public void Dispose()
        {
        }
    }
}
