// Stand-in for PlayFab's client SDK and the title's server: only what Login calls.
// The title's players live in memory, by Android device id; nothing goes over the network,
// and the callbacks are called at once. The members marked "not PlayFab's" are the host's and the tests' handles on it.
using System;
using System.Collections.Generic;
using PlayFab.ClientModels;

namespace PlayFab
{
    public static class PlayFabSettings
    {
        public static string TitleId;
    }

    public class PlayFabError
    {
        public string ApiEndpoint;
        public string ErrorMessage;

        public string GenerateErrorReport()
        {
            return ApiEndpoint + ": " + ErrorMessage;
        }
    }

    // Not PlayFab's: a player of the title as its server keeps it. Items and currency are purchases: none unless granted.
    public class PlayFabPlayer
    {
        public string PlayFabId;
        public string Email;
        public string CountryCode;
        public List<string> ItemIds = new List<string>();
        public Dictionary<string, int> VirtualCurrency = new Dictionary<string, int>();
    }

    public static class PlayFabClientAPI
    {
        private static Dictionary<string, PlayFabPlayer> players = new Dictionary<string, PlayFabPlayer>();
        private static PlayFabPlayer signedIn;

        // Not PlayFab's: the endpoints that fail after the sign-in, as when the network is down.
        public static List<string> unreachable = new List<string>();

        // Not PlayFab's: the player of that device, made when the device is new.
        public static PlayFabPlayer Player(string androidDeviceId)
        {
            if (!players.ContainsKey(androidDeviceId))
            {
                players[androidDeviceId] = new PlayFabPlayer { PlayFabId = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpper() };
            }
            return players[androidDeviceId];
        }

        /// <summary>
        /// PlayFabSettings.TitleId is never checked here, while the PlayFab SDK refuses any API
        /// call when no title id is set.
        /// </summary>
        public static void LoginWithAndroidDeviceID(LoginWithAndroidDeviceIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            signedIn = null;
            if (string.IsNullOrEmpty(request.AndroidDeviceId))
            {
                Fail(errorCallback, "/Client/LoginWithAndroidDeviceID", "AndroidDeviceId is required");
                return;
            }
            if (!players.ContainsKey(request.AndroidDeviceId) && !request.CreateAccount)
            {
                Fail(errorCallback, "/Client/LoginWithAndroidDeviceID", "User not found");
                return;
            }
            signedIn = Player(request.AndroidDeviceId);
            resultCallback(new LoginResult { PlayFabId = signedIn.PlayFabId });
        }

        public static void GetAccountInfo(GetAccountInfoRequest request, Action<GetAccountInfoResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (Refused(errorCallback, "/Client/GetAccountInfo"))
            {
                return;
            }
            UserPrivateAccountInfo privateInfo = new UserPrivateAccountInfo { Email = signedIn.Email };
            resultCallback(new GetAccountInfoResult { AccountInfo = new UserAccountInfo { PrivateInfo = privateInfo } });
        }

        /// <summary>
        /// request.PlayFabId, customData and extraHeaders are ignored, so this always returns the
        /// signed-in player's profile. The PlayFab SDK returns the profile of the given PlayFabId,
        /// hands customData back on the result and sends extraHeaders with the request.
        /// </summary>
        public static void GetPlayerProfile(GetPlayerProfileRequest request, Action<GetPlayerProfileResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            if (Refused(errorCallback, "/Client/GetPlayerProfile"))
            {
                return;
            }
            List<LocationModel> locations = new List<LocationModel>();
            if (request.ProfileConstraints != null && request.ProfileConstraints.ShowLocations && signedIn.CountryCode != null)
            {
                locations.Add(new LocationModel { CountryCode = signedIn.CountryCode });
            }
            resultCallback(new GetPlayerProfileResult { PlayerProfile = new PlayerProfileModel { Locations = locations } });
        }

        public static void GetUserInventory(GetUserInventoryRequest request, Action<GetUserInventoryResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (Refused(errorCallback, "/Client/GetUserInventory"))
            {
                return;
            }
            List<ItemInstance> inventory = new List<ItemInstance>();
            foreach (string itemId in signedIn.ItemIds)
            {
                inventory.Add(new ItemInstance { ItemId = itemId });
            }
            Dictionary<string, int> currency = new Dictionary<string, int>(signedIn.VirtualCurrency);
            resultCallback(new GetUserInventoryResult { Inventory = inventory, VirtualCurrency = currency });
        }

        private static bool Refused(Action<PlayFabError> errorCallback, string apiEndpoint)
        {
            // This stub reports a missing sign-in through errorCallback, while the PlayFab SDK
            // throws an exception for the same message before making the call.
            if (signedIn == null)
            {
                Fail(errorCallback, apiEndpoint, "Must be logged in to call this method");
                return true;
            }
            if (unreachable.Contains(apiEndpoint))
            {
                Fail(errorCallback, apiEndpoint, "Cannot resolve destination host");
                return true;
            }
            return false;
        }

        private static void Fail(Action<PlayFabError> errorCallback, string apiEndpoint, string errorMessage)
        {
            errorCallback(new PlayFabError { ApiEndpoint = apiEndpoint, ErrorMessage = errorMessage });
        }
    }
}

namespace PlayFab.ClientModels
{
    public class LoginWithAndroidDeviceIDRequest
    {
        public string AndroidDeviceId;
        public bool CreateAccount;
    }

    public class LoginResult
    {
        public string PlayFabId;
    }

    public class GetAccountInfoRequest
    {
    }

    public class GetAccountInfoResult
    {
        public UserAccountInfo AccountInfo;
    }

    public class UserAccountInfo
    {
        public UserPrivateAccountInfo PrivateInfo;
    }

    public class UserPrivateAccountInfo
    {
        public string Email;
    }

    public class GetPlayerProfileRequest
    {
        public string PlayFabId;
        public PlayerProfileViewConstraints ProfileConstraints;
    }

    public class PlayerProfileViewConstraints
    {
        public bool ShowLocations;
    }

    public class GetPlayerProfileResult
    {
        public PlayerProfileModel PlayerProfile;
    }

    public class PlayerProfileModel
    {
        public List<LocationModel> Locations;
    }

    public class LocationModel
    {
        public string CountryCode;
    }

    public class GetUserInventoryRequest
    {
    }

    public class GetUserInventoryResult
    {
        public List<ItemInstance> Inventory;
        public Dictionary<string, int> VirtualCurrency;
    }

    public class ItemInstance
    {
        public string ItemId;
    }
}
