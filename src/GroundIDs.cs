    /// <summary>
    /// Holds the two ground IDs; Initialize sets Land to 1 and Road to 2.
    /// </summary>
    public struct GroundIDs
    {
        static public cTypeID Land;
        static public cTypeID Road;
        public static void Initialize()
        {
            Land = new cTypeID(1, "Land");
            Road = new cTypeID(2, "Road");
        }
    }
