using UnityEngine;

/// <summary>
/// Simple search filter with paging and sorting support
/// </summary>
public class SearchFilter
{
    /// <summary>
    /// The defaults request page 1 with 25 entries per page.
    /// </summary>
    public int page = 1;
    public int pageSize = 25;
    public string sortBy = string.Empty;
    public string sortDirection = string.Empty;
    public string filter = string.Empty;
}
