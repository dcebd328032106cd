/*
 * Award for flips summed over saved statistics and the current run, paid in ghost driver gifts
 * equal to the level.
 */
using nAwardManager.AwardIDs;

public class cKingOfFlipAward : cBaseAward
{
    public cKingOfFlipAward()
        : base(AwardIDs.KingOfFlipAward, AwardType.GhostDriver)
    {

    }

    public override cAwardsEntity AddAward()
    {
        return cAwardsEntity.Add(AwardID.ID, AwardID.Name, 1, 50);
    }

    public override void Interpret()
    {
        if ((GameGraph.Statistics.TotalFlipCount + GameGraph.TotalFlipCount) >= AwardsEntity.TargetValue)
        {
            // Uses the level before the increment: at level 1 and target 50, reaching 50 flips
            // grants 1 gift, then sets level 2 and target 100. A larger total still rises only one
            // level per call.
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
        return (int)AwardsEntity.AwardLevel;
    }

    public override int GetPercent()
    {
        // Counts saved flips only.
        return (int)((double)GameGraph.Statistics.TotalFlipCount / (double)AwardsEntity.TargetValue * 100);
    }
}
