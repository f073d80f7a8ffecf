/*
 * Shows Unity Ads rewarded videos and grants each reward by setting a PlayerPrefs flag to 1 under
 * a key built from the loaded scene index, the selected type and the selected item, then asks that
 * scene's singleton to reload its locks. Awake stores the instance in a static field and
 * initializes the SDK, so it has to run before either show method is called. Both show methods
 * pass HandleShowResult as the result callback, and it writes the flag only on a Finished result.
 * ShowRewardedAd also writes the same flag at once when the ad is not ready. The onFinished field
 * carries a caller's callback from showRewardedAd to HandleShowResult.
 */
using UnityEngine.Advertisements;
using UnityEngine;
using UnityEngine.UI;
public class UnityAds : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so when several instances wake, the last one to wake is the one stored here.
    /// </summary>
    public static UnityAds unityAds;
    private string gameId = "YOUR_UNITY_ADS_GAME_ID";

    /// <summary>
    /// Set only by showRewardedAd, invoked only on a Finished result, and cleared after every
    /// result.
    /// </summary>
    private System.Action onFinished;

    void Awake () {
        unityAds = this;
        // The second argument turns test mode off.
        Advertisement.Initialize (gameId, false);
    }

    /// <summary>
    /// When the "rewardedVideo" placement is ready, the reward is written later by
    /// HandleShowResult; when it is not ready, the same flag is written here straight away, with no
    /// ad shown. This method leaves onFinished untouched.
    /// </summary>
    public void ShowRewardedAd () {
        if (Advertisement.IsReady ("rewardedVideo")) {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show ("rewardedVideo", options);
        } else {
            Debug.Log ("Not ready");
            // The scene index chooses which singleton supplies the selection: 2 uses Cashier, 5
            // uses Products, 4 uses Step5, and any other scene writes nothing and reloads nothing.
            // For example, in scene 2 with idTypeChoose 1 and idItemChoose 3, the key is
            // "MainCharacteridLockTShirt3".
            if (Application.loadedLevel == 2) {
                // Types 0 to 4 each map to a key prefix; any other type hits default and writes
                // nothing, but LoadLock below still runs.
                switch (Singleton<Cashier>.Instance.idTypeChoose) {
                    case 0:
                        {
                            PlayerPrefs.SetInt ("MainCharacteridLockHat" + Singleton<Cashier>.Instance.idItemChoose, 1);
                        }
                        break;
                    case 1:
                        {
                            PlayerPrefs.SetInt ("MainCharacteridLockTShirt" + Singleton<Cashier>.Instance.idItemChoose, 1);
                        }
                        break;
                    case 2:
                        {
                            PlayerPrefs.SetInt ("MainCharacteridLockShortDress" + Singleton<Cashier>.Instance.idItemChoose, 1);
                        }
                        break;
                    case 3:
                        {
                            PlayerPrefs.SetInt ("MainCharacteridLockLongDress" + Singleton<Cashier>.Instance.idItemChoose, 1);
                        }
                        break;
                    case 4:
                        {
                            PlayerPrefs.SetInt ("MainCharacteridLockFruit" + Singleton<Cashier>.Instance.idItemChoose, 1);
                        }
                        break;
                    default:
                        break;
                }
                // Runs after the write so the scene reflects the flag that was just set.
                Singleton<Cashier>.Instance.LoadLock ();
            } else if (Application.loadedLevel == 5) {
                // Only types 0 and 1 are handled; any other value writes nothing before LoadLock.
                switch (Singleton<Products>.Instance.idTypeChoose) {
                    case 0:
                        {
                            PlayerPrefs.SetInt ("ProductsidLockTittle" + Singleton<Products>.Instance.idItemChoose, 1);
                        }
                        break;
                    case 1:
                        {
                            PlayerPrefs.SetInt ("ProductsidItems" + Singleton<Products>.Instance.idItemChoose, 1);
                        }
                        break;
                }
                Singleton<Products>.Instance.LoadLock ();
            } else if (Application.loadedLevel == 4) {
                // As in the Products branch, only types 0 and 1 write a flag.
                switch (Singleton<Step5>.Instance.idTypeChoose) {
                    case 0:
                        {
                            PlayerPrefs.SetInt ("MakeCakeidLockSeasoning" + Singleton<Step5>.Instance.idItemChoose, 1);
                        }
                        break;
                    case 1:
                        {
                            PlayerPrefs.SetInt ("MakeCakeidLockSnack" + Singleton<Step5>.Instance.idItemChoose, 1);
                        }
                        break;
                }
                Singleton<Step5>.Instance.LoadLock ();
            }
        }
    }
    /// <summary>
    /// Unlike ShowRewardedAd, this skips the IsReady check and always calls Show. The callback is
    /// stored in a field until this ad's result comes back, so it runs for this ad alone.
    /// </summary>
    public void showRewardedAd (System.Action onFinished) {
        this.onFinished = onFinished;
        var options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show ("rewardedVideo", options);

    }
    /// <summary>
    /// The SDK reports the outcome of a Show call here. The key strings in the Finished branch
    /// match those in ShowRewardedAd's not-ready branch, so both paths set the same flag for the
    /// same selection, and a change to one key has to be made in both places.
    /// </summary>
    private void HandleShowResult (ShowResult result) {
        switch (result) {
            case ShowResult.Finished:
                // The scene is read when the result arrives, not when the ad was started.
                if (Application.loadedLevel == 2) {
                    switch (Singleton<Cashier>.Instance.idTypeChoose) {
                        case 0:
                            {
                                PlayerPrefs.SetInt ("MainCharacteridLockHat" + Singleton<Cashier>.Instance.idItemChoose, 1);
                            }
                            break;
                        case 1:
                            {
                                PlayerPrefs.SetInt ("MainCharacteridLockTShirt" + Singleton<Cashier>.Instance.idItemChoose, 1);
                            }
                            break;
                        case 2:
                            {
                                PlayerPrefs.SetInt ("MainCharacteridLockShortDress" + Singleton<Cashier>.Instance.idItemChoose, 1);
                            }
                            break;
                        case 3:
                            {
                                PlayerPrefs.SetInt ("MainCharacteridLockLongDress" + Singleton<Cashier>.Instance.idItemChoose, 1);
                            }
                            break;
                        case 4:
                            {
                                PlayerPrefs.SetInt ("MainCharacteridLockFruit" + Singleton<Cashier>.Instance.idItemChoose, 1);
                            }
                            break;
                        default:
                            break;
                    }
                    Singleton<Cashier>.Instance.LoadLock ();
                } else if (Application.loadedLevel == 5) {
                    switch (Singleton<Products>.Instance.idTypeChoose) {
                        case 0:
                            {
                                PlayerPrefs.SetInt ("ProductsidLockTittle" + Singleton<Products>.Instance.idItemChoose, 1);
                            }
                            break;
                        case 1:
                            {
                                PlayerPrefs.SetInt ("ProductsidItems" + Singleton<Products>.Instance.idItemChoose, 1);
                            }
                            break;
                    }
                    Singleton<Products>.Instance.LoadLock ();
                } else if (Application.loadedLevel == 4) {
                    switch (Singleton<Step5>.Instance.idTypeChoose) {
                        case 0:
                            {
                                PlayerPrefs.SetInt ("MakeCakeidLockSeasoning" + Singleton<Step5>.Instance.idItemChoose, 1);
                            }
                            break;
                        case 1:
                            {
                                PlayerPrefs.SetInt ("MakeCakeidLockSnack" + Singleton<Step5>.Instance.idItemChoose, 1);
                            }
                            break;
                    }
                    Singleton<Step5>.Instance.LoadLock ();
                }
                Debug.Log ("The ad was successfully shown.");
                // Invoked after the flag write and LoadLock, so the caller runs once the unlock is
                // already saved and reloaded. It is null when no showRewardedAd call is waiting
                // for its result.
                if (onFinished != null) {
                    onFinished.Invoke ();
                }
                break;
            // Skipped and Failed only log: no flag is written and the stored callback is not
            // invoked.
            case ShowResult.Skipped:
                Debug.Log ("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError ("The ad failed to be shown.");
                break;
        }
        // Whatever the result, the callback belonged to this ad and is not kept for a later one.
        onFinished = null;
    }
}
