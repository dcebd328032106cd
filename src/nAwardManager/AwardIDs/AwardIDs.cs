/*
 * Holds the seven award IDs as static fields. Initialize must run before any award is constructed,
 * since each award passes one of these fields to its base constructor.
 */
using System.Collections.Generic;

namespace nAwardManager.AwardIDs
{
    public static class AwardIDs
    {
        public static cAwardID LordOfClimbAward;
        public static cAwardID KingOfFlipAward;
        public static cAwardID SeniorOfBackFlipAward;
        public static cAwardID SultanOfAirAward;
        public static cAwardID MasterOfPogoSticksAward;
        public static cAwardID HeeledAward;
        public static cAwardID ImmortalGhostAward;

        public static List<cAwardID> AwardIDList = null;

        public static void Initialize()
        {
            // The list is created first because each cAwardID constructor adds itself to it.
            // Calling Initialize again starts a fresh list of seven.
            AwardIDList = new List<cAwardID>();

            LordOfClimbAward = new cAwardID("LordOfClimb", 1);
            KingOfFlipAward = new cAwardID("KingOfFlip", 2);
            SeniorOfBackFlipAward = new cAwardID("SeniorOfBackFlip", 3);
            SultanOfAirAward = new cAwardID("SultanOfAir", 4);
            MasterOfPogoSticksAward = new cAwardID("MasterOfPogoSticks", 5);
            HeeledAward = new cAwardID("Heeled", 6);
            ImmortalGhostAward = new cAwardID("ImmortalGhost", 7);
        }
    }
}
