/*
 * Holds clan search results in one list per search type, indexed by the enum value cast to int.
 * Call SetLastSearchType before a server clan list arrives; RefreshResult then replaces that
 * type's list, which is the byName list if no type was ever set.
 */
using System.Collections.Generic;
using Message;

/// <summary>
///clan搜索时存储的临时数据
/// </summary>
public class ClanSearchBuffer
{
    public enum SearchPlayerType
    {
        byName     = 0,
        random     = 1
    }

	private SearchPlayerType _lastSearchType;

    /// <summary>
    /// Slot order must match the enum values: index 0 is byName, index 1 is random.
    /// </summary>
    private List<ClanInfoMacro>[] _results = new List<ClanInfoMacro>[]
    {
        new List<ClanInfoMacro>(),     //搜索的结果
        new List<ClanInfoMacro>(),   //样本空间
    };

    public ClanSearchBuffer()
    {

    }

    public List<ClanInfoMacro> GetLastResult(SearchPlayerType type)
    {
        return _results[(int)type];
    }

    public void CleanResult(SearchPlayerType type)
    {
        _results[(int)type].Clear();
    }

    public void CleanAll()
    {
        foreach (var v in _results)
        {
            v.Clear();
        }
    }

    public void SetLastSearchType(SearchPlayerType type)
    {
        _lastSearchType = type;
    }
    public void RefreshResult(GcClanList msg)
    {
        var result = _results[(int)_lastSearchType];
        result.Clear();
        foreach (var v in msg.ClanList)
            result.Add(v);
    }
}
