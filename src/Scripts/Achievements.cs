/*
 * Holds achievement ids as static tables. Each For* array lists tiered ids, and its *Required
 * array gives the threshold for the id at the same index; every pair shown has equal lengths,
 * which this index pairing depends on. The const strings are single achievements with no tiers.
 * Example: ForDragon[2], "artifact03", pairs with DragonRequired[2], which is 50.
 */
using UnityEngine;

public class Achievements : object
{//업적을 설명한다.

    public static string[] ForDragon = new string[4]
    {
        "artifact01"
        ,
        "artifact02"
        ,
        "artifact03"
        ,
          "artifact04"
    };

    /// <summary>
    /// Thresholds rise with the tier index: 1, 10, 50, 100.
    /// </summary>
    public static int[] DragonRequired = new int[4]
    {
        1
        ,
        10
        ,
        50
        ,
        100
    };

    public static string[] ForArtifact = new string[2]
    {
        "artifact05"
        ,
        "artifact06"
    };

    public static int[] ArtifactRequired = new int[2]
    {
        10
        ,
        20
    };

    /// <summary>
    /// A single achievement with no threshold table of its own.
    /// </summary>
    public const string ArtifactMaster = "artifact07";

    public static string[] ForOption = new string[3]
    {
        "artifact08"
        ,
        "artifact09"
        ,
        "artifact10"
    };

    /// <summary>
    /// Paired by index with ForOption: 1, 10 and 50.
    /// </summary>
    public static int[] OptionRequired = new int[3]
    {
        1
        ,
        10
        ,
        50
    };

    public const string ItsBeginning = "artifact11";
    public const string MeetPrincess = "artifact12";

    public static string[] ForMagic = new string[3]
    {
        "artifact13"
        ,
        "artifact14"
        ,
        "artifact15"
    };

    public static int[] MagicRequired = new int[3]
    {
        10
        ,
        50
        ,
        100
    };

    public static string[] ForAir = new string[3]
    {
        "artifact16"
        ,
        "artifact17"
        ,
        "artifact18"
    };

    public static int[] AirRequired = new int[3]
    {
        5
        ,
        10
        ,
        20
    };

    public static string[] ForKill = new string[3]
    {
        "artifact19"
        ,
        "artifact20"
        ,
        "artifact21"
    };

    public static int[] KillRequired = new int[3]
    {
        5
        ,
        10
        ,
        20
    };

    public const string Pacifist = "artifact22";
    public const string GoldStone = "artifact23";

    /// <summary>
    /// Paired with AngelRequired, which holds 5 and 10; AngelStone below is a separate untiered id.
    /// </summary>
    public static string[] ForAngel = new string[2]
    {
        "artifact24"
        ,
        "artifact25"
    };

    public static int[] AngelRequired = new int[2]
    {
        5
        ,
        10
    };

    public const string AngelStone = "artifact26";

    public static string[] ForCandle = new string[3]
    {
        "artifact27"
        ,
        "artifact28"
        ,
        "artifact29"
    };

    /// <summary>
    /// Paired by index with ForCandle: 1, 10 and 20.
    /// </summary>
    public static int[] CandleRequired = new int[3]
    {
        1
        ,
        10
        ,
        20
    };

    public const string NotAfraid = "artifact30";
}
