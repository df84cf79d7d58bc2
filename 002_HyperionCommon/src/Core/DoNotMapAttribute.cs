/*
 * Marker attribute for a single property; it carries no data, so only its presence counts.
 */
using System;
using Hyperion.Common.Extensions;
using Hyperion.Common.Core.IO;

namespace Hyperion.Common.Core
{
  [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
  public class DoNotMapAttribute : System.Attribute
  {
  }
}
