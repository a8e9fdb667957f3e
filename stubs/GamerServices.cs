// Stands in for Microsoft.Xna.Framework.GamerServices (XNA 3.1), which MonoGame does not have:
// the Xbox Live guide, sign-in and the marketplace. Live and the marketplace are never reached,
// so the game always runs as a trial: Guide.IsTrialMode starts true and nothing the game calls
// changes it. Only the test assembly (OldSpace.Tests) may set it, through the internal setter.
// Sign-in is local only: a profile named after the machine's user goes on the first pane.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.Storage;

[assembly: InternalsVisibleTo("OldSpace.Tests")]

namespace Microsoft.Xna.Framework.GamerServices
{
    // Game1 adds one to Components. There is no guide to pump, so it does nothing.
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }

    public static class Guide
    {
        // The game is unpaid and stays so; only tests set it (internal, see InternalsVisibleTo).
        public static bool IsTrialMode { get; internal set; } = true;

        // No guide overlay is ever shown: every call below completes at once.
        public static bool IsVisible
        {
            get { return false; }
        }

        // Picks the local storage device at once: the result is already completed and the
        // callback, if any, is called before this returns.
        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            TaskCompletionSource<StorageDevice> selection = new TaskCompletionSource<StorageDevice>(state);
            selection.SetResult(new StorageDevice());
            if (callback != null)
            {
                callback(selection.Task);
            }
            return selection.Task;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return ((Task<StorageDevice>)result).Result;
        }

        // Live cannot be reached: an online-only sign-in signs nobody in. Otherwise a local
        // profile named after the machine's user is signed in on the first pane, once.
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            if (onlineOnly)
            {
                return;
            }
            if (Gamer.SignedInGamers[PlayerIndex.One] == null)
            {
                Gamer.SignedInGamers.Add(new SignedInGamer(PlayerIndex.One, Environment.UserName));
            }
        }

        // There is no marketplace: nothing is bought and the game stays a trial.
        public static void ShowMarketplace(PlayerIndex player)
        {
        }
    }

    public abstract class Gamer
    {
        private static SignedInGamerCollection signedInGamers = new SignedInGamerCollection();

        private string gamertag;

        protected Gamer(string gamertag)
        {
            this.gamertag = gamertag;
        }

        public static SignedInGamerCollection SignedInGamers
        {
            get { return signedInGamers; }
        }

        public string Gamertag
        {
            get { return gamertag; }
        }
    }

    // A local profile: never signed in to Live.
    public class SignedInGamer : Gamer
    {
        private PlayerIndex playerIndex;

        internal SignedInGamer(PlayerIndex playerIndex, string gamertag)
            : base(gamertag)
        {
            this.playerIndex = playerIndex;
        }

        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }

        public bool IsSignedInToLive
        {
            get { return false; }
        }
    }

    // Callers walk it by position (Count, [int]) and look a player up by pane ([PlayerIndex]),
    // which gives null when nobody is signed in on that pane.
    public class SignedInGamerCollection
    {
        private List<SignedInGamer> gamers = new List<SignedInGamer>();

        internal SignedInGamerCollection()
        {
        }

        public int Count
        {
            get { return gamers.Count; }
        }

        public SignedInGamer this[int index]
        {
            get { return gamers[index]; }
        }

        public SignedInGamer this[PlayerIndex playerIndex]
        {
            get
            {
                for (int i = 0; i < gamers.Count; i++)
                {
                    if (gamers[i].PlayerIndex == playerIndex)
                    {
                        return gamers[i];
                    }
                }
                return null;
            }
        }

        internal void Add(SignedInGamer gamer)
        {
            gamers.Add(gamer);
        }
    }
}
