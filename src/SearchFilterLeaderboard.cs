using UnityEngine;

/// <summary>
/// Simple search filter with paging and sorting support
/// </summary>
public class SearchFilterLeaderboard : SearchFilter
{
    /// <summary>
    /// Unset dates keep DateTime's default value, DateTime.MinValue.
    /// </summary>
    public System.DateTime dateStart;
    public System.DateTime dateEnd;
    public string url = string.Empty;
    public string statCode = string.Empty;
    public string rangeType = "all";
    public string username = string.Empty;
}
