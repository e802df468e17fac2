using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using AMEvents;

/// <summary>
/// this script require to install on AdMenu canvas
/// on Awake() method AdMenu is disabled
/// on Start(), if ads are disabled or "shallShowBanner" is set, the next scene starts at once; otherwise AdMenu shows and a countdown timer starts
/// when the timer ends or a purchase event comes, an interstitial may show and the menu scene loads
/// </summary>
public class AdAtStart : MonoBehaviour
{
    public GameObject AdMenu;
    public UILabel TimerLabel;
    private bool isPaused;
    private int Count = 10;
    private void Awake()
    {
        // Hidden until Start decides whether the countdown is needed; when it is skipped the
        // screen never shows.
        AdMenu.SetActive(false);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
    // Use this for initialization
    private void Start()
    {
        TimerLabel.text = "Application will be launched in " + Count;
        // Skips the countdown when ads are disabled or the stored "shallShowBanner" flag is 1.
        if (AMEvents.Ad.Banner.IsAdDisabled() || PlayerPrefs.GetInt("shallShowBanner", 0) == 1)
        {
            StartNextScene();
        }
        else
        {
            AdMenu.SetActive(true);
            StartCoroutine(Timer());
        }
    }
    private void OnEnable()
    {
        // Subscribed while enabled and removed in OnDisable, so this screen gets no purchase
        // events once its scene is unloaded.
        IAPMyDemo.onPurchaseFail += PuchaseEventHandler;
        IAPMyDemo.OnRemoveAdsInAppPurchased += PuchaseEventHandler;
    }
    private void OnDisable()
    {
        IAPMyDemo.onPurchaseFail -= PuchaseEventHandler;
        IAPMyDemo.OnRemoveAdsInAppPurchased -= PuchaseEventHandler;
    }

    public void StartNextScene()
    {
        // The interstitial is skipped only when ads are disabled and the flag is 1 at the same
        // time.
        if (AMEvents.Ad.Banner.IsAdDisabled() == false || PlayerPrefs.GetInt("shallShowBanner", 0) == 0)
        {
            AdDelayCounter.RefreshTimer(weHaveShownInterstitial: false);
            AMEvents.Ad.Interstitial.ShowInterstitial();
        }
        SceneManager.LoadScene("menu", LoadSceneMode.Single);
    }

    public void PuchaseEventHandler()
    {
        // Stops the countdown so it cannot call StartNextScene a second time.
        StopAllCoroutines();
        StartNextScene();
    }

    public void PauseTimer()
    {
        isPaused = true;
    }
    public void ResumeTimer()
    {
        isPaused = false;
    }

    private IEnumerator Timer()
    {
        yield return new WaitForSeconds(1.0f);

        // With Count 10 and no pause: 1 + 9 × 1.2 + 1 = 12.8 seconds. While paused the loop keeps
        // waiting and the label stays the same.
        while (Count > 1)
        {
            yield return new WaitForSeconds(1.2f);
            if (!isPaused)
                Count--;
            TimerLabel.text = "Application will be launched in " + Count;
        }
        yield return new WaitForSeconds(1.0f);
        StartNextScene();
    }
}
