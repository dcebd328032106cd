/*
 * Keeps the list of ground factories and finds one by numeric ID. Initialize builds a fresh list
 * holding one Land and one Road factory, whose constructors read GroundIDs, so those IDs need to
 * be set first. Both lookups scan in order and return the first factory whose GroundID.ID matches,
 * or null.
 */
using System.Collections.Generic;
using UnityEngine;

public static class GroundFactoryGraph
{
    public static List<cBaseGroundFactory> GroundFactories;
    public static void Initialize()
    {
        GroundFactories = new List<cBaseGroundFactory>();
        CreateGroundFactories();
    }
    /// <summary>
    /// Appends without clearing, so a second call adds duplicates that the lookups never reach.
    /// </summary>
    public static void CreateGroundFactories()
    {
        cBaseGroundFactory _GroundFactory = new Land_GroundFactory();
        GroundFactories.Add(_GroundFactory);
        _GroundFactory = new Road_GroundFactory();
        GroundFactories.Add(_GroundFactory);
    }
    public static cBaseGroundFactory GetFactoryByID(cTypeID _GroundID)
    {
        for (int i = 0; i < GroundFactories.Count; i++)
        {
            if (GroundFactories[i].GroundID.ID == _GroundID.ID)
            {
                return GroundFactories[i];
            }
        }
        return null;
    }

    public static cBaseGroundFactory GetFactoryByID(int _ID)
    {
        for (int i = 0; i < GroundFactories.Count; i++)
        {
            if (GroundFactories[i].GroundID.ID == _ID)
            {
                return GroundFactories[i];
            }
        }
        return null;
    }
}
