using System.Collections.Generic;
using UnityEngine;
using static MapDataManager;

// マップ文字列からユニットコードへの変換表と仮マップ
// key : マップ上の文字
// value : 対応するユニットコード
/// <summary>
/// Standalone copy of StringMap's character table, with its own kariMap, used by CreateMapManagerK.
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
    /// <summary>
    /// Seven rows of eleven characters each, every character a charToCode key; the border is walls
    /// except the '6', '9' and 'A' cells, so equal row lengths keep the grid rectangular.
    /// </summary>
    public static readonly string[] kariMap = new string[]
    {
        "11161116111",
        "10000000001",
        "10707000809",
        "10070020701",
        "A0008207801",
        "10800000701",
        "11111111111",
    };
}
