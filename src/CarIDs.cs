/// <summary>
/// Gives each player car a cTypeID holding a numeric ID from 1 to 5 and a name. The fields stay
/// unassigned until Initialize runs, so it has to come before CarFactoryGraph.Initialize.
/// </summary>
public struct CarIDs
{
    public static cTypeID Jeep;

    public static cTypeID RacingCar1;

    public static cTypeID Tank1;

    public static cTypeID Payton;

    public static cTypeID GhostMotor;
    public static void Initialize()
    {
        Jeep = new cTypeID(1, "Jeep");
        Tank1 = new cTypeID(2, "Tank1");
        RacingCar1 = new cTypeID(3, "RacingCar1");
        Payton = new cTypeID(4, "Payton");
        GhostMotor = new cTypeID(5, "GhostMotor");
    }
}
