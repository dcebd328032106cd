/// <summary>
/// One line of a mission: a target, the last run's value of the same name, and the Mission_ word
/// that describes it.
/// </summary>
public struct tMissionString
{
    public string WordCode;
    public long Target;
    public long Value;

    public tMissionString(string _WordCode, long _Target, long _Value)
    {
        WordCode = _WordCode;
        Target = _Target;
        Value = _Value;
    }

    /// <summary>
    /// Met when the last run reached the target.
    /// </summary>
    public bool Complate
    {
        get { return Value >= Target; }
    }

    /// <summary>
    /// E.g. "You must collect 500 gold in single game" and, on the next line, "Remaining : 180"
    /// after a run of 320 gold, or "Complate" once met.
    /// </summary>
    public string Info()
    {
        string __Text = string.Format(LanguageManager.GetWordValue(WordCode), Target);
        if (Complate)
        {
            return __Text + "\n" + LanguageManager.GetWordValue("Complate");
        }
        return __Text + "\n" + LanguageManager.GetWordValue("Remaining") + " : " + (Target - Value);
    }
}
