/*
 * Synchronous HTTP helpers that return the response body decoded as UTF-8 text. PostExternalApi
 * and Post send a UTF-8 body as a form-encoded POST, Delete puts its parameter in the query string
 * and sends no body, and Upload sends a file through WebClient. The three request methods catch
 * every exception and return the literal string "Error", so callers must compare against that
 * text. Upload lets exceptions reach the caller. InternetIsAvailable reads Unity's reachability
 * flag and blocks on nothing.
 */
using UnityEngine;
using System.Net;
using System.IO;
using System;
using System.Text;

namespace nUtils
{
	/// <summary>
	/// Http Post, Delete, Upload
	/// Icin Olusturulan class
	/// </summary>
	public class HttpUtils
	{
		/// <summary>
		/// External Api ile Call Atmak Icin Gereken Fonksiyon
		/// </summary>
		/// <param name="_Url">Host adresi</param>
		/// <param name="_JSON">Post edilecek JSON deger</param>
		/// <returns>ExternalApi'den dönen String</returns>
		public static string PostExternalApi(string _Url, string _JSON)
		{
			try
			{
				// A fixed suffix is added to the base, so "base" becomes "base/ExternalApies".
				string uri = _Url + "/ExternalApies";
				
				var webRequest = (HttpWebRequest)WebRequest.Create(uri);
				
				webRequest.KeepAlive = false;
				// HTTP/1.0 with KeepAlive off means each call opens and closes its own connection.
				webRequest.ProtocolVersion = HttpVersion.Version10;
				webRequest.Method = "POST";
				webRequest.ContentType = "application/x-www-form-urlencoded";
				var postData = Encoding.UTF8.GetBytes(_JSON);
				webRequest.ContentType = "application/x-www-form-urlencoded";
				// The length is set before GetRequestStream because the byte count must be known
				// before writing, and it counts UTF-8 bytes, not characters: "é" adds two.
				webRequest.ContentLength = postData.Length;
				var stream = webRequest.GetRequestStream();
				stream.Write(postData, 0, postData.Length);
				stream.Close();
				
				var response = (HttpWebResponse)webRequest.GetResponse();
				
				var responseStream = response.GetResponseStream();
				
				var readStream = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
				
				string data = readStream.ReadToEnd();
				
				return data;
			}
			catch (Exception)
			{
				// GetResponse throws on a non-success status, so server errors also end up here as
				// "Error".
				return "Error";
			}
		}

		public static string Post(string _Url, string _Parameter)
		{
			try {
				string uri = _Url;
				
				var webRequest = (HttpWebRequest)WebRequest.Create(uri);
				
				webRequest.KeepAlive = false;
				webRequest.ProtocolVersion = HttpVersion.Version10;
				webRequest.Method = "POST";
				webRequest.ContentType = "application/x-www-form-urlencoded";
				var postData = Encoding.UTF8.GetBytes(_Parameter);
				webRequest.ContentType = "application/x-www-form-urlencoded";
				webRequest.ContentLength = postData.Length;
				var stream = webRequest.GetRequestStream();
				stream.Write(postData, 0, postData.Length);
				stream.Close();
				
				var response = (HttpWebResponse)webRequest.GetResponse();
				
				var responseStream = response.GetResponseStream();
				
				var readStream = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
				
				string data = readStream.ReadToEnd();
				
				return data;
			} catch (Exception) {
				return "Error";
			}
		}

		public static string Delete(string _Url, string _Parameter)
		{
			try {
				string uri = _Url;
				
				// The parameter is appended unencoded after "?", so it must already be a valid
				// query string; "id=5" gives _Url + "?id=5".
				var webRequest = (HttpWebRequest)WebRequest.Create(uri + "?" + _Parameter);
				
				webRequest.KeepAlive = false;
				webRequest.ProtocolVersion = HttpVersion.Version10;
				webRequest.Method = "DELETE";
				webRequest.ContentType = "application/x-www-form-urlencoded";
				
				var response = (HttpWebResponse)webRequest.GetResponse();
				
				var responseStream = response.GetResponseStream();
				
				var readStream = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
				
				string data = readStream.ReadToEnd();
				
				return data;
			} catch (Exception) {
				return "Error";
			}
		}

		public static string Upload(string _Address, string _FilePath)
		{
			// The using block disposes the client after the upload, and the raw reply bytes are
			// decoded as UTF-8.
			using (WebClient client = new WebClient()) {
				byte[] responseBytes = client.UploadFile(_Address, _FilePath);
				
				return Encoding.UTF8.GetString(responseBytes);
			}
		}


		public static bool InternetIsAvailable()
		{
			// Only a local area network connection returns true; carrier data and no reachability
			// both return false.
			switch (Application.internetReachability) 
			{
			case NetworkReachability.ReachableViaLocalAreaNetwork: 
				return true;
			case NetworkReachability.ReachableViaCarrierDataNetwork: 
				return false;	
			default: 
				return false;
			}
		}

	}
}
