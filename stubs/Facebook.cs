// Stand-in for the Facebook SDK (Facebook.Unity), the sign-in service: the project has no login,
// so FB.IsLoggedIn is false and Graph calls fail, except a picture request, which gets a blank
// 160x160 texture.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);

    public enum HttpMethod
    {
        GET,
        POST
    }

    public interface IGraphResult
    {
        string Error { get; }
        Texture2D Texture { get; }
    }

    public static class FB
    {
        public static bool IsLoggedIn
        {
            get { return false; }
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            var result = new GraphResult();
            if (method == HttpMethod.GET && query.Contains("/picture"))
            {
                result.Texture = new Texture2D(160, 160);
            }
            else
            {
                result.Error = "Not logged in";
            }
            if (callback != null)
            {
                callback(result);
            }
        }

        private sealed class GraphResult : IGraphResult
        {
            public string Error { get; set; }
            public Texture2D Texture { get; set; }
        }
    }
}
