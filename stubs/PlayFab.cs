// Stand-in for PlayFab's Unity client: the game server can't be had here, so this keeps the title's players in memory.
using System;
using System.Collections.Generic;
using PlayFab.ClientModels;

namespace PlayFab
{
    public static class PlayFabSettings { public static string TitleId; }

    /// <summary>
    /// Only three codes, where PlayFab's enum has many more.
    /// </summary>
    public enum PlayFabErrorCode { AccountNotFound, NotAuthenticated, InvalidVirtualCurrency }

    /// <summary>
    /// Carries only the code, where PlayFab's error also has fields such as a message.
    /// </summary>
    public class PlayFabError { public PlayFabErrorCode Error; }

    public static class PlayFabClientAPI
    {
        class Player { public string DisplayName; public Dictionary<string, int> Balances; }

        static readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
        static Player signedIn;

        // The sign-in of the authentication scene, outside this code: keeps the player with its balances
        // of the title's currencies, coins (CO), stamina (ST), clicky points (CP) and rate points (RP).
        public static void SignIn(string playFabId, string displayName, int coins, int stamina, int clickyPoints, int ratePoints) {
            signedIn = players[playFabId] = new Player {
                DisplayName = displayName,
                Balances = new Dictionary<string, int> { { "CO", coins }, { "ST", stamina }, { "CP", clickyPoints }, { "RP", ratePoints } }
            };
        }

        public static void AddUserVirtualCurrency(AddUserVirtualCurrencyRequest request, Action<ModifyUserVirtualCurrencyResult> resultCallback, Action<PlayFabError> errorCallback) {
            Modify(request.VirtualCurrency, request.Amount, resultCallback, errorCallback);
        }

        public static void SubtractUserVirtualCurrency(SubtractUserVirtualCurrencyRequest request, Action<ModifyUserVirtualCurrencyResult> resultCallback, Action<PlayFabError> errorCallback) {
            Modify(request.VirtualCurrency, -request.Amount, resultCallback, errorCallback);
        }

        /// <summary>
        /// Callbacks run at once, inside the call, unlike the PlayFab client, which calls them
        /// later when the server replies.
        /// </summary>
        static void Modify(string currency, int amount, Action<ModifyUserVirtualCurrencyResult> resultCallback, Action<PlayFabError> errorCallback) {
            if (signedIn == null)
                errorCallback(new PlayFabError { Error = PlayFabErrorCode.NotAuthenticated });
            else if (!signedIn.Balances.ContainsKey(currency))
                errorCallback(new PlayFabError { Error = PlayFabErrorCode.InvalidVirtualCurrency });
            else
                resultCallback(new ModifyUserVirtualCurrencyResult { Balance = signedIn.Balances[currency] += amount });
        }

        public static void GetPlayerCombinedInfo(GetPlayerCombinedInfoRequest request, Action<GetPlayerCombinedInfoResult> resultCallback, Action<PlayFabError> errorCallback) {
            if (request.PlayFabId == null || !players.TryGetValue(request.PlayFabId, out var player)) {
                errorCallback(new PlayFabError { Error = PlayFabErrorCode.AccountNotFound });
                return;
            }
            var ask = request.InfoRequestParameters;
            resultCallback(new GetPlayerCombinedInfoResult {
                InfoResultPayload = new GetPlayerCombinedInfoResultPayload {
                    PlayerProfile = ask.GetPlayerProfile ? new PlayerProfileModel { DisplayName = player.DisplayName } : null,
                    UserVirtualCurrency = ask.GetUserVirtualCurrency ? new Dictionary<string, int>(player.Balances) : null
                }
            });
        }
    }
}

namespace PlayFab.ClientModels
{
    public class AddUserVirtualCurrencyRequest { public string VirtualCurrency; public int Amount; }

    public class SubtractUserVirtualCurrencyRequest { public string VirtualCurrency; public int Amount; }

    /// <summary>
    /// Holds only the new balance, where PlayFab's result also names the currency, the player and
    /// the change.
    /// </summary>
    public class ModifyUserVirtualCurrencyResult { public int Balance; }

    public class GetPlayerCombinedInfoRequest { public string PlayFabId; public GetPlayerCombinedInfoRequestParams InfoRequestParameters; }

    public class GetPlayerCombinedInfoRequestParams
    {
        public bool GetCharacterInventories, GetCharacterList, GetPlayerProfile, GetPlayerStatistics, GetTitleData,
            GetUserAccountInfo, GetUserData, GetUserInventory, GetUserReadOnlyData, GetUserVirtualCurrency;
    }

    public class GetPlayerCombinedInfoResult { public GetPlayerCombinedInfoResultPayload InfoResultPayload; }

    public class GetPlayerCombinedInfoResultPayload { public PlayerProfileModel PlayerProfile; public Dictionary<string, int> UserVirtualCurrency; }

    public class PlayerProfileModel { public string DisplayName; }
}

namespace PlayFab.DataModels
{
}
