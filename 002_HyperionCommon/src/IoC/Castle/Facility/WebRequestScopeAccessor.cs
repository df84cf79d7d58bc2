using System;
using System.Web;
using Castle.MicroKernel.Context;
using Castle.MicroKernel.Lifestyle.Scoped;

namespace Hyperion.Common.IoC.Castle.Facility
{
    /// <summary>
    /// Gives each ASP.NET request its own lifetime scope, kept in the request's Items.
    /// WebRequestScopeModule disposes it, with the components it holds, when the request ends.
    /// </summary>
    public class WebRequestScopeAccessor : IScopeAccessor
    {
        private static readonly object ScopeKey = new object();

        /// <summary>
        /// Throws InvalidOperationException outside a web request.
        /// </summary>
        public ILifetimeScope GetScope(CreationContext context)
        {
            HttpContext httpContext = HttpContext.Current;
            if (httpContext == null)
            {
                throw new InvalidOperationException("HttpContext.Current is null; a per web request component can only be resolved within an ASP.NET request");
            }

            ILifetimeScope scope = httpContext.Items[ScopeKey] as ILifetimeScope;
            if (scope == null)
            {
                scope = new DefaultLifetimeScope();
                httpContext.Items[ScopeKey] = scope;
            }

            return scope;
        }

        /// <summary>
        /// Disposes the request's scope, if one was made.
        /// </summary>
        public static void EndScope(HttpContext httpContext)
        {
            ILifetimeScope scope = httpContext.Items[ScopeKey] as ILifetimeScope;
            if (scope != null)
            {
                httpContext.Items.Remove(ScopeKey);
                scope.Dispose();
            }
        }

        public void Dispose()
        {
        }
    }
}
