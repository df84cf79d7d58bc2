/*
 * Turns an HTTP request from an SMS provider into an incoming text request. ProcessRequest checks
 * the request, confirms that every query-string key listed for the provider is present, copies the
 * sender, message text and receive time through that provider's parser, then takes the device id
 * from the text. Key names come from MessagingConstants.SMS_PROVIDER_TOKENS indexed by the
 * provider id's numeric value, so the table's order must follow SmsProviderId.
 */
using System;
using System.Linq;
using System.Web;
using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;
namespace Hyperion.Common.Messaging
{
  public class IncomingHttpSmsRequest : IncomingTextRequestBase
  {

    /// <summary>
    /// Chooses both the key list and the parser, and is fixed at construction.
    /// </summary>
    protected SmsProviderId _providerId;


    public IncomingHttpSmsRequest(HttpRequestBase request, SmsProviderId providerId) : base(request, 0)
    {
      _providerId = providerId;
    }

    /// <summary>
    /// Reads the sender, text and timestamp from the provider's query-string keys, then the device
    /// id from the text. Failures are recorded in Errors.
    /// </summary>
    public override void ProcessRequest()
    {
      if (_request == null)
      {
        Errors.Add(new ErrorInformation("Invalid request object"));
        return;
      }

      if (!ValidateTokens())
      {
        Errors.Add(String.Format("Request does not carry the query-string keys of SMS provider {0}", _providerId));
        return;
      }

      // Errors recorded while reading the tokens do not stop the device-id lookup.
      ProcessTokens();

      GetDeviceIdFromContent();
    }

    public bool ValidateTokens()
    {
      string[] tokens = null;
      try
      {
        // A provider id with no entry in the table throws here; the exception is recorded as an
        // error and false is returned.
        tokens = MessagingConstants.SMS_PROVIDER_TOKENS[(int)_providerId];
      }
      catch (Exception x)
      {
        Errors.Add("Provider tokens not found", x);
        return false;
      }
      foreach (string t in tokens)
      {
        // Keys must match exactly, including case. A missing key returns false without its own
        // error, leaving ProcessRequest to record one.
        if (!_request.QueryString.AllKeys.Contains(t))
          return false;
      }
      return true;
    }

    public void ProcessTokens()
    {
      switch (_providerId)
      {
        case SmsProviderId.WorldText:
          ProcessWorldTextTokens();
          break;
        case SmsProviderId.Valvitix:
          // Errors from Valvitix parsing are recorded in Errors instead of being thrown to the
          // caller.
          try
          {
            ProcessValvitixTokens();
          }
          catch (Exception x)
          {
            Errors.Add("Failed to process SMS message's tokens", x);
          }
          break;
        default:
          // For any other provider the error is recorded and From, Content and Received are left
          // unset.
          Errors.Add(String.Format("Unrecognised SMS provider: {0}", _providerId));
          break;
      }
    }

    private void ProcessValvitixTokens()
    {
      string[] tokens = null;
      try 
      {
        tokens = MessagingConstants.SMS_PROVIDER_TOKENS[(int)_providerId];
      }
      catch(Exception x)
      {
        Errors.Add("Failed to get SMS provider tokens", x);
        return;
      }

      foreach (string t in tokens)
      {
        // Only keys named Content, Sender and Timestamp are read and any other listed key is
        // ignored, so the provider's table decides which fields get filled.
        switch (t)
        {
          case "Content":
            Content.Add(new IncomingRequestContent(_request.QueryString[t]));
            break;
          case "Sender":
            From = _request.QueryString[t];
            break;
          case "Timestamp":
            try
            {
              // DateTime.Parse uses the current culture; an unparsable value records an error and
              // sets the sentinel timestamp instead.
              Received = DateTime.Parse(_request.QueryString[t]);
            }
            catch (Exception x)
            {
              Errors.Add("Failed to get incoming SMS message timestamp", x);
              Received = Constants.SENTINAL_TIMESTAMP;
            }
            break;
          default:
            // Ignore
            break;
        }
      }
    }

    private void ProcessWorldTextTokens()
    {
      string[] tokens = null;
      try
      {
        tokens = MessagingConstants.SMS_PROVIDER_TOKENS[(int)_providerId];
      }
      catch (Exception x)
      {
        Errors.Add("Failed to get SMS provider tokens", x);
        return;
      }
      foreach (string token in tokens)
      {
        // Same scheme as ProcessValvitixTokens, with the lower-case keys mobile, message and
        // timestamp.
        switch (token)
        {
          case "mobile":
            From = _request.QueryString[token];
            break;
          case "message":
            Content.Add(new IncomingRequestContent(_request.QueryString[token]));
            break;
          case "timestamp":
            try
            {
              Received = DateTime.Parse(_request.QueryString[token]);
            }
            catch (Exception x)
            {
              Errors.Add("Failed to get incoming SMS message timestamp", x);
              Received = Constants.SENTINAL_TIMESTAMP;
            }
            break;
          default:
            break;
        }
      }
    }

    public bool GetDeviceIdFromContent()
    {
      // Only the first content entry is examined. DeviceId 0 means no id was found, and DeviceId
      // is also set to 0 when there is no content.
      if (Content.Count > 0)
      {
        string text = Content.First().Content;
        // The assignment inside the test stores whatever GetDeviceIdFromHeader returns, including
        // 0.
        if ((DeviceId = IncomingTextCommand.GetDeviceIdFromHeader(text)) != 0)
        {
          return true;
        }
        else
        {
          return false;
        }
      }
      else
      {
        DeviceId = 0;
        return false;
      }
    }
  }
}
