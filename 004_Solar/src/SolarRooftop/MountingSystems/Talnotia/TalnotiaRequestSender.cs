/*
 * Sends HTTP requests for the Talnotia calculations and turns the replies into results or
 * UserException errors. SendRequest posts JSON and returns a Result whose status can only be 200,
 * 422 or 500, so callers must test Success and read GetErrorMessage. SendRequestToGetReport posts
 * JSON and returns the raw reply bytes. SendRequestToGetSeaLevel makes a blocking GET with
 * coordinates and reports failure through its boolean instead of throwing. Each call creates and
 * disposes its own client, so no connection state is shared between calls.
 */
using Newtonsoft.Json;
using Solar.Core;
using Solar.Core.LicenseSystem.Cryptlex;
using Solar.Standalone.Exceptions;
using SolarRooftop.MountingSystems.Talnotia.Json.Ballast;
using SolarRooftop.Windows.Talnotia;
using System;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace SolarRooftop.MountingSystems.Talnotia
{
  internal class TalnotiaRequestSender
  {
    /// <exception cref="UserException"></exception>
    /// <exception cref="InvalidOperationException"></exception>
    public static async Task<Result> SendRequest(string jsonText, string api)
    {
      using (HttpClient client = new HttpClient())
      {
        try
        {
          Uri uri = new Uri(api);
          client.DefaultRequestHeaders.Accept.Clear();
          using (StringContent parameters = new StringContent(jsonText))
          {
            parameters.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            // Any HTTP status reaches the checks below. Only a transport failure, a bad URI or the
            // default timeout throws here, and those land in the generic catch.
            HttpResponseMessage response = await client.PostAsync(uri, parameters);
            string content = await response.Content.ReadAsStringAsync();
            if (response.StatusCode == HttpStatusCode.ServiceUnavailable)
            {
              // On 503, if this check returns true, the update window is shown modally before the
              // error is thrown. Either way the call ends in a UserException.
              if (Activator.CheckIfReleasedVersionIsHigherThanCurrent(null))
              {
                var updateVersionWindow = new WindowUpdateVersion();
                updateVersionWindow.ShowDialog();
                throw new UserException(ErrorMessages.RemoteServerError);
              }
              throw new UserException(ErrorMessages.BadRequest(response.StatusCode));
            }
            // The Result constructor throws on a null body. After that, any status other than 200,
            // 422 or 500 is rejected; for example, 404 makes IsBadResponse true and throws
            // BadRequest(404).
            var result = new Result(response, content);
            if (result.IsBadResponse)
              throw new UserException(ErrorMessages.BadRequest(response.StatusCode));
            return result;
          }
        }
        catch (UserException)
        {
          // UserException passes through unchanged so its message reaches the user.
          throw;
        }
        catch (Exception e)
        {
          // Every other failure becomes an InvalidOperationException that carries only the
          // original message.
          throw new InvalidOperationException(e.Message);
        }
      }
    }

    /// <exception cref="UserException"></exception>
    public static async Task<Tuple<bool, byte[]>> SendRequestToGetReport(string jsonText, string api)
    {
      using (HttpClient client = new HttpClient())
      {
        try
        {
          Uri uri = new Uri(api);
          client.DefaultRequestHeaders.Accept.Clear();
          // Raised from the 100-second HttpClient default. A slower reply is cancelled and
          // reported as RemoteServerError.
          client.Timeout = TimeSpan.FromMinutes(10);
          using (StringContent parameters = new StringContent(jsonText))
          {
            parameters.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            HttpResponseMessage response = await client.PostAsync(uri, parameters);
            // The body is read as bytes first so a successful report is returned unchanged. That
            // read buffers the content, which lets the text read below read it again.
            byte[] processContent = await response.Content.ReadAsByteArrayAsync();
            if (response.IsSuccessStatusCode) return Tuple.Create(true, processContent);
            string content = await response.Content.ReadAsStringAsync();
            // A non-empty text body on failure is shown with the status. For example, a 400 with a
            // JSON error becomes RemoteServerFullPdf followed by "HTTP: BadRequest JSON: ...".
            if (content.Length > 0)
            {
              throw new UserException(ErrorMessages.RemoteServerFullPdf + Environment.NewLine +
                string.Format("HTTP: {0} JSON: {1}", response.StatusCode, content));
            }
            // A failure that has bytes but no text returns false with the bytes. With neither
            // bytes nor text, BadRequest is thrown.
            if (processContent.Length > 0)
            {
              return Tuple.Create(false, processContent);
            }
            throw new UserException(ErrorMessages.BadRequest(response.StatusCode));
          }
        }
        catch (UserException ex)
        {
          // The exception is rebuilt from its message. All other failures, including timeouts and
          // an invalid URI, become RemoteServerError, so callers see only UserException.
          throw new UserException(ex.Message);
        }
        catch (Exception)
        {
          throw new UserException(ErrorMessages.RemoteServerError);
        }
      }
    }

    public static Tuple<bool, string> SendRequestToGetSeaLevel(double lat, double lng, string url)
    {
      using (WebClient client = new WebClient())
      {
        try
        {
          // Invariant culture keeps '.' as the decimal separator; for example, 52.5 is sent as
          // 52.5 and not as 52,5 under a comma culture.
          client.QueryString.Add("latitude", lat.ToString(CultureInfo.InvariantCulture));
          client.QueryString.Add("longitude", lng.ToString(CultureInfo.InvariantCulture));

          // A blocking call. Any failure, including an error status that WebClient raises as
          // WebException, is caught and returned as (false, empty).
          string result = client.DownloadString(url);

          return Tuple.Create(true, result);
        }
        catch (Exception)
        {
          return Tuple.Create(false, string.Empty);
        }
      }
    }

    /// <summary>
    /// Immutable snapshot of a reply's status code and body text.
    /// </summary>
    public struct Result
    {
      private readonly HttpStatusCode statusCode;
      private readonly string content;

      internal Result(HttpResponseMessage response, string content)
      {
        if (content == null)
        {
          throw new UserException(
            ErrorMessages.RemoteServerError + Environment.NewLine +
            "API odpowiedź bez wyników.");
        }
        statusCode = response.StatusCode;
        this.content = content;
      }

      /// <summary>
      /// Builds a synthetic 500 result whose body is a serialized CalculationError holding only the
      /// message, so IsCalculationError is true for it.
      /// </summary>
      internal Result(string methodMessage)
      {
        statusCode = HttpStatusCode.InternalServerError;
        var error = new CalculationError();
        error.Message = methodMessage;
        content = JsonConvert.SerializeObject(error);
      }

      public bool Success => StatusCode == HttpStatusCode.OK;

      /// <summary>
      /// 422 is compared through a cast to HttpStatusCode.
      /// </summary>
      public bool InvalidInput => StatusCode == (HttpStatusCode)422;

      public bool IsCalculationError => StatusCode == HttpStatusCode.InternalServerError;

      /// <summary>
      /// Every status outside 200, 422 and 500 counts as bad. SendRequest throws for those, so any
      /// Result it returns is never bad.
      /// </summary>
      public bool IsBadResponse => !Success && !InvalidInput && !IsCalculationError;

      public HttpStatusCode StatusCode => statusCode;

      public string Content => content;

      private ValidateErrorJSON DeserializeInvalidObjectState()
      {
        try
        {
          // Unknown JSON members are skipped. Malformed JSON becomes a UserException with
          // RemoteServerError.
          JsonSerializerSettings settings = new JsonSerializerSettings { MissingMemberHandling = MissingMemberHandling.Ignore };
          return JsonConvert.DeserializeObject<ValidateErrorJSON>(Content, settings);
        }
        catch (JsonException)
        {
          throw new UserException(ErrorMessages.RemoteServerError);
        }
      }

      private CalculationError DeserializeCalculationErrorObjectState()
      {
        try
        {
          JsonSerializerSettings settings = new JsonSerializerSettings { MissingMemberHandling = MissingMemberHandling.Ignore };
          return JsonConvert.DeserializeObject<CalculationError>(Content, settings);
        }
        catch (JsonException)
        {
          throw new UserException(ErrorMessages.RemoteServerError);
        }
      }

      /// <summary>
      /// Maps the status to text: empty for 200, the message plus the details error for 500, the
      /// validation message for 422, and a fixed fallback text for anything else.
      /// </summary>
      public string GetErrorMessage()
      {
        if (Success) return string.Empty;
        if (IsCalculationError)
        {
          CalculationError errorObject = DeserializeCalculationErrorObjectState();
          return errorObject.Message + Environment.NewLine
            + errorObject.Details.Error;
        }
        if (InvalidInput)
        {
          ValidateErrorJSON invalidInput = DeserializeInvalidObjectState();
          return invalidInput.Message;
        }
        return "Błąd podczas obliczeń.";
      }
    }
  }
}
