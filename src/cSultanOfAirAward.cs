/*
 * Award for TotalAirPrice summed over saved statistics and the current run, paid in replacement
 * fuel gifts equal to the level before it rises.
 */
using nAwardManager.AwardIDs;

public class cSultanOfAirAward : cBaseAward
{
    public cSultanOfAirAward()
        : base(AwardIDs.SultanOfAirAward, AwardType.ReplacementFuel)
    {
    }

    public override cAwardsEntity AddAward()
    {
        return cAwardsEntity.Add(AwardID.ID, AwardID.Name, 1, 100000);
    }

    public override void Interpret()
    {
        if ((GameGraph.Statistics.TotalAirPrice + GameGraph.TotalAirPrice) >= AwardsEntity.TargetValue)
        {
            // At level 1 and target 100000, this grants 1 gift, then sets level 2 and target
            // 200000. The target doubles each time, one level per call.
            int Temp_Count = AwardCount();
            GameGraph.Setting.ReplacementFuelGift += Temp_Count;
            AwardsEntity.AwardLevel++;
            AwardsEntity.TargetValue = AwardsEntity.TargetValue * 2;
            AwardsEntity.Save();
            GameGraph.Setting.Save();

            GameMessage.Show("+" + Temp_Count, GameMessageType.ReplacementFuel, LanguageManager.GetWordValue(AwardID.Name) + "\n" + LanguageManager.GetWordValue("Level") + " " + AwardsEntity.AwardLevel, 2f);
        }
    }

    public override int AwardCount()
    {
        return (int)AwardsEntity.AwardLevel;
    }

    public override int GetPercent()
    {
        // Uses the saved value alone.
        return (int)((double)GameGraph.Statistics.TotalAirPrice / (double)AwardsEntity.TargetValue * 100);
    }
}
