/*
 * Builds a multipart/form-data POST body in memory from text fields and file parts, then sends it
 * and returns the response. Every field and every file gets its own part, opened by a boundary
 * line, with files sent as application/octet-stream. The body ends with the closing boundary.
 * Buffering the whole body lets ContentLength be set before the request stream is opened.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;

namespace QuavaVan.QsoUploading
{
    /// <summary>One file part of a multipart/form-data upload.</summary>
    public class UploadSpec
    {
        public byte[] Contents;
        public string FileName;
        public string FieldName;
    }

    /// <summary>
    /// Posts text fields and files as multipart/form-data. A non-success status throws
    /// WebException, which still carries the response.
    /// </summary>
    public static class HttpUpload
    {
        public static HttpWebResponse Upload(Uri url, StringDictionary fields, UploadSpec[] files)
        {
            // The boundary is the current tick count in hex after ten dashes, so a tick count of
            // 255 gives ----------ff. Part lines add two more dashes in front of it.
            string boundary = "----------" + DateTime.Now.Ticks.ToString("x");
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "multipart/form-data; boundary=" + boundary;

            using (MemoryStream body = new MemoryStream())
            {
                foreach (DictionaryEntry field in fields)
                {
                    // Keys and values are inserted as they are, with no escaping, and then encoded
                    // as UTF-8 by Write.
                    Write(body, string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}\r\n", boundary, field.Key, field.Value));
                }
                foreach (UploadSpec file in files)
                {
                    Write(body, string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: application/octet-stream\r\n\r\n", boundary, file.FieldName, file.FileName));
                    // File bytes are written raw, not re-encoded, and the CRLF that follows ends
                    // the part before the next boundary.
                    body.Write(file.Contents, 0, file.Contents.Length);
                    Write(body, "\r\n");
                }
                // The trailing "--" marks the last boundary of the body.
                Write(body, "--" + boundary + "--\r\n");

                request.ContentLength = body.Length;
                using (Stream requestStream = request.GetRequestStream())
                {
                    body.WriteTo(requestStream);
                }
            }

            // The caller receives the open response and must close it.
            return (HttpWebResponse)request.GetResponse();
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
