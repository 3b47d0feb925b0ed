// Stand-in for the Google Play Games plug-in, a sign-in service: Activate does nothing, so Social stays on the
// engine's local platform (stubs/UnityEngine/Platform.cs).
namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static void Activate()
        {
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    /// <summary>Named by a using in SkinCoinCondition; nothing of it is called.</summary>
    public class PlayGamesClientConfiguration
    {
    }
}
