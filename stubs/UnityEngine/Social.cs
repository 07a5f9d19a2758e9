// Stand-in for UnityEngine's Social and UnityEngine.SocialPlatforms (Unity isn't available here).
// Without a platform (Play Games' Activate sets Social.Active) the local user is not signed in.
namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    public class LocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }
        public void SetAuthenticated(bool value) => authenticated = value;
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        class NoPlatform : ISocialPlatform
        {
            public ILocalUser localUser { get; } = new SocialPlatforms.Impl.LocalUser();
        }

        static ISocialPlatform active;

        public static ISocialPlatform Active
        {
            get => active ??= new NoPlatform();
            set => active = value;
        }

        public static ILocalUser localUser => Active.localUser;
    }
}
