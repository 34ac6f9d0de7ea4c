using System.Collections.Generic;
using UnityEngine;
using static MapDataManager;

/// <summary>
/// Standalone copy of StringMap's character table and kariMap, used by CreateMapManagerK.
/// </summary>
public class StringMapK
{
    /// <summary>
    /// Same mapping as StringMap: '7' is the backslash mirror, '8' the slash.
    /// </summary>
    public static readonly Dictionary<char, UNIT_CODE> charToCode = new Dictionary<char, UNIT_CODE>
    {
        {'0', UNIT_CODE.IS_BLANK},
        {'1', UNIT_CODE.WALL},
        {'2', UNIT_CODE.DESTRUCTBLE},
        {'3', UNIT_CODE.WINDOW_LEFT},
        {'4', UNIT_CODE.WINDOW_RIGHT},
        {'5', UNIT_CODE.WINDOW_UP},
        {'6', UNIT_CODE.WINDOW_DOWN},
        {'7', UNIT_CODE.MIRROR_BACKSRASH},
        {'8', UNIT_CODE.MIRROR_SRASH},
        {'9', UNIT_CODE.TARGET_LEFT},
        {'A', UNIT_CODE.TARGET_RIGHT},
        {'B', UNIT_CODE.TARGET_UP},
        {'C', UNIT_CODE.TARGET_DOWN}
    };

    public readonly Dictionary<char, GameObject> charToGameObject = new Dictionary<char, GameObject>();
    public static readonly string[] kariMap =
    {
        "11C11111611" ,
        "11070000009" ,
        "10000000001" ,
        "18800200771" ,
        "17000000081" ,
        "10000000001" ,
        "11151111111"
    };
}
