using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// Keeps each table of cBaseEntity in one JSON file under Database.Root, named after the table.
/// Numbers come back as long or double, so the readers convert them with Convert.ToXxx; bools come
/// back as bool and strings as string.
/// </summary>
public static class FileUtils
{
    /// <summary>
    /// Date-looking strings stay strings, so a stored text comes back exactly as it was written.
    /// </summary>
    private static readonly JsonSerializerSettings mSettings = new JsonSerializerSettings
    {
        DateParseHandling = DateParseHandling.None
    };

    /// <summary>
    /// Returns every key and value stored for the table, or an empty table when it has no file yet.
    /// </summary>
    public static Hashtable LoadHashTableFromFile(string _Table)
    {
        Hashtable _Result = new Hashtable();
        string _Path = GetPath(_Table);
        if (!System.IO.File.Exists(_Path))
        {
            return _Result;
        }

        Dictionary<string, object> _Datas = JsonConvert.DeserializeObject<Dictionary<string, object>>(System.IO.File.ReadAllText(_Path), mSettings);
        // An empty file reads as null and is taken as an empty table.
        if (_Datas != null)
        {
            foreach (KeyValuePair<string, object> _Pair in _Datas)
            {
                _Result[_Pair.Key] = _Pair.Value;
            }
        }
        return _Result;
    }

    /// <summary>
    /// Rewrites the whole file of the table with the given keys and values.
    /// </summary>
    public static void SaveHashTableToFile(Hashtable _Datas, string _Table)
    {
        System.IO.Directory.CreateDirectory(Database.Root);
        System.IO.File.WriteAllText(GetPath(_Table), JsonConvert.SerializeObject(_Datas, mSettings));
    }

    private static string GetPath(string _Table)
    {
        return Database.Root + _Table;
    }
}
