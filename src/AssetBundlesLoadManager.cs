/*
 * Downloads, or takes from the cache, one asset bundle named "package" for the current platform,
 * from StreamingAssets or from the server folder in url, and then loads a scene. Start optionally
 * clears the cache and records whether that bundle version was already cached. Manager then reads
 * size.txt, waits for the bundle and opens the next-run scene if it was cached, or the first-run
 * scene if not. For an uncached bundle, LoadingState polls the shared www field every frame to
 * drive the label, the sprite and the static progress, speed and time events, while TimerLoaded
 * counts the seconds spent online.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AssetBundlesLoadManager : MonoBehaviour
{
    public delegate void LoadingProgress(float progress);
    public static event LoadingProgress loadingProgress;

	/// <summary>
	/// Receives text such as "2 MB/s" or "248.8 KB/s" from CalcLoadingSpeed.
	/// </summary>
	public delegate void LoadingSpeed(string speed);
	public static event LoadingSpeed loadingSpeed;

	/// <summary>
	/// Receives the remaining time as "mm:ss", or "59:59" while offline.
	/// </summary>
	public delegate void LoadingTime(string time);
	public static event LoadingTime loadingTime;

    public UILabel perc;
    public UI2DSprite prog;

    [Header("Тестовый режим (очистка кэша при каждом запуске):")]
    public bool test;

    [Header("Загрузка из StreamingAssets:")]
    public bool isLoadingStreamingAssets;

    /// <summary>
    /// One field shared by the size request, each bundle attempt and the LoadingState poller, which
    /// reads whichever request is current.
    /// </summary>
    WWW www;
    /// <summary>
    /// Set once in Start, before any download, so it holds the cache state at launch and decides
    /// which scene Manager loads.
    /// </summary>
    bool isCached;

    [Header("Название первой загружаемой сцены (при первом запуске):")]
    public string nameSceneFirstLoad = "level";
    [Header("Название первой загружаемой сцены (при последующих запусках):")]
    public string nameSceneNextLoad = "level";

    [Header("Папка приложения на сервере:")]
    public string url = string.Empty;
    /// <summary>
    /// The same version must be passed to IsCached and to LoadFromCacheOrDownload, or a cached
    /// bundle would not be recognised.
    /// </summary>
    int version = 1;
	/// <summary>
	/// Divisor in the speed and time formulas; with 1, progress stands for the whole download.
	/// </summary>
	int countAllPackages = 1;
	/// <summary>
	/// Bundle size in whole MB; it stays 10 until size.txt has been read.
	/// </summary>
	int size = 10;
	/// <summary>
	/// Seconds counted online; starting at 0.01 gives the speed division a nonzero divisor before
	/// the first tick.
	/// </summary>
	float timeLoad = 0.01f;

    void Start()
    {
        // Runs before IsCached, so in test mode the cache is empty and the first-run scene is
        // chosen.
        CleaningCach();
        isCached = IsCached();
        StartCoroutine(Manager());
    }

    // Проверяем закэширован ли пакет
    bool IsCached()
    {
        // Checked under the path DownloadAndCache loads it from.
        if (Caching.IsVersionCached((isLoadingStreamingAssets ? Utility.GetFixStreamingAssetsPath()
            + Application.streamingAssetsPath + "/" : url) + "AssetBundles/"
            + Utility.GetPlatformName() + "/package", version))
        {
            return true;
        }
        else return false;
    }

	/// <summary>
	/// Each yield waits for the inner coroutine to finish, so the bundle request starts only after
	/// the size is known.
	/// </summary>
	IEnumerator Manager()
	{
		yield return StartCoroutine(GetSizeAssetBundles());
		yield return StartCoroutine(DownloadAndCache());

		if (isCached) LoadScene(nameSceneNextLoad);
		else LoadScene(nameSceneFirstLoad);
	}

	IEnumerator DownloadAndCache()
	{
		// Progress, speed and timer are shown only when the package was not cached at startup. They
		// are started once and follow www as each attempt replaces it; the size request is not shown.
		www = null;
		if (!isCached)
		{
			StartCoroutine(LoadingState());
			StartCoroutine(TimerLoaded());
		}

		// Retries at once, with no delay or limit, until a request finishes without error;
		// ErrorMessage has an empty body.
		while (true)
		{
			// если загрузка из StreamingAssets
			if (isLoadingStreamingAssets)
			{
				www = WWW.LoadFromCacheOrDownload(Utility.GetFixStreamingAssetsPath()
					+ Application.streamingAssetsPath + "/AssetBundles/"
					+ Utility.GetPlatformName() + "/package", version);
			}
			else // если загрузка с сервера
			{
				www = WWW.LoadFromCacheOrDownload(url + "AssetBundles/"
					+ Utility.GetPlatformName() + "/package", version);
			}

			// Yielding a WWW suspends the coroutine until the request completes.
			yield return www;

			if (www.error == null) break;
			else ErrorMessage();
		}
	}

	/// <summary>
	/// size.txt holds a byte count, and integer division cuts it to whole MB: 25600000 gives 25 and
	/// anything under 1000000 gives 0. Text that is not a number makes Convert.ToInt32 throw a
	/// FormatException.
	/// </summary>
	IEnumerator GetSizeAssetBundles()
	{
		while (true)
		{
			// если загрузка из StreamingAssets
			if (isLoadingStreamingAssets)
			{
				www = new WWW(Utility.GetFixStreamingAssetsPath() + Application.streamingAssetsPath
					+ "/AssetBundles/" + Utility.GetPlatformName() + "/size.txt");
				yield return www;
			}
			else // если загрузка с сервера
			{
				www = new WWW(url + "AssetBundles/" + Utility.GetPlatformName() + "/size.txt");
				yield return www;
			}

			if (www.error == null)
			{
				size = System.Convert.ToInt32(www.text) / 1000000;
				break;
			}
			else ErrorMessage();
		}

		Debug.Log("Size AssetBundles: " + size + "MB");
	}

    void CleaningCach()
    {
        if (test)
        {
            Caching.CleanCache();
        }
    }

    /// <summary>
    /// Never exits on its own. For example, a progress of 0.456 shows "45%" and fills the sprite to
    /// 0.456.
    /// </summary>
    IEnumerator LoadingState()
    {
        while (true)
        {
            if (www != null)
            {
                if (loadingProgress != null)
                    loadingProgress(www.progress);

                perc.text = (int)(www.progress * 100) + "%";
                prog.fillAmount = www.progress;
				CalcLoadingSpeed(www.progress);
				CalcLoadingTime(www.progress);
            }
            yield return null;
        }
    }

    void LoadScene(string nameScene)
    {
        SceneManager.LoadScene(nameScene, LoadSceneMode.Single);
    }

    void ErrorMessage()
    {
    }

	/// <summary>
	/// WaitForSeconds uses scaled time, and a second is counted only while isConnection is true, so
	/// time spent offline lowers no speed.
	/// </summary>
	IEnumerator TimerLoaded()
	{
		while (true) {
		if (AssetBundlesInternetChecker.isConnection) timeLoad++;
			yield return new WaitForSeconds (1);
		}
	}
	
	/// <summary>
	/// Speed is size*progress/(countAllPackages*timeLoad) in MB/s. For example, 50 MB at 0.4 after
	/// 10.01 s gives 2 MB/s. At a rounded value of 1 or less it is scaled by 1000 and shown in
	/// KB/s: 5 MB at 0.1 after 2.01 s gives "248.8 KB/s". Offline it always shows "0 KB/s".
	/// </summary>
	void CalcLoadingSpeed(float progress)
	{
		if (AssetBundlesInternetChecker.isConnection) {
			if (System.Math.Round (((size * progress) 
				/ (countAllPackages * timeLoad)), 1) > 1) {
				if (loadingSpeed != null)
					loadingSpeed (System.Math.Round ((size * progress) 
					/ (countAllPackages * timeLoad), 1)+" MB/s");
			}
			else {
				if (loadingSpeed != null)
					loadingSpeed (System.Math.Round ((1000 * size * progress) 
						/ (countAllPackages * timeLoad), 1) +" KB/s");
			}
		} else {
			if (loadingSpeed != null)
				loadingSpeed (System.Math.Round ((0) 
					/ (countAllPackages * timeLoad), 1) +" KB/s");
		}
	}

	/// <summary>
	/// The remaining MB is divided by the current MB/s to get seconds. For 50 MB at 0.4 after 10.01
	/// s, 30 MB / 1.998 gives 15 s, shown as "00:15". Minutes use integer division by 60 and
	/// seconds use % 60, so 125 s shows "02:05".
	/// </summary>
	void CalcLoadingTime(float progress)
	{
		if (AssetBundlesInternetChecker.isConnection) {
			float sizeDownloud = ((1 - (progress / countAllPackages)) * size);
			int TimeMin = (int)System.Math.Round ((sizeDownloud)
				/ ((size * progress) / (countAllPackages * timeLoad)), 0) / 60;
			int TimeSec = (int)System.Math.Round ((sizeDownloud)
				/ ((size * progress) / (countAllPackages * timeLoad)), 0);
			// Keeps the shown time from going below 00:00.
			if (TimeMin < 0) TimeMin = 0;
			if (TimeSec < 0) TimeSec = 0;
			if (loadingTime != null)
				loadingTime (string.Format ("{0:D2}:{1:D2}", TimeMin, (TimeSec % 60)));
		} else {
			if (loadingTime != null)
				loadingTime (string.Format ("{0:D2}:{1:D2}", 59, 59));
		}
	}
}
