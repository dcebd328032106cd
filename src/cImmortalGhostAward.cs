/*
 * Award for keys used, read from saved statistics only, paid in ghost driver gifts at five per
 * level.
 */
using nAwardManager.AwardIDs;

public class cImmortalGhostAward : cBaseAward
{
    public cImmortalGhostAward()
        : base(AwardIDs.ImmortalGhostAward, AwardType.GhostDriver)
    {

    }

    public override cAwardsEntity AddAward()
    {
        return cAwardsEntity.Add(AwardID.ID, AwardID.Name, 1, 100);
    }

    public override void Interpret()
    {
        if (GameGraph.Statistics.UsedKeyCount >= AwardsEntity.TargetValue)
        {
            // At level 2 and target 200, reaching 200 grants 10 gifts, then sets level 3 and
            // target 400.
            int Temp_Count = AwardCount();
            GameGraph.Setting.GhostDriverGift += Temp_Count;
            AwardsEntity.AwardLevel++;
            AwardsEntity.TargetValue = AwardsEntity.TargetValue * 2;
            AwardsEntity.Save();
            GameGraph.Setting.Save();

            GameMessage.Show("+" + Temp_Count, GameMessageType.GhostDriver, LanguageManager.GetWordValue(AwardID.Name) + "\n" + LanguageManager.GetWordValue("Level") + " " + AwardsEntity.AwardLevel, 2f);

        }
    }

    public override int AwardCount()
    {
        return (int)AwardsEntity.AwardLevel * 5;
    }

    public override int GetPercent()
    {
        // Truncated to an int and not capped, so 250 of 200 gives 125.
        return (int)((double)GameGraph.Statistics.UsedKeyCount / (double)AwardsEntity.TargetValue * 100);
    }
}
