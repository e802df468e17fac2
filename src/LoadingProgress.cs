/*
 * Shows blocks one after another as AssetBundlesLoadManager reports progress, each bouncing up to
 * 1.1 scale and then back to 1.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class LoadingProgress : MonoBehaviour {

 	public GameObject[] progressBlocks;
	float progressLoad;
	bool isRun;

	void OnEnable ()
	{
		AssetBundlesLoadManager.loadingProgress += Manager;
	}

	void OnDisable ()
	{
		AssetBundlesLoadManager.loadingProgress -= Manager;
	}

	public void Manager (float progress)
	{
		progressLoad = progress;
		// Only the first report starts the animation; later reports just update progressLoad.
		if (!isRun)
		{
			isRun = true;
			StartCoroutine (AnimLoader ());
		}
	}

	IEnumerator AnimLoader ()
	{
		float progressActive = 1f /
		                       progressBlocks.Length;
		int countActive = 0;

		ActiveBlock (countActive);
		countActive++;

		while (true) {
			// With 5 blocks the step is 0.2: block 0 shows at once, block 1 once progress passes
			// 0.2, block 2 past 0.4, and so on, at most one per frame.
			if (progressActive * countActive < progressLoad
				&& countActive < (progressBlocks.Length)) {
				ActiveBlock (countActive);
				countActive++;
			}
			yield return null;
		}
	}

	void ActiveBlock (int index)
	{
		StartCoroutine (ActiveBlockAnim (index));
	}

	IEnumerator ActiveBlockAnim (int index)
	{
		progressBlocks [index].SetActive (true);

		LeanTween.scale (progressBlocks [index], new Vector3 (1.1f, 1.1f, 1.1f), 0.5f)
			.setEase (LeanTweenType.easeOutBounce);
		yield return new WaitForSeconds (0.5F);
		LeanTween.scale (progressBlocks [index], Vector3.one, 0.5f);
	}

	/// <summary>
	/// Times by realtimeSinceStartup, so Time.timeScale does not affect the wait.
	/// </summary>
	IEnumerator WaitForRealSeconds(float delay)
	{
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < start + delay)
		{
			yield return null;
		}
	}
}
