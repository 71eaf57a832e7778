/*
 * Logs the device into PlayFab at startup, reads the player's country, inventory and virtual
 * currency, then loads either the consent scene or the main menu. Awake keeps a single instance
 * alive across scene loads, so the public flags it fills remain readable afterwards. Control runs
 * through chained callbacks: login success starts account-info and profile requests, the profile's
 * country sets consent, and the inventory result sets noAds and credits before the first scene
 * switch. Failures of the login, profile or inventory requests still end in a scene load.
 */
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Login : MonoBehaviour
{
    private string PlayFabId;
    private string country;

    /// <summary>
    /// A matching profile country code sets consent.
    /// </summary>
    private string[] countrylist =
    {
        "AT",
        "BE",
        "BG",
        "HR",
        "CH",
        "CY",
        "CZ",
        "DK",
        "EE",
        "FI",
        "FR",
        "DE",
        "GR",
        "HU",
        "IS",
        "IE",
        "IT",
        "LV",
        "LI",
        "LT",
        "LU",
        "MT",
        "NL",
        "NO",
        "PL",
        "PT",
        "RO",
        "SK",
        "SI",
        "SE",
        "ES",
        "GB"
    };

    public bool consent;
    public bool offlinegameplay;
    private bool gameOn;
    public string _email;
    public bool emailLogin;
    public bool noAds;
    public bool sub;
    public int credits;
    public string ID;
    public string expire;

    /// <summary>
    /// The instance whose Awake finds more than one Login destroys its own game object, leaving the
    /// earlier one in place.
    /// </summary>
    private void Awake()
    {
        DontDestroyOnLoad(this);
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        PlayFabSettings.TitleId = "YOUR_TITLE_ID";

        // CreateAccount = true makes the first login from a device create its account, keyed by
        // the device's unique identifier.
        var request = new LoginWithAndroidDeviceIDRequest
        {
            AndroidDeviceId = SystemInfo.deviceUniqueIdentifier,
            CreateAccount = true
        };
        PlayFabClientAPI.LoginWithAndroidDeviceID(request, OnLoginSuccess, OnLoginFailure);
    }

    private void Update()
    {
        // Clearing the flag before Get makes each setting of emailLogin trigger exactly one
        // inventory refresh.
        if (emailLogin == true)
        {
            emailLogin = false;
            Get();
        }
    }

    private void OnLoginSuccess(LoginResult result)
    {
        PlayFabId = result.PlayFabId;
        ID = PlayFabId;

        var request = new GetAccountInfoRequest();

        // Runs independently of the profile request; _email is filled whenever this reply arrives.
        PlayFabClientAPI.GetAccountInfo(request, resultemail =>
        {
            _email = resultemail.AccountInfo.PrivateInfo.Email;
        }, errorname =>
        {
            Debug.Log(errorname.GenerateErrorReport());
        });

        // On a profile failure the chain still calls Get, so the scene switch happens with consent
        // left false.
        PlayFabClientAPI.GetPlayerProfile(
            new GetPlayerProfileRequest
            {
                PlayFabId = result.PlayFabId,
                ProfileConstraints = new PlayerProfileViewConstraints
                {
                    ShowLocations = true
                },
            },
            ResultLocation, (error) => { Debug.LogError(error.GenerateErrorReport()); Get(); }
            , null, null);
    }

    void ResultLocation(GetPlayerProfileResult locationresult)
    {
        // With several locations the last one wins; an empty list leaves country null, which
        // matches no code.
        List<LocationModel> allLocations = locationresult.PlayerProfile.Locations;
        foreach (var eachLocation in allLocations)
        {
            country = eachLocation.CountryCode.ToString();
        }

        foreach (string str in countrylist)
        {
            if (country == str)
            {
                consent = true;
            }
        }
        Get();

    }

    private void Get() 
    { 

        var request = new GetUserInventoryRequest(); 
        PlayFabClientAPI.GetUserInventory( 
                        request, GetInvent, OnGetFailure);

    }


    public void GetInvent(GetUserInventoryResult inventory)
    {

        List<ItemInstance> allInventory = inventory.Inventory;
        foreach (var eachInventory in allInventory)
        {
            if(eachInventory.ItemId == "remove")
            {
                noAds = true;
            }
        }

        Dictionary<string, int> allCurrency = inventory.VirtualCurrency;
        foreach (KeyValuePair<string, int> each in allCurrency)
        {
            string type = each.Key;
            if (type == "CR")
            {
                credits = each.Value;
            }
        }

        // Only the first inventory result switches scenes, and later calls just refresh noAds and
        // credits. PlayerPrefs returns 0 for an unset "consent" key, so a matching country with no
        // stored choice goes to the consent scene.
        if (!gameOn)
        {

            int getconsent = PlayerPrefs.GetInt("consent");

            if (consent == true && getconsent == 0)
            {
                gameOn = true;
                SceneManager.LoadScene("consent");
            }
            else
            {
                gameOn = true;
                SceneManager.LoadScene("mainmenu");
            }
        }
    }


    /// <summary>
    /// The main menu loads even after a failed login, with consent, noAds and credits left at their
    /// defaults.
    /// </summary>
    private void OnLoginFailure(PlayFabError error)
    {
        Debug.LogError(error.GenerateErrorReport());

        if (error.GenerateErrorReport() == "/Client/LoginWithCustomID: Cannot resolve destination host")
        {
            print("Please check internet connection");
        }

        SceneManager.LoadScene("mainmenu");
    }

    private void OnGetFailure(PlayFabError error)
    {
        Debug.LogError(error.GenerateErrorReport());

        // An empty result lets GetInvent finish the scene switch without changing noAds or
        // credits.
        GetInvent(new GetUserInventoryResult { Inventory = new List<ItemInstance>(), VirtualCurrency = new Dictionary<string, int>() });
    }

}
