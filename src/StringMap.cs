/*
 * Holds the map strings and the character table that CreateMapManager reads cell by cell.
 */
using System.Collections.Generic;
using UnityEngine;
using static MapDataManager;

public class StringMap 
{
    /// <summary>
    /// '7' is the backslash mirror and '8' the slash mirror.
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

    /// <summary>
    /// Nothing in this class fills this dictionary, so it stays empty.
    /// </summary>
    public readonly Dictionary<char, GameObject> charToGameObject = new Dictionary<char, GameObject>();
    /// <summary>
    /// Each map is 7 strings of 11 characters, which matches MapDataManager's [7, 11] grid; each
    /// string is one row.
    /// </summary>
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

    /// <summary>
    /// A wall ring around a blank interior.
    /// </summary>
    public static readonly string[] copyMap = 
    {
        "11111111111",
        "10000000001",
        "10000000001",
        "10000000001",
        "10000000001",
        "10000000001",
        "11111111111"
    };


    /// <summary>
    /// Three '6' windows on row 0 make maxTargetCnt 3, so clearing needs three beams on targets in
    /// one pass. The 'A' and '9' border cells are the targets.
    /// </summary>
    public static readonly string[] map1 =
    {
        "16111616111",
        "10007000001",
        "A0000008271",
        "18000800071",
        "10700800009",
        "A0020007201",
        "11111111111"
    };
}
