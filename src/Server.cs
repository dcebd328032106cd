/*
 * Runs a splash screen that waits briefly, then loads the next scene while stretching a progress
 * bar. It also defines a small attribute-driven store that keeps entity objects in one flat
 * Hashtable per table. An entity class is marked with DBTable, its persisted fields with DBField,
 * and its key field additionally with IDField; cBaseEntity reads these attributes through
 * reflection on every operation. Each row is stored as an "ID_<id>" entry plus one
 * "<id>_<FieldName>" entry per DBField, loaded from and written back through FileUtils by table
 * name. Constructors fill defaults and then load a row, Save and Delete rewrite the whole table,
 * and GetAll rebuilds every row through the ID constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Object = System.Object;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Facebook;
using UnityEngine;
using Newtonsoft.Json;

public class SplashScreen : MonoBehaviour {

    /// <summary>
    /// These four references are overwritten in Start by a scene lookup, so values assigned in the
    /// inspector do not survive.
    /// </summary>
    public GameObject LoadingProgressBar;
    public GameObject LoadingProgressBarContainer;
    public RectTransform LoadingProgressBarRect;
    public RectTransform LoadingProgressBarContainerRect;

    public bool Started;

    /// <summary>
    /// Compared against Time.unscaledTime, which counts seconds since the game started and ignores
    /// Time.timeScale, so the wait runs from startup rather than from when this object appeared.
    /// </summary>
    public float SplashScreenWaitTimeInSecond = 1f;
    public bool IsLoading = false;
    public float Progress = 0;

    void Start(){

        // Uses the first Canvas FindObjectOfType returns, then its child
        // "LoadingProgressContainer" and that child's "LoadingProgress"; Transform.Find returns
        // null for a missing name, so the chained calls need both objects to exist under those
        // exact names.
        LoadingProgressBar = FindObjectOfType<Canvas>().transform.Find("LoadingProgressContainer").Find("LoadingProgress").gameObject;
        LoadingProgressBarContainer = FindObjectOfType<Canvas>().transform.Find("LoadingProgressContainer").gameObject;
        LoadingProgressBarRect = LoadingProgressBar.GetComponent<RectTransform>();
        LoadingProgressBarContainerRect = LoadingProgressBarContainer.GetComponent<RectTransform>();

        // sizeDelta is a Vector2 struct, so it is copied, edited and assigned back; the bar starts
        // 200 units wide until loading begins.
        Vector2 tempLoadingProgressVector = LoadingProgressBarRect.sizeDelta;
        tempLoadingProgressVector.x = 200;
        LoadingProgressBarRect.sizeDelta = tempLoadingProgressVector;

        // Runs once, after the bar references are set and before the first Update.
        GameGraph.StartUp();
    }

    void Update(){

        // Started is set before the coroutine starts, so later frames that still pass the time
        // check do not start a second load.
        if(Time.unscaledTime > SplashScreenWaitTimeInSecond && !Started){
                Started = true;
                    
                StartCoroutine(LoadLevelCoroutine());
                
        }


    }

    IEnumerator LoadLevelCoroutine(){

        // Loads the scene by name, so "CarSelectorScene" must be in the build's scene list.
        AsyncOperation async = Application.LoadLevelAsync("CarSelectorScene");
        async.allowSceneActivation = true;
        
        IsLoading = true;
        
        while (!async.isDone) {
            
            // progress runs from 0 to 1 and is copied into the public field so other code can read
            // it while IsLoading is true.
            Progress = async.progress;

            
            Vector2 tempLoadingProgressVector = LoadingProgressBarRect.sizeDelta;
            // Width is the loaded fraction of the container's width: with a 400-unit container and
            // progress 0.5 the bar becomes 200 units wide.
            tempLoadingProgressVector.x = (Progress * (LoadingProgressBarContainerRect.sizeDelta.x));
            LoadingProgressBarRect.sizeDelta = tempLoadingProgressVector;
            // Yields until the next physics step, so the bar updates at the fixed timestep rather
            // than every frame.
            yield return new WaitForFixedUpdate();
        }
        IsLoading = false;
    }


}

public class Database
{
	/// <summary>
	/// Built once, when the class is first used, from Unity's per-user writable folder plus a
	/// trailing slash.
	/// </summary>
	public static string Root = Application.persistentDataPath + "/";

    
}

[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class DBField : Attribute
{
    /// <summary>
    /// FiledName is used verbatim as the suffix of every storage key, so changing it leaves values
    /// saved under the old name unread.
    /// </summary>
    public String FiledName;
    public Object DefaultValue;

    public DBField(String _FiledName, Object _DefaultValue)
    {
        FiledName = _FiledName;
        DefaultValue = _DefaultValue;
    }

    /// <summary>
    /// These checks classify the boxed default, not the field: AwardLevel is Int64 but its default
    /// 1 is a boxed int, and IsInteger is still true.
    /// </summary>
    public Boolean IsInteger {
        get {
            return DefaultValue is sbyte || DefaultValue is byte || DefaultValue is short || DefaultValue is ushort ||  DefaultValue is int || DefaultValue is uint ||   DefaultValue is long || DefaultValue is ulong;
        }
    }

    public Boolean IsDouble {
        get {
            return DefaultValue is float || DefaultValue is double || DefaultValue is decimal;
        }
    }

    public Boolean IsString {
        get {
            return DefaultValue is string;
        }
    }

    public Boolean IsDateTime {
        get {
            return DefaultValue is DateTime;
        }
    }
}

/// <summary>
/// AllowMultiple is false, so a class has at most one table; GetCustomAttributes(true) also returns
/// one inherited from a base class.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
public class DBTable : Attribute
{
    private String m_TableName;

    public DBTable(String _TableName)
    {
        m_TableName = _TableName;
    }

    public String TableName {
        get { return m_TableName; }
    }
}

/// <summary>
/// Marker only; the store treats the first public field carrying IDField as the row key.
/// </summary>
[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class IDField : Attribute
{
    public IDField()
    {
    }
}

/// <summary>
/// The table name is the only thing passed to FileUtils to find this entity's Hashtable.
/// </summary>
[DBTable("Data8")]
public class cAwardsEntity : cBaseEntity
{
    /// <summary>
    /// The key field also needs a DBField, because GetIDColumnValue and GetIDColumnName only return
    /// a field carrying both attributes.
    /// </summary>
    [IDField]
    [DBField("ID", 0)]
    public Int32 ID;
    [DBField("AwardName", "")]
    public string AwardName;
    [DBField("AwardLevel", 1)]
    public Int64 AwardLevel;
    [DBField("TargetValue", 0)]
    public Int64 TargetValue;


    /// <summary>
    /// GetAll and GetEntityByID_ForBase find this constructor by reflection using the ID's type, so
    /// its parameter must stay Int32 to match the ID field.
    /// </summary>
    public cAwardsEntity(Int32 _ID)
        : base(_ID)
    {
    }

    public cAwardsEntity()
        : base()
    {
    }

    /// <summary>
    /// Static method to create new object and insert to the database. 
    /// </summary>
    /// <returns></returns>
    /// <param name="_ID">ID</param>
    /// <param name="_AwardName">Award name</param>
    /// <param name="_AwardLevel">Award level</param>
    /// <param name="_TargetValue">Target value</param>
    public static cAwardsEntity Add(Int32 _ID, String _AwardName, Int64 _AwardLevel, Int64 _TargetValue)
    {
        // The parameterless constructor only applies attribute defaults; nothing is written until
        // Save, which adds the row or overwrites an existing one with the same ID.
        cAwardsEntity result = new cAwardsEntity();
        result.ID = _ID;
        result.AwardName = _AwardName;
        result.AwardLevel = _AwardLevel;
        result.TargetValue = _TargetValue;
        result.Save();
        return result;
    }

    /// <summary>
    /// Gets the entity by ID.
    /// </summary>
    /// <returns>null or an object.</returns>
    /// <param name="_ID"> Int32 ID</param>
    public static cAwardsEntity GetEntityByID(Int32 _ID)
    {
        // Returns null when no row exists for the ID, because the base lookup reports a missing
        // row through an ID below 1.
        return (cAwardsEntity)cBaseEntity.GetEntityByID_ForBase(typeof(cAwardsEntity), _ID);
    }



}

public class cBaseEntity
{
    public cBaseEntity(Object _ID)
    {
        // Defaults are applied first, so any field without a stored value keeps its DBField
        // default after loading.
        SetDefaultValue();
        InitializeDatas(_ID);
    }

    public cBaseEntity()
    {
        SetDefaultValue();
    }

    /// <summary>
    /// Initialize the datas.
    /// 
    /// </summary>
    /// 
    private void InitializeDatas(Object _ID)
    {
        Type _Type = this.GetType();
        foreach (Attribute CA in _Type.GetCustomAttributes(true)) {
            DBTable _DBTable = CA as DBTable;
            if (_DBTable != null) {
                String _FileName = String.Empty;
                _FileName += _DBTable.TableName;
                // Loads the whole table each time an entity is constructed with an ID.
                Hashtable _Datas = FileUtils.LoadHashTableFromFile (_FileName);

                // The "ID_<id>" entry marks that the row exists; field values live under separate
                // keys.
                if (_Datas.ContainsKey("ID_" + _ID.ToString())) {
                    foreach (FieldInfo FI in _Type.GetFields()) {
                        foreach (Attribute CA_2 in FI.GetCustomAttributes(true)) {
                            DBField _DBField = CA_2 as DBField;
                            if (_DBField != null) {
                                // For ID 5 and the AwardName field the key is "5_AwardName"; a
                                // missing key leaves the field at its default.
                                Object _Result = _Datas[_ID.ToString() + "_" + _DBField.FiledName];
                                if (_Result != null) {
                                    // Stored values are converted to the field's declared type,
                                    // since the Hashtable may hold a different boxed numeric type
                                    // than the field.
                                    if (FI.FieldType == typeof(Int32)) {
                                        FI.SetValue(this, Convert.ToInt32(_Result));
                                    } else if (FI.FieldType == typeof(Int64)) {
                                        FI.SetValue(this, Convert.ToInt64(_Result));
                                    } else if (FI.FieldType == typeof(Double)) {
                                        FI.SetValue(this, Convert.ToDouble (_Result));
                                    } else if (FI.FieldType == typeof(float)) {
                                        FI.SetValue(this, Convert.ToSingle(_Result));
                                    } else if (FI.FieldType == typeof(decimal)) {
                                        FI.SetValue(this, Convert.ToDecimal(_Result));
                                    } else if (FI.FieldType == typeof(string)) {
                                        FI.SetValue(this, _Result.ToString());
                                    } else if (FI.FieldType == typeof(Boolean)) {
                                        FI.SetValue(this, Convert.ToBoolean (_Result));

                                    } else {
                                        // Types not listed, such as DateTime, are assigned as
                                        // stored, so the stored object must already have the
                                        // field's type.
                                        FI.SetValue(this, _Result);
                                    }
                                }
                            } 
                        }
                    }
                } else {
                    // When the row is absent, the key field is reset to 0 and loading stops;
                    // GetEntityByID_ForBase reads that 0 as not found.
                    foreach (FieldInfo FI in _Type.GetFields()) {
                        foreach (Attribute CA_2 in FI.GetCustomAttributes(true)) {
                            IDField _IDField = CA_2 as IDField;
                            if (_IDField != null) {
                                
                                    FI.SetValue (this, 0);
                                
                                return;
                            }
                        }
                    }
                }

            }
        }
    }

    /// <summary>
    /// Sets the default value.
    /// </summary>
    private void SetDefaultValue()
    {
        Type _Type = this.GetType();
        foreach (Attribute CA in _Type.GetCustomAttributes(true)) {
            DBTable _DBTable = CA as DBTable;
            if (_DBTable != null) {
                foreach (FieldInfo FI in _Type.GetFields()) {
                    foreach (Attribute CA_2 in FI.GetCustomAttributes(true)) {
                        DBField _DBField = CA_2 as DBField;
                        if (_DBField != null) {
                            // DateTime fields always start at today's date whatever DefaultValue
                            // holds.
                            if (FI.FieldType == typeof(DateTime)) {
                                FI.SetValue(this, DateTime.Today);
                            } else if (FI.FieldType == typeof(decimal)) {
                                // Decimal defaults are converted because C# attribute arguments
                                // cannot be decimal constants.
                                FI.SetValue(this, Convert.ToDecimal(_DBField.DefaultValue));
                            } else {
                                FI.SetValue(this, _DBField.DefaultValue);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Save this instance.
    /// </summary>
    public void Save()
    {
        // Saves only when the key field holds an integer value; an entity whose ID is another type
        // is not written.
        Type _Type = this.GetType();
        Boolean _Flag = false;
        foreach (FieldInfo FI in _Type.GetFields()) {
            foreach (Attribute CA in FI.GetCustomAttributes(true)) {
                IDField _IDField = CA as IDField;
                if (_IDField != null) {
                    Object _Object = FI.GetValue(this);
                    if (_Object is SByte || _Object is Byte || _Object is short || _Object is ushort || _Object is int || _Object is uint || _Object is long || _Object is ulong) {
                        CoreUpdate();
                    }
                    _Flag = true;
                    // Only the first IDField found is checked; the flag then stops the field loop.
                    break;
                }
            }
            if (_Flag) {
                break;
            }
        }
    }

    /// <summary>
    /// Note : ID_ has to be inserted specially because it's the Unique Key of Hashtable
    /// Hashtable.Add("ID_" + _Result, _Result);
    /// </summary>

    private void CoreUpdate()
    {
        Type _Type = this.GetType();
        foreach (Attribute CA in _Type.GetCustomAttributes(true)) {
            DBTable _DBTable = CA as DBTable;
            if (_DBTable != null) {
                // The whole table is loaded and later saved back, so each Save rewrites every row
                // in that table.
                Hashtable _Datas = FileUtils.LoadHashTableFromFile (_DBTable.TableName);

                Boolean _Flag = false;
                foreach (FieldInfo FI in _Type.GetFields()) {
                    foreach (Attribute CA_2 in FI.GetCustomAttributes(true)) {
                        IDField _IDField = CA_2 as IDField;
                        if (_IDField != null) {
                            Object _Result = FI.GetValue(this);
                            // Insert or update: the ID entry holds the ID value itself, for
                            // example "ID_5" maps to 5.
                            if (_Datas.ContainsKey("ID_" + _Result.ToString())) {
                                _Datas["ID_" + _Result.ToString()] = _Result;
                            } else {
                                _Datas.Add("ID_" + _Result.ToString(), _Result);
                            }

                            // Every DBField is written, including the key field itself, so ID 5
                            // also stores "5_ID".
                            foreach (FieldInfo _FI in _Type.GetFields()) {
                                foreach (Attribute CA_3 in _FI.GetCustomAttributes(true)) {
                                    DBField _DBField = CA_3 as DBField;
                                    if (_DBField != null) {
                                        Object _Result_ = _FI.GetValue(this);
                                        if (_Datas.ContainsKey(_Result.ToString() + "_" + _DBField.FiledName)) {
                                            _Datas[_Result.ToString() + "_" + _DBField.FiledName] = _Result_;
                                        } else {
                                            _Datas.Add(_Result.ToString() + "_" + _DBField.FiledName, _Result_);
                                        }
                                        // This break leaves only the attribute loop of the current
                                        // field; the loop over fields continues.
                                        break;
                                    }
                                }
                            }
                            // Once the key field is handled, the flag ends the field loop, so any
                            // further IDField is ignored.
                            _Flag = true;
                        }
                    }
                    if (_Flag) {
                        break;
                    }
                }
                FileUtils.SaveHashTableToFile (_Datas, _DBTable.TableName);
            }
        }
    }

    /// <summary>
    /// Builds one fully loaded object per stored row of T's table.
    /// </summary>
    public static List<T> GetAll<T>() where T : cBaseEntity
    {
        List<T> _Object = new List<T>();
        Type _Type = typeof(T);
        foreach (Attribute CA in _Type.GetCustomAttributes(true)) {
            DBTable _DBTable = CA as DBTable;
            if (_DBTable != null) {
                String _FileName = String.Empty;
                _FileName += _DBTable.TableName;
                Hashtable _Results = FileUtils.LoadHashTableFromFile (_DBTable.TableName);

                foreach (FieldInfo FI in _Type.GetFields()) {
                    foreach (Attribute CA_2 in FI.GetCustomAttributes(true)) {
                        IDField _IDField = CA_2 as IDField;
                        if (_IDField != null) {

                            Type _FieldType = FI.FieldType;
                            foreach (DictionaryEntry DE in _Results) {
                                // Only "ID_" entries create objects; each constructor call reloads
                                // the table from file, and the result order follows Hashtable
                                // enumeration, which has no defined order.
                                if (DE.Key.ToString().StartsWith("ID_")) {

                                    Type[] _TP = { _FieldType };

                                    Object[] _Objects = { null };
                                    if (_FieldType == typeof(Int32)) {
                                        _Objects[0] = Convert.ToInt32(DE.Value);
                                    } else if (_FieldType == typeof(Int64)) {
                                        _Objects[0] = Convert.ToInt64(DE.Value);
                                    } else if (_FieldType == typeof(Double)) {
                                        _Objects[0] = Convert.ToDouble(DE.Value);
                                    } else if (_FieldType == typeof(float)) {
                                        _Objects[0] = Convert.ToSingle(DE.Value);
                                    } else if (_FieldType == typeof(decimal)) {
                                        _Objects[0] = Convert.ToDecimal(DE.Value);
                                    } else if (_FieldType == typeof(string)) {
                                        _Objects[0] = DE.Value.ToString();
                                    } else if (_FieldType == typeof(Boolean)) {
                                        // Booleans are read through Int32 here, unlike the field
                                        // loading in InitializeDatas, which converts directly.
                                        _Objects[0] = Convert.ToBoolean (Convert.ToInt32(DE.Value)) ;
                                    } else {
                                        _Objects[0] = DE.Value;
                                    }

                                    // Requires a public constructor whose single parameter is
                                    // exactly the ID field's type, as cAwardsEntity(Int32)
                                    // provides.
                                    T _Final = (T)_Type.GetConstructor(_TP).Invoke(_Objects);
                                    _Object.Add(_Final);
                                }
                            }

                        }
                    }
                }
            }
        }
        // Empty when T has no DBTable, no IDField, or no stored rows.
        return _Object;
    }

    public void Delete()
    {
        Type _Type = this.GetType();
        foreach (Attribute CA in _Type.GetCustomAttributes(true)) {
            DBTable _DBTable = CA as DBTable;
            if (_DBTable != null) {
                Hashtable _Datas = FileUtils.LoadHashTableFromFile (_DBTable.TableName);

                Boolean _Flag = false;
                foreach (FieldInfo FI in _Type.GetFields()) {
                    foreach (Attribute CA_2 in FI.GetCustomAttributes(true)) {
                        IDField _IDField = CA_2 as IDField;
                        if (_IDField != null) {
                            Object _Result = FI.GetValue(this);
                            // Removes the ID entry and each field entry for this entity's key;
                            // Hashtable.Remove does nothing for a key that is absent.
                            _Datas.Remove("ID_" + _Result.ToString());

                            foreach (FieldInfo _FI in _Type.GetFields()) {
                                foreach (Attribute CA_3 in _FI.GetCustomAttributes(true)) {
                                    DBField _DBField = CA_3 as DBField;
                                    if (_DBField != null) {
                                        // The break only leaves this field's attribute loop, so
                                        // every DBField's key is removed.
                                        _Datas.Remove(_Result.ToString() + "_" + _DBField.FiledName);
                                        break;
                                    }
                                }
                            }
                            _Flag = true;
                        }
                    }
                    if (_Flag) {
                        break;
                    }
                }
                // The table is saved even when nothing was removed.
                FileUtils.SaveHashTableToFile(_Datas, _DBTable.TableName);
            }
        }
    }

    /// <summary>
    /// Builds the entity through the constructor matching the runtime type of _ID, which loads the
    /// row or sets the key to 0.
    /// </summary>
    protected static Object GetEntityByID_ForBase(Type _Class, Object _ID)
    {
        Type[] _TP = { _ID.GetType() };
        Object[] _Objects = { _ID };
        Object _Object = _Class.GetConstructor(_TP).Invoke(_Objects);
        Object _Result = GetIDColumnValue(_Object);
        if (_Result is SByte || _Result is Byte || _Result is short || _Result is ushort || _Result is int || _Result is uint || _Result is long || _Result is ulong) {
            // An integer key below 1 counts as not found: GetEntityByID(7) with no "ID_7" entry
            // leaves ID at 0 and returns null, and a row stored with ID 0 is also reported as
            // missing.
            if (Convert.ToInt32(_Result) < 1) {
                return null;
            }
            return _Object;
        }
        // Non-integer keys are returned without a not-found check.
        return _Object;
    }

    /// <summary>
    /// Returns the value of the first public field carrying both IDField and DBField, or null when
    /// the class has no DBTable or no such field.
    /// </summary>
    public static Object GetIDColumnValue(Object _Object)
    {
        Type _Type = _Object.GetType();
        foreach (Attribute CA in _Type.GetCustomAttributes(true)) {
            DBTable _DBTable = CA as DBTable;
            if (_DBTable != null) {
                foreach (FieldInfo FI in _Type.GetFields()) {
                    foreach (Attribute CA_2 in FI.GetCustomAttributes(true)) {
                        IDField _IDField = CA_2 as IDField;
                        if (_IDField != null) {
                            foreach (Attribute CA_3 in FI.GetCustomAttributes(true)) {
                                DBField _DBField = CA_3 as DBField;
                                if (_DBField != null) {
                                    return FI.GetValue(_Object);
                                }
                            }
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns that same field's storage name from its DBField, or null under the same conditions
    /// as GetIDColumnValue.
    /// </summary>
    public static string GetIDColumnName(Type _ClassType)
    {
        foreach (Attribute A in _ClassType.GetCustomAttributes(true)) {
            DBTable _DBTable = A as DBTable;
            if (_DBTable != null) {
                foreach (FieldInfo FI in _ClassType.GetFields()) {
                    foreach (Attribute _A in FI.GetCustomAttributes(true)) {
                        IDField _IDField = _A as IDField;
                        if (_IDField != null) {
                            foreach (Attribute __A in FI.GetCustomAttributes(true)) {
                                DBField _DBField = __A as DBField;
                                if (_DBField != null) {
                                    return _DBField.FiledName;
                                }
                            }
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the DBTable name, including one inherited from a base class, or null when the type
    /// has none.
    /// </summary>
    public static string GetTableName(Type _ClassType)
    {
        foreach (Attribute A in _ClassType.GetCustomAttributes(true)) {
            DBTable _DBTable = A as DBTable;
            if (_DBTable != null) {
                return _DBTable.TableName;
            }
        }
        return null;
    }
}
