/*
 * Base for awards: the constructor loads the saved entity for the award ID and deletes it first in
 * debug mode. When the entity is missing, it creates one through the subclass's AddAward.
 */
using nAwardManager.AwardIDs;

public abstract class cBaseAward
{
    public cAwardsEntity AwardsEntity;
    public cAwardID AwardID;

    public AwardType mAwardType;

    public abstract cAwardsEntity AddAward();
    public abstract int AwardCount();
    public abstract int GetPercent();
    public abstract void Interpret();

    public cBaseAward(cAwardID _AwardID, AwardType _AwardType)
    {
        AwardID = _AwardID;
        mAwardType = _AwardType;

        AwardsEntity = cAwardsEntity.GetEntityByID(_AwardID.ID);

        #region DebugMode
        if (GameGraph.DebugMode && AwardsEntity != null)
        {
            AwardsEntity.Delete();
            AwardsEntity = null;
        }
        #endregion

        if (AwardsEntity == null)
        {
            // AddAward runs before the subclass constructor body, so it relies on AwardID, which
            // is set above.
            AwardsEntity = AddAward();
        }
    }
}
