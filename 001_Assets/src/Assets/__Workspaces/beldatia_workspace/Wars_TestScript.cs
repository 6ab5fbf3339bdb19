/*
 * Runs a one-off test of a form-encoded HTTPS POST to an OAuth 2.0 token endpoint, plus a few
 * small float helpers. Start installs a process-wide certificate policy, then launches the
 * coroutine that builds the form body, sends it, logs either the server's error body or the JSON
 * reply, and marks progress with numbered log lines. The random and distance helpers share no
 * state with the request code.
 */
using System;
using System.Collections;
using UnityEngine;
using System.IO;
using System.Net;
using System.Text;
using System.Security.Cryptography.X509Certificates;


public class Wars_TestScript : MonoBehaviour {
    /// <summary>
    /// Certificate policy that accepts only certificates without validation errors.
    /// </summary>
    public class Program : System.Net.ICertificatePolicy
    {
        /// <summary>
        /// A zero error code means validation found no problem; any other value rejects the
        /// certificate, so the HTTPS call fails with a WebException.
        /// </summary>
        public bool CheckValidationResult(ServicePoint sp, X509Certificate certificate, WebRequest request, int error)
        {
            return error == 0;
        }
    }

    void Start()
    {
        // Install certificate policy.
        ServicePointManager.CertificatePolicy = new Program();
        // The policy is set before the coroutine starts, so the request it sends is checked by it.
        StartCoroutine(TestFormPost());
    }

    IEnumerator TestFormPost()
    {
        string googleRefreshKey = string.Empty; // By initial refresh.
        Debug.Log("Part 1");

        WebRequest request = WebRequest.Create("https://accounts.google.com/o/oauth2/token");
        request.Method = "POST";
        request.ContentType = "application/x-www-form-urlencoded";
        Debug.Log("Part 2");

        string postData = string.Empty;
        postData += "code=" + googleRefreshKey;
        postData += "&client_id=YOUR_CLIENT_ID.apps.googleusercontent.com";
        postData += "&client_secret=YOUR_CLIENT_SECRET";
        postData += "&redirect_uri=urn:ietf:wg:oauth:2.0:oob";
        postData += "&grant_type=authorization_code";

        byte[] postArray = Encoding.UTF8.GetBytes(postData);
        // The length is the UTF-8 byte count, which can differ from the string length, and it must
        // be set before the request stream is opened.
        request.ContentLength = postArray.Length;
        Debug.Log("Part 3");

        Stream requestStream = request.GetRequestStream();
        requestStream.Write(postArray, 0, postArray.Length);
        requestStream.Close();

        WebResponse browserResponse = null;
        try
        {
            browserResponse = request.GetResponse();
        }
        catch (WebException ex)
        {
            Debug.Log(ex.Message);
            // An HTTP error status still carries the server's reply body, which is logged before
            // the coroutine ends.
            if (ex.Response != null)
            {
                string errorResponse = new StreamReader(ex.Response.GetResponseStream()).ReadToEnd();
                Debug.Log(errorResponse);
            }
            yield break;
        }
        // Yielding a plain object makes Unity resume the coroutine on the next frame.
        yield return browserResponse;
        Debug.Log("Part 4");

        try
        {
            Debug.Log("Part 4-2");
            StreamReader sr = new StreamReader(browserResponse.GetResponseStream());
            Debug.Log("Part 4-3");
            string jsonResponse = sr.ReadToEnd();
            Debug.Log("Part 4-4");
            sr.Close();
            browserResponse.Close();
            Debug.Log(jsonResponse);
        }
        catch (WebException ex)
        {
            Debug.Log(ex.Message);
            string jsonResponse = new StreamReader(ex.Response.GetResponseStream()).ReadToEnd();
            Debug.Log(jsonResponse);
        }
        yield return null;
    }

    /// <summary>
    /// Returns a random float from 0.0-1.0.
    /// </summary>
    public float RandomFloat()
    {
        return UnityEngine.Random.value;
    }


    private static float NextFloat()
    {
        System.Random random = new System.Random();
        // The mantissa lies in [-1, 1) and the exponent is 2^k for k from -126 to 127, so 0.5 and
        // k = 3 give 4.
        float mantissa = (float)((random.NextDouble() * 2.0) - 1.0);
        float exponent = Mathf.Pow(2.0f, random.Next(-126, 128));
        return mantissa * exponent;
    }

    /// <summary>
    /// Find 2D distance.
    /// </summary>
    public float Distance2D(float x1, float y1, float x2, float y2)
    {
        // For (0,0) and (3,4) this gives sqrt(9 + 16) = 5.
        return Mathf.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));
    }

    /// <summary>
    /// Find 3D Distance.
    /// </summary>
    public float Distance3D(float x1, float y1, float z1, float x2, float y2, float z2)
    {
        // For (0,0,0) and (1,2,2) this gives sqrt(1 + 4 + 4) = 3.
        return Mathf.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2) + (z1 - z2) * (z1 - z2));
    }
}
