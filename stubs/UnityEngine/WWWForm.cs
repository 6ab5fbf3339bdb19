// Stand-in for UnityEngine.WWWForm (Unity engine): fields encoded as Unity sends them, url-encoded, or multipart/form-data once binary data is added.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        class Field { public string name, fileName, mimeType; public byte[] data; }

        readonly List<Field> m_Fields = new List<Field>();
        readonly string m_Boundary = Guid.NewGuid().ToString("N");
        bool m_Multipart;

        public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }
        public void AddField(string fieldName, string value, Encoding e)
        {
            // A null value is sent here as an empty field, while Unity's WWWForm passes it to
            // Encoding.GetBytes, which throws ArgumentNullException.
            m_Fields.Add(new Field { name = fieldName, data = e.GetBytes(value ?? ""), mimeType = "text/plain; charset=\"" + e.WebName + "\"" });
        }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
        {
            m_Multipart = true;
            m_Fields.Add(new Field { name = fieldName, data = contents, fileName = fileName ?? fieldName + ".dat", mimeType = mimeType ?? "application/octet-stream" });
        }

        internal string contentType { get { return m_Multipart ? "multipart/form-data; boundary=\"" + m_Boundary + "\"" : "application/x-www-form-urlencoded"; } }

        public byte[] data
        {
            get
            {
                var body = new MemoryStream();
                Action<string> text = s => { byte[] b = Encoding.UTF8.GetBytes(s); body.Write(b, 0, b.Length); };
                foreach (Field f in m_Fields)
                {
                    if (m_Multipart)
                    {
                        text("--" + m_Boundary + "\r\nContent-Type: " + f.mimeType + "\r\nContent-disposition: form-data; name=\"" + f.name + "\""
                            + (f.fileName == null ? "" : "; filename=\"" + f.fileName + "\"") + "\r\n\r\n");
                        body.Write(f.data, 0, f.data.Length);
                        text("\r\n");
                    }
                    else
                    {
                        if (body.Length > 0) text("&");
                        text(WebUtility.UrlEncode(f.name) + "=");
                        byte[] v = WebUtility.UrlEncodeToBytes(f.data, 0, f.data.Length);
                        body.Write(v, 0, v.Length);
                    }
                }
                if (m_Multipart) text("--" + m_Boundary + "--\r\n");
                return body.ToArray();
            }
        }
    }
}
