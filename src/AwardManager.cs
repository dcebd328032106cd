/*
 * Keeps one static list of award objects and, once this component starts, calls Interpret on each
 * award every five seconds. Initialize must run before the first tick, since Interpret reads
 * AwardList, which stays null until then.
 */
using UnityEngine;
using Newtonsoft.Json;
using nAwardManager.AwardIDs;
using System.Collections.Generic;
public class AwardManager : MonoBehaviour
{
    public AwardManager() {}
    
    public static List<cBaseAward>AwardList = null;

    void Start() 
    {
        // One coroutine, started once, runs Interpret once every five seconds.
        StartCoroutine(Update_Coroutine());
    }

    System.Collections.IEnumerator Update_Coroutine() 
    {
        while (true)
        {
            // The wait comes before the call, so the first Interpret runs five seconds after
            // Start, not at once.
            yield return new WaitForSeconds(5f);

            Interpret();
        }
    }

    public static void Initialize() 
    {
        // Each call replaces the list, so calling Initialize twice doesn't duplicate awards.
        AwardList = new List<cBaseAward>();

        nAwardManager.AwardIDs.AwardIDs.Initialize();

        LoadAwards();
    }

    /// <summary>
    /// The order added here is the order in which awards are interpreted each tick.
    /// </summary>
    private static void LoadAwards() {
        cBaseAward award_1 = new cLordOfClimbAward();
        AwardList.Add(award_1);
        
        cBaseAward award_2 = new cKingOfFlipAward();
        AwardList.Add(award_2);
        
        cBaseAward award_3 = new cSeniorOfBackFlipAward();
        AwardList.Add(award_3);

        cBaseAward award_5 = new cSultanOfAirAward();
        AwardList.Add(award_5);

        cBaseAward award_7 = new cMasterOfPogoSticksAward();
        AwardList.Add(award_7);

        cBaseAward award_12 = new cHeeledAward();
        AwardList.Add(award_12);

        cBaseAward award_15 = new cImmortalGhostAward();
        AwardList.Add(award_15);

    }

    public static void Interpret() 
    {
        for (int i = 0; i < AwardList.Count; i++) {
            AwardList[i].Interpret();
        }
    }

}
