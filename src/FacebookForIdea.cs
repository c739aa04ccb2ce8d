using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

/// <summary>
/// The Facebook calls of the game; the SDK must be initialised and, for the Graph calls, logged in.
/// </summary>
public static class FacebookForIdea
{
    public static bool IsLogin()
    {
        return FB.IsLoggedIn;
    }

    /// <summary>
    /// Posts the score to the player's scores; callback may be null.
    /// </summary>
    public static void PostScore(int score, FacebookDelegate<IGraphResult> callback)
    {
        Dictionary<string, string> scoreData = new Dictionary<string, string>();
        scoreData["score"] = score.ToString();
        FB.API("/me/scores", HttpMethod.POST, callback, scoreData);
    }

    /// <summary>
    /// Loads the 160x160 profile picture of the user with this id; callback gets null on error.
    /// </summary>
    public static void LoadFriendImgFromID(string id, Action<Texture2D> callback)
    {
        FB.API("/" + id + "/picture?width=160&height=160", HttpMethod.GET, delegate(IGraphResult result)
        {
            if (!string.IsNullOrEmpty(result.Error))
            {
                callback(null);
                return;
            }
            callback(result.Texture);
        });
    }
}
