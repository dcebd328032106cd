/// <summary>
/// Number and name of a car or a ground. Lookups compare ID; Name is the language key and the
/// image name.
/// </summary>
public class cTypeID
{
    public int ID;
    public string Name;

    public cTypeID(int _ID, string _Name)
    {
        ID = _ID;
        Name = _Name;
    }
}
