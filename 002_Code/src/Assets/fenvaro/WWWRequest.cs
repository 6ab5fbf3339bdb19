/*
 * Starts Unity WWW web requests and holds each request's callback in a static map keyed by that
 * request. When form fields or binary data are given, they are sent as a POST body; otherwise the
 * URL is fetched with a plain GET. Update must be called repeatedly to poll for completion; it
 * removes each finished request and passes the WWW on success, or null on error, to its callback.
 * Clear drops all pending callbacks but does not stop the requests.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using fenvaro;
namespace fenvaro
{
    public class WWWRequest
    {
        /// <summary>
        /// Only requests started with a callback are stored, so requests without one are never
        /// polled or logged on completion.
        /// </summary>
        static IDictionary<WWW, WWWRequested> rs = new Dictionary<WWW, WWWRequested>();

        public static void Request(string url, WWWRequested callBack = null, System.Collections.Generic.IDictionary<string, object> data = null, string binaryField = null, byte[] binary = null, string binaryFileName = null, string mimeType = null)
        {
            Logger.Info("WWWRequest.Request,url=" + url + ",callBack=" + callBack + ",dataCount=" + (data == null ? -1 : data.Count));
            WWWForm to = null;
            if (data != null)
            {
                to = new WWWForm();
                ICollection<string> ks = new List<string>(data.Keys);
                foreach (string k in ks)
                {
                    // Each value is sent as its ToString() text.
                    to.AddField(k, data[k].ToString(), Encoding.UTF8);
                }
            }
            // Binary data is attached only when both the bytes and the field name are given;
            // otherwise it is left out without notice.
            if (binary != null && binaryField != null)
            {
                if (to == null)
                {
                    to = new WWWForm();
                }
                to.AddBinaryData(binaryField, binary, binaryFileName, mimeType);
            }
            WWW w;
            if (to == null)
            {
                w = new WWW(url);
            }
            else
            {
                w = new WWW(url, to.data);
            }
            if (callBack != null)
            {
                rs.Add(w, callBack);
            }
        }

        public static void Update()
        {
            if (rs.Count < 1)
            {
                return;
            }
            // Keys are copied so entries can be removed inside the loop.
            ICollection<WWW> ks = new List<WWW>(rs.Keys);
            foreach (WWW w in ks)
            {
                if (w.isDone)
                {
                    WWWRequested rd = rs[w];
                    // The entry is removed before its callback runs, so a callback that starts a
                    // new request or calls Clear does not affect this one.
                    rs.Remove(w);
                    if (w.error != null)
                    {
                        Logger.Error("WWWRequest.Request():Error,url=" + w.url + ",error=" + w.error);
                        if (rd != null)
                        {
                            // Callers receive null on failure and must check for it.
                            rd.Invoke(null);
                        }
                    }
                    else
                    {
                        Logger.Info("WWWRequest.Request(),Succeed,url=" + w.url + ",size=" + w.size);
                        if (rd != null)
                        {
                            rd.Invoke(w);
                        }
                    }
                }
            }

        }

        public static void Clear()
        {
            rs.Clear();
        }
    }
}
