/*
 * A named award ID that adds itself to AwardIDs.AwardIDList when created.
 */
namespace nAwardManager.AwardIDs
{
    public class cAwardID
    {
        public string Name;
        public int ID;

        public cAwardID(string _Name, int _ID)
        {
            Name = _Name;
            ID = _ID;

            AwardIDs.AwardIDList.Add(this);
        }
    }
}
