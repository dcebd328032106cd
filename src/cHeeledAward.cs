/*
 * Award for gold taken across saved statistics and the current run, paid in thorny wheel gifts
 * equal to the level before it rises.
 */
using nAwardManager.AwardIDs;

public class cHeeledAward : cBaseAward
{
    public cHeeledAward()
        : base(AwardIDs.HeeledAward, AwardType.ThornyWheel)
    {

    }

    public override cAwardsEntity AddAward()
    {
        return cAwardsEntity.Add(AwardID.ID, AwardID.Name, 1, 500000);
    }

    public override void Interpret()
    {
        if ((GameGraph.Statistics.TakenGold + GameGraph.TakenGold) >= AwardsEntity.TargetValue)
        {
            // AwardCount is read before the level rises: at level 2 and target 1000000, this
            // grants 2 gifts, then sets level 3 and target 2000000. Only one level passes per
            // call.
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
        // Counts saved gold only, truncated and not capped: 750000 of 500000 gives 150.
        return (int)((double)GameGraph.Statistics.TakenGold / (double)AwardsEntity.TargetValue * 100);
    }
}
