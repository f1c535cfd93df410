/*
 * Sets up and drives the indicator on a loading screen. Start shows or hides the loading sign and
 * activates one indicator from the inspector flags, checking them in the order progress bar,
 * sliced circle, rotating circle. It logs a warning for each extra flag and an error if none is
 * set. setProgress then feeds a value to the indicator that won that order. animatePanelWithNotify
 * plays the panel's exit animation while fading the black panel out.
 */
using UnityEngine;

[RequireComponent(typeof(PanelAnimationInfo))]
public class LoadingBar : MonoBehaviour
{
    /// <summary>
    /// When this is false, Start returns at once and leaves every indicator as it is in the scene.
    /// </summary>
    public bool isOn;

    public bool progressBar;
    public bool progressBarWithPercentage;
    public bool slicedCircle;
    public bool rotatingCircle;
    public bool loadingSign = true;

    /// <summary>
    /// Degrees the rotating circle turns per setProgress call, scaled by progress when
    /// rotationAffectedByProgress is set.
    /// </summary>
    public float rotationSpeed = 3f;

    public GUIElements GUIelements;

    public bool rotationAffectedByProgress;

    private float progress;

    private PanelAnimationInfo panelAnimation;

    [System.Serializable]
    public class GUIElements
    {
        public UISlider progressBar;
        public UILabel progressBarPercentage;
        public UISprite slicedCircle;
        public Transform rotatingCircle;
        public GameObject loadingSign;

        public UIPanel statickBlackPanel;

    }
    void Start()
    {
        if (!isOn)
            return;
        panelAnimation = GetComponent<PanelAnimationInfo>();
        bool activeLoadingObject = false;

        if (loadingSign)
            NGUITools.SetActive(GUIelements.loadingSign, true);
        else
            NGUITools.SetActive(GUIelements.loadingSign, false);

        if (progressBar || progressBarWithPercentage)
        {
            activeLoadingObject = true;
            NGUITools.SetActive(GUIelements.progressBar.gameObject, true);
            
        }
        else
            NGUITools.SetActive(GUIelements.progressBar.gameObject, false);

        if (progressBarWithPercentage)
            NGUITools.SetActive(GUIelements.progressBarPercentage.gameObject, true);
        else
            NGUITools.SetActive(GUIelements.progressBarPercentage.gameObject, false);

        if (slicedCircle)
        {
            // An extra flag only logs a warning, and that object's active state is left unchanged.
            if (activeLoadingObject)
                warningTooManyLoadingObjects();
            else
            {
                activeLoadingObject = true;
                NGUITools.SetActive(GUIelements.slicedCircle.gameObject, true);
            }
        }
        else
            NGUITools.SetActive(GUIelements.slicedCircle.gameObject, false);

        if (rotatingCircle)
        {
            if (activeLoadingObject)
                warningTooManyLoadingObjects();
            else
            {
                activeLoadingObject = true;
                NGUITools.SetActive(GUIelements.rotatingCircle.gameObject, true);
            }
        }
        else
            NGUITools.SetActive(GUIelements.rotatingCircle.gameObject, false);

        if (!activeLoadingObject)
            errorNoLoadingObjects();
    }

    /// <summary>
    /// The value is expected in the 0..1 range used by the slider and the sprite fill. The rotating
    /// circle turns on each call, so its speed follows how often this is called: with rotationSpeed
    /// 3 and progress 0.5, each call turns it 1.5 degrees.
    /// </summary>
    public void setProgress(float progress)
    {
        this.progress = progress;

        if (progressBar || progressBarWithPercentage)
        {
            GUIelements.progressBar.value = this.progress;
        }
        else if (slicedCircle)
        {
            GUIelements.slicedCircle.fillAmount = this.progress;
        }
        else if (rotatingCircle)
        {
            if (rotationAffectedByProgress)
            {
                GUIelements.rotatingCircle.Rotate(Vector3.forward, rotationSpeed * progress);
            }
            else
            {
                GUIelements.rotatingCircle.Rotate(Vector3.forward, rotationSpeed);
            }
            
        }
    }

    public void animatePanelWithNotify(GameObject notifyThis, string useThisMethod)
    {
        panelAnimation.Animate(false, notifyThis, useThisMethod);

        //adding alpha component to the black panel
        TweenAlpha alphaComponent = GUIelements.statickBlackPanel.gameObject.AddComponent<TweenAlpha>();
        // The black panel fades from opaque to clear over the same duration as the panel
        // animation, fade or slide, so both take the same time.
        alphaComponent.ResetToBeginning();
        alphaComponent.from = 1f;
        alphaComponent.to = 0f;
        if (panelAnimation.Fade)
            alphaComponent.duration = panelAnimation.FadeDuration;
        else
            alphaComponent.duration = panelAnimation.SlideDuration;
        alphaComponent.PlayForward();
    }

    private void warningTooManyLoadingObjects()
    {
        Debug.LogWarning("Too many loading objects enabled!, Try to choose only one in " + this.name + ".");
    }

    private void errorNoLoadingObjects()
    {
        Debug.LogError("No loading object enabled!, Try to choose one in " + this.name + ".");
    }
}
