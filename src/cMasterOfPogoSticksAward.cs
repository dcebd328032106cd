/*
 * Award for TotalAirTimeCount summed over saved statistics and the current run, paid in keys equal
 * to the level before it rises.
 */
using nAwardManager.AwardIDs;

public class cMasterOfPogoSticksAward : cBaseAward
{
    public cMasterOfPogoSticksAward()
        : base(AwardIDs.MasterOfPogoSticksAward, AwardType.Key)
    {
    }

    public override cAwardsEntity AddAward()
    {
        return cAwardsEntity.Add(AwardID.ID, AwardID.Name, 1, 5000);
    }

    public override void Interpret()
    {
        if ((GameGraph.Statistics.TotalAirTimeCount + GameGraph.TotalAirTimeCount) >= AwardsEntity.TargetValue)
        {
            // At level 1 and target 5000, this adds 1 key, then sets level 2 and target 10000. A
            // total past several targets still advances only one level per call.
            int Temp_Count = AwardCount();
            GameGraph.Setting.KeyCount += Temp_Count;
            AwardsEntity.AwardLevel++;
            AwardsEntity.TargetValue = AwardsEntity.TargetValue * 2;
            AwardsEntity.Save();
            GameGraph.Setting.Save();

            // Updates the key text on the entry screen, if shown, after KeyCount has changed.
            KeyTextInEnterance.RefreshText();

            GameMessage.Show("+" + Temp_Count, GameMessageType.Key, LanguageManager.GetWordValue(AwardID.Name) + "\n" + LanguageManager.GetWordValue("Level") + " " + AwardsEntity.AwardLevel, 2f);
        }
    }

    public override int AwardCount()
    {
        return (int)AwardsEntity.AwardLevel;
    }

    public override int GetPercent()
    {
        // Counts only the saved value and truncates, so 2499 of 5000 gives 49.
        return (int)((double)GameGraph.Statistics.TotalAirTimeCount / (double)AwardsEntity.TargetValue * 100);
    }
}
