/*
 * Runs a loading screen that can show an ad before loading the selected level, either replacing
 * the scene or loading it additively under this screen. Start waits 0.25 s, then either shows an
 * ad or starts loading. Ad callbacks and a real-time timeout in Update both lead to
 * startLoadingLevel, which acts only once. During an additive load, Update feeds progress to
 * LoadingBar and, on completion, either waits for hideLoading or animates the panel out and
 * destroys root.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(LoadingBar))]
public class LoadingController : MonoBehaviour
{
	private static LoadingController instance;
    private bool DEBUG=false;
    
    public bool waitForDestroySignal;
    public bool loadAdditive;
    public float tiemoutTime = 5f;
    float timeoutAdsPressed = 21f;

    public GameObject root;
    public AudioListener listener;

    private AsyncOperation async = null;

    public string levelName;

    private LoadingBar progress;
    private float progressValue;

    bool notificationSend;

    private bool isLevelLoading;

    int frameCnt;

    float realT;
	
	bool coroutineLoadStarted;
	bool loadingLevel;

	public static LoadingController Instance {
		get {
			return instance;
		}
	}

	void Awake ()
    {
        // A newer loading screen replaces an older one by destroying the old instance's whole game
        // object.
        if (instance != null)
            Destroy(instance.gameObject);

        loadingLevel = false;
        coroutineLoadStarted = false;
        // The timeout is measured from here in real time, so it keeps counting while timeScale is
        // nearly zero.
        realT = Time.realtimeSinceStartup;
		instance = this;
	}
    void Start()
    {
        isLevelLoading = false;
        Invoke("startDelayed", 0.25f);
    }

    void startDelayed()
    {
        progress = GetComponent<LoadingBar>();
        
        if (AdvancedAds.getAdsEnabled() && !GameState.MultiplayerMode)
        {
            AdvancedAds.Instance.showAd();
        }
        else
        {
            startLoadingLevel();
        }
    }

    private void startLoadingLevel ()
    {
        // This guard makes startDelayed, the ad callback and the timeout together start at most
        // one load.
        if (isLevelLoading)
            return;
        Time.timeScale = 1.0f;
        isLevelLoading = true;
        levelName = Levels.Instance.getSelectedLevelScene();
        if (loadAdditive)
            StartCoroutine(LoadALevel(levelName));
         else
            Application.LoadLevel(levelName);
    }


    public void adsFeedbackAdmobPressed()
    {
        // While the ad is in use, the timeout grows to 21 s and the game is all but paused.
        tiemoutTime = timeoutAdsPressed;
        Time.timeScale = 0.000001f;
    }
    public void adsFeedbackAdmobClosed()
    {
        // With a 1 s timeout, Update starts loading on its next frame if more than a second has
        // passed since Awake.
        tiemoutTime = 1.0f;
        Time.timeScale = 1.0f;
    }

    public void adsFeedBack()
    {
        if (!isLevelLoading)
        {
            startLoadingLevel();
        }
    }

    void Update()
    {
        if (!isLevelLoading && Time.realtimeSinceStartup - realT > tiemoutTime)
        {
			if (loadAdditive)
			{
				Time.timeScale = 1.0f;
				if (async!=null && async.isDone)
				{
					Destroy(root);
				}
				else
				{
					startLoadingLevel();
				}
			}
			else  if (!isLevelLoading)
			{
				startLoadingLevel();
			}
		}


        if (DEBUG)
        {
            progress.setProgress(progressValue);
            progressValue += Time.deltaTime / 5.0f;
        }
        else
        {
            if (async != null)
            {
                if (!async.isDone)
                {
                    progress.setProgress(async.progress);
                }
                else if (waitForDestroySignal && !notificationSend)
                {
                    // With waitForDestroySignal, the bar is filled and the screen stays until
                    // hideLoading or hideLoadingForce is called. notificationSend makes each
                    // completion branch run only once.
                    progress.setProgress(1.0f);
                    notificationSend = true;
                    if (listener != null)
                        Destroy(listener);
                }
                else if (loadAdditive && !notificationSend)
                {
                    progress.setProgress(1.0f);
                    notificationSend = true;

                    // notificationFromAnimation is passed as the method to notify, and it destroys
                    // root.
                    progress.animatePanelWithNotify(gameObject, "notificationFromAnimation");

                    if (listener != null)
                        Destroy(listener);
                }
            }
        }
    }

    IEnumerator LoadALevel(string levelName)
    {
        if (DEBUG)
        {
            yield return null;
        }
        else
        {
            if (loadAdditive)
            {
                async = Application.LoadLevelAdditiveAsync(levelName);
                // Yielding the operation resumes this coroutine when loading finishes; async is
                // kept so Update can poll its progress.
                yield return async;
            }
            else
                Application.LoadLevel(levelName);
        }

    }

    public void notificationFromAnimation()
    {
        if (loadAdditive)
            Destroy(root);
    }

    public void hideLoadingForce()
    {
        Destroy(root);
    }

	public void hideLoading(){
		// Set first so that Update's completion branches do not start the exit animation a second
		// time.
		notificationSend = true;

		progress.animatePanelWithNotify(gameObject, "notificationFromAnimation");
		
		if (listener != null)
			Destroy(listener);
	}
}
