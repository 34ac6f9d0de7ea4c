using System.Collections.Generic;

// マップ文字列からユニットコードへの変換表と仮マップ
// key : マップ上の文字
// value : 対応するユニットコード
public class StringMapK {
    /// <summary>
    /// Keys are case-sensitive and cover only '0'-'9' and 'A'-'C'; any other character in a map row
    /// has no entry, so looking it up with the indexer throws KeyNotFoundException.
    /// </summary>
    public static readonly Dictionary<char, MapDataManager.UNIT_CODE> charToCode = new Dictionary<char, MapDataManager.UNIT_CODE>()
    {
        {'0',MapDataManager.UNIT_CODE.IS_BLANK},
        { '1',MapDataManager.UNIT_CODE.WALL},
        { '2',MapDataManager.UNIT_CODE.DESTRUCTBLE},
        { '3',MapDataManager.UNIT_CODE.WINDOW_LEFT},
        { '4',MapDataManager.UNIT_CODE.WINDOW_RIGHT},
        { '5',MapDataManager.UNIT_CODE.WINDOW_UP},
        { '6',MapDataManager.UNIT_CODE.WINDOW_DOWN},
        { '7',MapDataManager.UNIT_CODE.MIRROR_BACKSRASH},
        { '8',MapDataManager.UNIT_CODE.MIRROR_SRASH},
        { '9',MapDataManager.UNIT_CODE.TARGET_LEFT},
        { 'A',MapDataManager.UNIT_CODE.TARGET_RIGHT},
        { 'B',MapDataManager.UNIT_CODE.TARGET_UP},
        { 'C',MapDataManager.UNIT_CODE.TARGET_DOWN}
    };

    /// <summary>
    /// Seven rows of eleven characters each, every character a charToCode key; the border is walls
    /// except the '6' and 'A' cells, so equal row lengths keep the grid rectangular.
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
