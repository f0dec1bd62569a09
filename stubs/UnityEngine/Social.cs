// Stand-in for Unity's Social API: Social passes the calls on to the active platform, which a plug-in
// (here the Google Play Games stand-in) sets. UnityEngine.SocialPlatforms holds the platform's interfaces.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void ReportScore(long score, string board, Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active;

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }
    }
}
