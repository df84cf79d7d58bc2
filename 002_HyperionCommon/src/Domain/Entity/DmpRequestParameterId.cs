/*
 * Composite key pairing a request with a parameter; two keys are equal when both their request ids
 * and their parameter ids match.
 */
namespace Hyperion.Common.Domain.Entity
{

  public class DmpRequestParameterId
  {
    public DmpRequest Request { get; set; }
    public Parameter Parameter { get; set; }

    /// <summary>
    /// Leaves both parts null. Equals, GetHashCode and ToString dereference them, so both must be
    /// set before the key is compared or printed.
    /// </summary>
    public DmpRequestParameterId()
    {
      Request = null;
      Parameter = null;
    }

    public DmpRequestParameterId(DmpRequest request, Parameter parameter)
    {
      Request = request;
      Parameter = parameter;
    }

    public override bool Equals(object obj)
    {
      if (obj == null)
        return false;
      if (!(obj is DmpRequestParameterId))
        return false;

      var id = obj as DmpRequestParameterId;
      if (id == null)
        return false;

      return (Request.Id == id.Request.Id) &&
              (Parameter.Id == id.Parameter.Id);
    }

    public override int GetHashCode()
    {
      return Request.GetHashCode() ^ Parameter.GetHashCode();
    }

    public override string ToString()
    {
      return string.Format("RequestId={0},ParameterId={1}", Request.Id, Parameter.Id);
    }
  }

}
