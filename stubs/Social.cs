// Stand-in for Unity's social API (UnityEngine.Social) and the Google Play Games sign-in plugin
// (GPGSocial). Plain replacement: sign-in is not available here, so it answers false.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }

    public class GPGSocial : ISocialPlatform, ILocalUser
    {
        public ILocalUser localUser
        {
            get { return this; }
        }

        public void Authenticate(Action<bool> callback)
        {
            callback(false);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static SocialPlatforms.ISocialPlatform Active { get; set; }

        public static SocialPlatforms.ILocalUser localUser
        {
            get { return Active.localUser; }
        }
    }
}
