/*
 * Sends one QSO to the eQSL web service and turns its HTML reply into a result code. UploadQso
 * exports the QSO as ADIF text and posts it as a file in a multipart HTTP request whose form
 * fields carry the user and password. Error replies and HTTP failures are folded into the same
 * text as a normal reply. parseResponse splits that text into message lines, which are kept in
 * EqslMessages, and parseResult maps those lines to an EqslResult.
 */
using QuavaVan.QsoLogging;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;

namespace QuavaVan.QsoUploading
{
  /// <summary>
  /// EQSLService
  /// </summary>
  class EqslUploader
  {
    /// <summary>
    /// Separator tags are replaced with NUL so that a single Split can break the reply on every one
    /// of them.
    /// </summary>
    private const string nullCharString = "\0";
    private const char nullChar = '\0';

    /// <summary>
    /// Holds the messages from the most recent UploadQso call; it is null before the first call.
    /// </summary>
    private List<string> eqslMessages;

    public enum EqslResult { Unknown, Uploaded, Duplicate, NotUploaded, BadAccount, BadNickName, BadMode, BadBandFreq, BadHttpStatus, NoResponse }

    public List<string> EqslMessages { get => eqslMessages; }

    /// <summary>
    /// Upload a QSO to EQSL
    /// </summary>
    /// <param name="user">EQSL account name</param>
    /// <param name="password">EQSL account password</param>
    /// <param name="nickName">User's callsign on EQSL</param>
    /// <param name="qso">EQSL QSO to upload</param>
    /// <returns>Did it work?</returns>
    public EqslResult UploadQso(string user, string password, string nickName, FistsAwardQso qso)
    {
      // The nickname is written into the ADIF export itself; user and password travel as separate
      // form fields.
      string content = Adif.ExportEqslFile(nickName, qso);

      Uri url = new Uri(LoggingSettings.Default.EqslUploadUrl);

      StringDictionary parameters = new StringDictionary();

      UploadSpec spec = new UploadSpec();
      byte[] bytes = Encoding.UTF8.GetBytes(content);

      // Turns off the "Expect: 100-continue" handshake, so the request body is sent without first
      // waiting for an interim server reply.
      ServicePointManager.Expect100Continue = false;

      parameters.Add("EQSL_USER", user);
      parameters.Add("EQSL_PSWD", password);

      spec.Contents = bytes;
      spec.FileName = "upload.adi";
      spec.FieldName = "Filename";
      string textResponse = string.Empty;

      HttpWebResponse response = null;
      try
      {
        response = HttpUpload.Upload(url, parameters, new UploadSpec[] { spec });
      }
      catch (WebException webException)
      {
        // A WebException raised for an error status still carries the server's response, so its
        // status and body can be read; when there is no connection at all, Response is null.
        response = (HttpWebResponse)webException.Response;
      }

      if (response == null)
      {
        textResponse = "Error: No Response";
      }
      else
      {
 
        try
        {
          Stream responseStream = response.GetResponseStream();
          Encoding responseEncoding = Encoding.GetEncoding("utf-8");
          StreamReader responseReader = new StreamReader(responseStream, responseEncoding);
          // Removing CRLF pairs leaves the HTML tags as the only line separators seen by
          // parseResponse.
          textResponse = responseReader.ReadToEnd().Replace("\r\n", "");
          responseReader.Close();
        }
        catch
        {
          // Ignore an error decoding the response, because we may be able to decode the status code 
        }

        // The "<BR>" after the status text makes parseResponse split the status line from the
        // body. Example: a 500 reply becomes "Error: Bad HTTP Status 500 Internal Server
        // Error<BR>..." followed by the body.
        if (response.StatusCode != HttpStatusCode.OK)
        {
          textResponse = string.Format("Error: Bad HTTP Status {0} {1}<BR>{2}", ((int)(response.StatusCode)).ToString(), response.StatusDescription, textResponse);
        }
        response.Close();
      }
      
       // The messages are stored before parsing so that callers can show the raw lines whatever
       // result is returned.
       eqslMessages = parseResponse(textResponse);
      return parseResult(eqslMessages);
    }

    /// <summary>
    /// Parse the response. Attempts to convert it into a list of lines returned 
    /// from the EQSL web site.
    /// </summary>
    /// <param name="textResponse">Text returned from web site</param>
    /// <returns>List of strings</returns>
    private static List<string> parseResponse(string textResponse)
    {
      // Example: "<HTML><HEAD></HEAD><BODY>Result: 1 out of 1 records added<BR></BODY></HTML>"
      // splits into "<HTML><HEAD></HEAD>", "Result: 1 out of 1 records added" and "</HTML>"; the
      // first and last are dropped by the check below, which leaves one message.
      textResponse = textResponse.Replace("<BODY>", nullCharString)
        .Replace("</BODY>", nullCharString).Replace("<BR>", nullCharString).Replace("<CENTER>", string.Empty).Replace("</CENTER>", string.Empty).Replace('\t', ' ');
      string[] responseSections = textResponse.Split(new char[] { nullChar }, StringSplitOptions.RemoveEmptyEntries);

      List<string> eqslMessages = new List<string>(10);
      foreach (string str in responseSections)
      {
        string cleanedStr = str.Trim();
        if (cleanedStr.Length > 0 && !cleanedStr.Contains("</HTML>") && !cleanedStr.Contains("</HEAD>"))
        {
          eqslMessages.Add(str.Trim());
        }
      }

      return eqslMessages;
    }

    private static EqslResult parseResult(List<string> messages)
    {
      
      // An empty message list, or lines that match no test, leave the result as Unknown.
      EqslResult eqslResult = EqslResult.Unknown;
      foreach (string eqslMessage in messages)
      {
        // A success line stops the scan at once. For every other line, a later matching line
        // overwrites an earlier result, so the last recognised line decides.
        if (eqslMessage.Contains("Result: 1 out of 1 records added"))
        {
          eqslResult = EqslResult.Uploaded;
          break;
        }
        else if (eqslMessage.Contains("Error: Bad HTTP Status"))
        {
          eqslResult = EqslResult.BadHttpStatus;
        }
        else if (messages.Contains("Error: No Response"))
        {
          eqslResult = EqslResult.NoResponse;
        }
        else if (eqslMessage.Contains("Error: No match on APP_EQSL_QTH_NICKNAME"))
        {
          eqslResult = EqslResult.BadNickName;
        }
        else if (eqslMessage.Contains("Error: No match on eQSL_User/eQSL_Pswd"))
        {
          eqslResult = EqslResult.BadAccount;
        }
        else if (eqslMessage.Contains("Warning:") && eqslMessage.Contains("Bad record: Duplicate"))
        {
          eqslResult = EqslResult.Duplicate;
        }
        else if (eqslMessage.Contains("Warning:") && eqslMessage.Contains("Bad Mode:"))
        {
          eqslResult = EqslResult.BadMode;
        }
        else if (eqslMessage.Contains("Warning:") && eqslMessage.Contains("Bad Band/Freq"))
        {
          eqslResult = EqslResult.BadBandFreq;
        }
        else if (eqslMessage.Contains("Error:"))
        {
          Logger.Log2("Unexpected eQSL Message: " + eqslMessage);
          eqslResult = EqslResult.Unknown;
        }
      }
      return eqslResult;
    }
  }
}
