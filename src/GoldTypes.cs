/*
 * Initialize fills four static coin kinds worth 5, 25, 100 and 500, each with a name, a value and
 * a prefab resource path.
 */
using UnityEngine;
public class GoldTypes
{
    static public cGoldType Gold_5;
    static public cGoldType Gold_25;
    static public cGoldType Gold_100;
    static public cGoldType Gold_500;
    public static void Initialize()
    {
        Gold_5 = new cGoldType("5", 5, "Prefabs/Golds/Gold_5");
        Gold_25 = new cGoldType("25", 25, "Prefabs/Golds/Gold_25");
        Gold_100 = new cGoldType("100", 100, "Prefabs/Golds/Gold_100");
        Gold_500 = new cGoldType("500", 500, "Prefabs/Golds/Gold_500");
    }
}
