/*
 * Turns a prop id string into a new prop instance, so the use counters of each prop start fresh.
 * The ids "1001" to "1008" map to GoBack, AddTime, Clean, Move, TimeReflux, Hammer, Bomb and
 * ScoreUp in that order.
 */
using System.Collections.Generic;

public class PropFactory
{
    private static Dictionary<string, int> ei;

    /// <summary>
    /// Matching is exact on the string, so "1001" works but "1001 " or a numeric form does not. Any
    /// unmatched id, including an empty string, returns null, so callers must check the result
    /// before use.
    /// </summary>
    public static BaseProp CreateProp(string propId)
    {
        BaseProp prop = null;

        switch (propId)
        {
            case "1001":
                prop = new GoBackProp();
                break;
            case "1002":
                prop = new AddTimeProp();
                break;
            case "1003":
                prop = new CleanProp();
                break;
            case "1004":
                prop = new MoveProp();
                break;
            case "1005":
                prop = new TimeRefluxProp();
                break;
            case "1006":
                prop = new HammerProp();
                break;
            case "1007":
                prop = new BombProp();
                break;
            case "1008":
                prop = new ScoreUpProp();
                break;
            default:
                break;

        }

        return prop;
    }


}
