using System;
using System.Collections.Generic;

/// <summary>
/// Reads values out of Facebook Graph results.
/// </summary>
public static class GraphUtil
{
    /// <summary>
    /// entry must be a Dictionary&lt;string,object&gt; with a "score" entry, as in a /scores result.
    /// </summary>
    public static int GetScoreFromEntry(object entry)
    {
        Dictionary<string, object> scoreEntry = (Dictionary<string, object>)entry;
        return Convert.ToInt32(scoreEntry["score"]);
    }
}
