/*
 * Holds one parameter of a Dmp request with its values and renders them as comma-led command text.
 * CreateParameterText emits a single token=value pair built from one value, optionally quoted.
 * CreateArrayParameterText emits an offset pair followed by a braced list of every value ordered
 * by index.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
namespace Hyperion.Common.Domain.Entity
{
  public class DmpRequestParameter : EntityBase<DmpRequestParameterId>
  {
    public virtual int OffsetParameterId { get; set; }
    public virtual ICollection<DmpRequestValue> Values { get; set; }

    public DmpRequestParameter()
    {
      Id = new DmpRequestParameterId();
      OffsetParameterId = 0;
      // A HashSet has no order, so CreateArrayParameterText sorts by index itself.
      Values = new HashSet<DmpRequestValue>();
    }

    /// <summary>
    /// There are no rules, so any offset and any set of values is accepted.
    /// </summary>
    protected override void Validate()
    {
    }

    public override string ToString()
    {
      return string.Format("{0},OffsetParameterId={1}", Id, OffsetParameterId);
    }

    public virtual string CreateParameterText()
    {
      Parameter parameter = Id.Parameter;
      if (Values.Count > 0)
      {
        // Format item 3 is the optional quote and appears on both sides of the value; for example,
        // token T, value 5 and Enclose give ,T="5". Only the first value the set enumerates is
        // used.
        return string.Format("{0}{1}{2}{3}{4}{3}",
                                ',',
                                parameter.Token,
                                '=',
                                (parameter.Enclose ? '"'.ToString() : ""),
                                Values.First().Value);
      }
      else // An empty values collection signifies a data request for that parameter
      {
        // Gives ,T="" with Enclose and ,T= without it.
        return string.Format("{0}{1}{2}{3}",
                                ',',
                                parameter.Token,
                                '=',
                                (parameter.Enclose ? string.Format("{0}{0}", '"') : ""));
      }
    }

    public virtual string CreateArrayParameterText(Parameter offsetParameter)
    {
      var values = from v in Values
                   orderby v.Id.Index
                   select v;

      // Example: values at indices 3 and 4 holding a and b, with offset token O and token T, give
      // ,O=3,T={a,b}; no values give ,O=0,T={}. Values are never quoted here.
      var firstIndex = values.Count() == 0 ? 0 : values.ElementAt( 0 ).Id.Index;
      StringBuilder builder = new StringBuilder();
      builder.AppendFormat("{0}{1}{2}{3}", ',', offsetParameter.Token, '=', firstIndex);
      builder.AppendFormat("{0}{1}{2}", ',', Id.Parameter.Token, '=');
      builder.Append('{');
      // values is a deferred query, so each Count and ElementAt call runs the sort again.
      for (var index = 0; index < values.Count(); index++)
      {
        string v = values.ElementAt(index).Value;
        if (index != 0)
          builder.AppendFormat("{0}{1}", ',', v);
        else
          builder.AppendFormat("{0}", v);
      }
      builder.Append('}');
 
      return builder.ToString();
    }
  }
}
