/*
 * Award for back flips summed over saved statistics and the current run, paid in thorny wheel
 * gifts equal to the level before it rises.
 */
using nAwardManager.AwardIDs;


public class cSeniorOfBackFlipAward : cBaseAward
{
    public cSeniorOfBackFlipAward()
        : base(AwardIDs.SeniorOfBackFlipAward, AwardType.ThornyWheel)
    {

    }

    public override cAwardsEntity AddAward()
    {
        return cAwardsEntity.Add(AwardID.ID, AwardID.Name, 1, 50);
    }

    public override void Interpret()
    {
        if ((GameGraph.Statistics.TotalBackFlipCount + GameGraph.TotalBackFlipCount) >= AwardsEntity.TargetValue)
        {
            // At level 2 and target 100, reaching 100 grants 2 gifts, then sets level 3 and target
            // 200. Only one level passes per call.
            int Temp_Count = AwardCount();
            GameGraph.Setting.ThornyWheelGift += Temp_Count;
            AwardsEntity.AwardLevel++;
            AwardsEntity.TargetValue = AwardsEntity.TargetValue * 2;
            AwardsEntity.Save();
            GameGraph.Setting.Save();

            GameMessage.Show("+" + Temp_Count, GameMessageType.ThornyWheel, LanguageManager.GetWordValue(AwardID.Name) + "\n" + LanguageManager.GetWordValue("Level") + " " + AwardsEntity.AwardLevel, 2f);

        }
    }

    public override int AwardCount()
    {
        return (int)AwardsEntity.AwardLevel;
    }

    public override int GetPercent()
    {
        // Counts saved back flips only; truncated and not capped at 100.
        return (int)((double)GameGraph.Statistics.TotalBackFlipCount / (double)AwardsEntity.TargetValue * 100);
    }
}
