using System.Collections.Generic;
using Newtonsoft.Json.Linq;

/// <summary>
/// Graph API paths and the parsing of Facebook's JSON answers into plain dictionaries and lists.
/// </summary>
public static class FacebookUtil
{
	/// <summary>
	/// Graph API path of a user's profile picture, e.g. "/me/picture?width=128&height=128".
	/// </summary>
	public static string GetPictureURL(string _FacebookID, int _Width, int _Height)
	{
		return "/" + _FacebookID + "/picture?width=" + _Width + "&height=" + _Height;
	}

	/// <summary>
	/// Top-level fields of a profile answer, e.g. {"id":"1","first_name":"A"}, as text.
	/// Nested values are kept as their JSON text.
	/// </summary>
	public static Dictionary<string, string> DeserializeJSONProfile(string _Response)
	{
		Dictionary<string, string> _Profile = new Dictionary<string, string>();
		JObject _Object = JObject.Parse(_Response);

		foreach (JProperty _Property in _Object.Properties())
		{
			JToken _Value = _Property.Value;
			if (_Value.Type == JTokenType.Null)
				_Profile[_Property.Name] = null;
			else if (_Value is JValue)
				_Profile[_Property.Name] = ((JValue)_Value).ToString(System.Globalization.CultureInfo.InvariantCulture);
			else
				_Profile[_Property.Name] = _Value.ToString(Newtonsoft.Json.Formatting.None);
		}

		return _Profile;
	}

	/// <summary>
	/// The "data" array of a scores answer; each element a Dictionary with "score" and "user"
	/// ("user" a Dictionary with "name" and "id"). Empty when there is no "data".
	/// </summary>
	public static List<object> DeserializeScores(string _Response)
	{
		JObject _Object = JObject.Parse(_Response);
		JArray _Data = _Object["data"] as JArray;

		if (_Data == null)
			return new List<object>();

		return (List<object>)ToPlain(_Data);
	}

	/// <summary>
	/// JObject to Dictionary, JArray to List, a value to its number, text or bool.
	/// </summary>
	private static object ToPlain(JToken _Token)
	{
		if (_Token is JObject)
		{
			Dictionary<string, object> _Dictionary = new Dictionary<string, object>();
			foreach (JProperty _Property in ((JObject)_Token).Properties())
				_Dictionary[_Property.Name] = ToPlain(_Property.Value);
			return _Dictionary;
		}

		if (_Token is JArray)
		{
			List<object> _List = new List<object>();
			foreach (JToken _Item in (JArray)_Token)
				_List.Add(ToPlain(_Item));
			return _List;
		}

		return ((JValue)_Token).Value;
	}
}
