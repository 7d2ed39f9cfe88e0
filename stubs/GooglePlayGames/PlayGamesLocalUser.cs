// Stand-in for Google Play Games' sign-in service (GooglePlayGames.BasicApi): the device's player,
// signed in at once on the caller's thread, with no network.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; set; }
        public string userName { get { return authenticated ? "Player" : ""; } }
        public string id { get { return authenticated ? "local" : ""; } }
        public IUserProfile[] friends { get; } = new IUserProfile[0];

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback?.Invoke(true);
        }
    }
}
