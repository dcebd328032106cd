/*
 * Keeps one factory for each player car in a static list and finds a factory by its numeric car
 * ID. Each factory's constructor reads its CarIDs value and builds its car data straight away, so
 * CarIDs.Initialize has to run before Initialize. Lookups walk the list in the order the factories
 * were added and return the first one whose CarID.ID matches, or null when none does.
 */
using UnityEngine;

using System.Collections.Generic;

public static class CarFactoryGraph
{
    public static List<cBasePlayerFactory> CarFactories;

    public static void Initialize()
    {
        CarFactories = new List<cBasePlayerFactory>();
        // Calling Initialize again throws away the old list and builds new factories, and each of
        // them runs CreateCarData again.
        CreateCarFactories();
    }

    public static void CreateCarFactories()
    {
        cBasePlayerFactory CarFactory = new Jeep_PlayerFactory();
        CarFactories.Add(CarFactory);

        CarFactory = new Tank1_PlayerFactory();
        CarFactories.Add(CarFactory);

        CarFactory = new RacingCar1_PlayerFactory();
        CarFactories.Add(CarFactory);

        CarFactory = new Payton_PlayerFactory();
        CarFactories.Add(CarFactory);

        CarFactory = new GhostMotor_PlayerFactory();
        CarFactories.Add(CarFactory);
    }


    /// <summary>
    /// Both overloads compare only the numeric ID and ignore the cTypeID name; with IDs 1 to 5
    /// added in that order, ID 3 matches the third entry, RacingCar1.
    /// </summary>
    public static cBasePlayerFactory GetFactoryByID(cTypeID _CarID)
    {
        for (int Index = 0; Index < CarFactories.Count; Index++)
        {
            if (CarFactories[Index].CarID.ID == _CarID.ID)
                return CarFactories[Index];
        }

        return null;
    }

    public static cBasePlayerFactory GetFactoryByID(int _ID)
    {
        for (int Index = 0; Index < CarFactories.Count; Index++)
        {
            if (CarFactories[Index].CarID.ID == _ID)
                return CarFactories[Index];
        }

        return null;
    }
}
