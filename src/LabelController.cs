/*
 * Animates three tiers of text labels (small, medium, big) and updates the points, timer, gold and
 * gem readouts, using tweens reached through elements. A small or medium label pops in by fading
 * up and growing from half size. When its scale tween finishes, the tween calls the matching
 * fade-out method by name, and that method fades the label away after a fixed hold. Big labels
 * also go through a priority list: while one is showing, a new request is either queued or
 * replaces the front entry, and coroutines timed in real seconds later show the next entry or
 * clear the visible flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class LabelController : MonoBehaviour {
    /// <summary>
    /// Tween timings are in seconds. Each DELAY value is how long a label stays fully visible
    /// before it fades: 0 s for small, 1.5 s for medium and 3 s for big.
    /// </summary>
    private const float SMALL_LABEL_ALPHA_DURATION = 0.5f;
    private const float SMALL_LABEL_SCALE_DURATION = 0.5f;
    private const float SMALL_LABEL_DELAY_DURATION = 0.0f;

    private const float MEDIUM_LABEL_ALPHA_DURATION = 0.5f;
    private const float MEDIUM_LABEL_SCALE_DURATION = 0.5f;
    private const float MEDIUM_LABEL_DELAY_DURATION = 1.5f;

    private const float BIG_LABEL_ALPHA_DURATION = 0.5f;
    private const float BIG_LABEL_SCALE_DURATION = 0.5f;
    private const float BIG_LABEL_DELAY_DURATION = 3.0f;

    private const float COUNTER_ALPHA_DURATION = 0.75f;
    private const float COUNTER_SCALE_DURATION = 0.5f;

    public GUIElement elements;

    /// <summary>
    /// Pending big labels, kept in ascending Priority order, so index 0 holds the lowest number,
    /// which is the most urgent kind.
    /// </summary>
    private List<LabelsPriority> bigLabelPriority;
    /// <summary>
    /// Set by a big-label request and cleared by changeBigLabelVisible or takeNextLabel; while it
    /// is true, new requests go through the priority list.
    /// </summary>
    private bool bigLabelVisible;

    // Use this for initialization
    void Start () {
        // The list only exists after Start has run, so the big-label methods need Start to have
        // run first.
        bigLabelPriority = new List<LabelsPriority>();
		bigLabelVisible = false;
    }

    /**
     * small label
     * */
    public void updateSmallLabel(string text) {
        updateSmallLabel(text, Color.white);
    }

    /// <summary>
    /// Restarts both tweens from the beginning: alpha goes from 0 to 1 and scale from half size to
    /// full, 0.5 s each. The scale tween is told to call fadeSmallLabelOut on this game object when
    /// it completes, which chains the fade-out.
    /// </summary>
    public void updateSmallLabel(string text, Color color) {
        elements.smallLabel.color = color;
        elements.smallLabel.text = text;

        elements.smallLabelAlpha.ResetToBeginning();
        elements.smallLabelAlpha.from = 0.0f;
        elements.smallLabelAlpha.to = 1.0f;
        elements.smallLabelAlpha.duration = SMALL_LABEL_ALPHA_DURATION;
        elements.smallLabelAlpha.PlayForward();

        elements.smallLabelScale.ResetToBeginning();
        elements.smallLabelScale.from = Vector3.one * 0.5f;
        elements.smallLabelScale.to = Vector3.one;
        elements.smallLabelScale.duration = SMALL_LABEL_SCALE_DURATION;
        elements.smallLabelScale.eventReceiver = gameObject;
        elements.smallLabelScale.callWhenFinished = "fadeSmallLabelOut";
        elements.smallLabelScale.PlayForward();
    }

    /// <summary>
    /// Runs the alpha tween in reverse, from 1 to 0. It clears the scale tween's callback, which
    /// stays empty until the next update call sets it again.
    /// </summary>
    public void fadeSmallLabelOut() {
        elements.smallLabelAlpha.ResetToBeginning();
        elements.smallLabelAlpha.from = 1.0f;
        elements.smallLabelAlpha.to = 0.0f;
        elements.smallLabelAlpha.duration = SMALL_LABEL_ALPHA_DURATION;
        elements.smallLabelAlpha.delay = SMALL_LABEL_DELAY_DURATION;

        elements.smallLabelScale.eventReceiver = null;
        elements.smallLabelScale.callWhenFinished = string.Empty;

        elements.smallLabelAlpha.PlayForward();
        elements.smallLabel.alpha = 1.0f;
    }

    /**
     * medium label
     * */
    public void updateMediumLabel(string text) {
        updateMediumLabel(text, Color.white);
    }

    /// <summary>
    /// Same pop-in as the small label, but fadeMediumLabelOut holds the text for 1.5 s before
    /// fading.
    /// </summary>
    public void updateMediumLabel(string text, Color color) {
        elements.mediumLabel.color = color;
        elements.mediumLabel.text = text;

        elements.mediumLabelAlpha.ResetToBeginning();
        elements.mediumLabelAlpha.from = 0.0f;
        elements.mediumLabelAlpha.to = 1.0f;
        elements.mediumLabelAlpha.duration = MEDIUM_LABEL_ALPHA_DURATION;
        elements.mediumLabelAlpha.PlayForward();

        elements.mediumLabelScale.ResetToBeginning();
        elements.mediumLabelScale.from = Vector3.one * 0.5f;
        elements.mediumLabelScale.to = Vector3.one;
        elements.mediumLabelScale.duration = MEDIUM_LABEL_SCALE_DURATION;
        elements.mediumLabelScale.eventReceiver = gameObject;
        elements.mediumLabelScale.callWhenFinished = "fadeMediumLabelOut";
        elements.mediumLabelScale.PlayForward();
    }

    public void fadeMediumLabelOut() {
        elements.mediumLabelAlpha.ResetToBeginning();
        elements.mediumLabelAlpha.from = 1.0f;
        elements.mediumLabelAlpha.to = 0.0f;
        elements.mediumLabelAlpha.duration = MEDIUM_LABEL_ALPHA_DURATION;
        elements.mediumLabelAlpha.delay = MEDIUM_LABEL_DELAY_DURATION;

        elements.mediumLabelScale.eventReceiver = null;
        elements.mediumLabelScale.callWhenFinished = string.Empty;

        elements.mediumLabelAlpha.PlayForward();
        elements.mediumLabel.alpha = 1.0f;
    }

	/**
     * big label
     * */
	public void updateBigLabel(string text){
        updateBigLabel(text, Color.white, LabelsPriority.LABEL_PRIOTITY_LOW);
	}
	
	/// <summary>
	/// Lower values are more urgent. Example with the list at [20] while visible: a request at 30
	/// passes 20 &lt;= 30, is appended and sorted to [20, 30], and returns without animating. A
	/// request at 10 fails the test and overwrites the front, giving [10], which is then animated.
	/// When nothing is visible, a request is added only if the list is empty, and the front entry
	/// is what gets animated.
	/// </summary>
	public void updateBigLabel(string text, Color color, int priority=LabelsPriority.LABEL_PRIOTITY_LOW) {
        /**
         * Label gets into priority queue : if big label is visible and added label has no higher priority than element on the top of stack
         * */
        if (bigLabelVisible && bigLabelPriority.Count > 0)
        {
            if (bigLabelPriority[0].Priority <= priority)
            {                
                bigLabelPriority.Add(new LabelsPriority(priority, text, color));
                bigLabelPriority = bigLabelPriority.OrderBy(x => x.Priority).ToList();
                return;
            }
            else
            {
                bigLabelPriority[0] = new LabelsPriority(priority, text, color);
            }
        }
        if (bigLabelPriority.Count == 0)
        {
            bigLabelPriority.Add(new LabelsPriority(priority, text, color));
        }
        
        // animateBigLabel returns true only when it started a new pop-in. In that case the timed
        // coroutines from the previous label are stopped, so they cannot swap in another entry or
        // clear the flag partway through. Stopping them by name works because they were started by
        // name.
        if (animateBigLabel(bigLabelPriority[0].Text, bigLabelPriority[0].Color))
        {
            StopCoroutine("takeNextLabel");
            StopCoroutine("changeBigLabelVisible");
        }
        bigLabelVisible = true;
    }

	/// <summary>
	/// If the text already matches what is shown, no tween restarts. Instead, when entries are
	/// waiting, takeNextLabel is scheduled and false is returned.
	/// </summary>
	public bool animateBigLabel(string text, Color color) {
        if (elements.bigLabel.text == text)
        {
            if (bigLabelPriority.Count > 0)
                StartCoroutine("takeNextLabel");
            return false;
        }

		elements.bigLabel.color = color;
        elements.bigLabel.text = text;

        elements.bigLabelAlpha.ResetToBeginning();
        elements.bigLabelAlpha.from = 0.0f;
        elements.bigLabelAlpha.to = 1.0f;
        elements.bigLabelAlpha.duration = BIG_LABEL_ALPHA_DURATION;
        elements.bigLabelAlpha.PlayForward();

        elements.bigLabelScale.ResetToBeginning();
        elements.bigLabelScale.from = Vector3.one * 0.5f;
        elements.bigLabelScale.to = Vector3.one;
        elements.bigLabelScale.duration = BIG_LABEL_SCALE_DURATION;
        elements.bigLabelScale.eventReceiver = gameObject;
        elements.bigLabelScale.callWhenFinished = "fadeBigLabelOut";
        elements.bigLabelScale.PlayForward();
        return true;
    }

    /// <summary>
    /// After a 3 s hold the label fades out. Two coroutines then start, and each acts after 4 s:
    /// one shows the next queued entry and one clears bigLabelVisible.
    /// </summary>
    public void fadeBigLabelOut() {
        elements.bigLabelAlpha.ResetToBeginning();
        elements.bigLabelAlpha.from = 1.0f;
        elements.bigLabelAlpha.to = 0.0f;
        elements.bigLabelAlpha.duration = BIG_LABEL_ALPHA_DURATION;
        elements.bigLabelAlpha.delay = BIG_LABEL_DELAY_DURATION;

        elements.bigLabelAlpha.eventReceiver=null;
        elements.bigLabelAlpha.callWhenFinished=string.Empty;

        elements.bigLabelAlpha.PlayForward();
        elements.bigLabel.alpha = 1.0f;

        if (bigLabelPriority.Count > 0)
            StartCoroutine("takeNextLabel");

        StartCoroutine("changeBigLabelVisible");

    }

    /**
     * Actually big label not seen to player, but change bigLabelVisible to false after 4 seconds
     * */
    private System.Collections.IEnumerator changeBigLabelVisible()
    {
        // realtimeSinceStartup ignores Time.timeScale, so the 4 s still pass while the game is
        // slowed almost to a stop.
        float currentTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < 4.0f + currentTime)
        {
            yield return null;
        }
        bigLabelVisible = false;
    }

    /**
     * Call after 4 seconds after fading out to take new Label with its color
     * */
    private System.Collections.IEnumerator takeNextLabel()
    {
        float currentTime = Time.realtimeSinceStartup;
        
        while (Time.realtimeSinceStartup < 4.0f + currentTime)
        {
            yield return null;
        }

        // Shows the front entry and then drops it. If the list is empty, the flag is cleared
        // instead, so the next request displays at once.
        if (bigLabelPriority.Count > 0)
        {
            animateBigLabel(bigLabelPriority[0].Text, bigLabelPriority[0].Color);
            bigLabelPriority.RemoveAt(0);
        }
        else
            bigLabelVisible = false;
    }

    /// <summary>
    /// Shows the counter immediately and empties the list, so no queued label follows it.
    /// </summary>
    public void showCounter(string counterValue) {
		//Making it possible to show the counter immediately
        bigLabelVisible = true;

        //Removing all queued labels if we got counter to show
        if (bigLabelPriority.Count > 0)
            bigLabelPriority.RemoveRange(0, bigLabelPriority.Count);

        elements.bigLabel.color = Color.white;
        elements.bigLabel.text = counterValue;

        elements.bigLabelAlpha.ResetToBeginning();
        elements.bigLabelAlpha.from = 0.0f;
        elements.bigLabelAlpha.to = 1.0f;
        // Delays are reset to zero because fadeBigLabelOut leaves a 3 s delay on the alpha tween,
        // which would hold the counter back.
        elements.bigLabelAlpha.delay = 0.0f;
        elements.bigLabelAlpha.duration = COUNTER_ALPHA_DURATION;
        elements.bigLabelAlpha.PlayForward();

        elements.bigLabelScale.ResetToBeginning();
        // Zooms in from 20 times normal size over 0.5 s while fading in over 0.75 s.
        elements.bigLabelScale.from = Vector3.one * 20.0f;
        elements.bigLabelScale.to = Vector3.one;
        elements.bigLabelScale.delay = 0.0f;
        elements.bigLabelScale.duration = COUNTER_SCALE_DURATION;
        elements.bigLabelScale.PlayForward();
    }

    /*
     * set values
     * */
    public void updatePoints(int total) {
        // The localized prefix is joined directly to the number, with no separator added here.
        elements.PointsLabel.text = Localization.Get("points") + total;
    }
    
    public void updatePoints(int total, int added) {
        elements.PointsLabel.text = Localization.Get("points") + total;
    }
    
    public void updateTimer(string formattedTime, Color color) {
        elements.TimerLabel.color = color;
        elements.TimerLabel.text = formattedTime;
    }

    /// <summary>
    /// The total is always set, but the +N label animates only for a positive gain: updateGold(150,
    /// 0) changes just the total, while updateGold(150, 20) also shows +20.
    /// </summary>
    public void updateGold(int total, int added) {
        elements.ResourcesGoldLabel.text = total.ToString();
        if (added > 0) {
            elements.ResourcesGoldAddedLabel.text = "+" + added;
            animateGoldAddedLabel();
        }
    }

    public void updateGems(int total, int added) {
        elements.ResourcesGemsLabel.text = total.ToString();
        if (added > 0) {
            elements.ResourcesGemsAddedLabel.text = "+" + added;
            animateGemAddedLabel();
        }
    }

    public void setResources(int totalGold, int totalGems) {
        elements.ResourcesGoldLabel.text = totalGold.ToString();
        elements.ResourcesGemsLabel.text = totalGems.ToString();
    }

    /*
     * animations
     * */
    private void animateGoldAddedLabel() {
        // The +N label rises 60 units from its rest position while fading out, both over 1 s.
        elements.ResourcesGoldAddedAlpha.ResetToBeginning();
        elements.ResourcesGoldAddedAlpha.from = 1.0f;
        elements.ResourcesGoldAddedAlpha.to = 0.0f;
        elements.ResourcesGoldAddedAlpha.duration = 1.0f;
        elements.ResourcesGoldAddedAlpha.PlayForward();

        elements.ResourcesGoldAddedPosition.ResetToBeginning();
        elements.ResourcesGoldAddedPosition.from = Vector3.zero;
        elements.ResourcesGoldAddedPosition.to = new Vector3(0.0f, 60.0f, 0.0f);
        elements.ResourcesGoldAddedPosition.duration = 1.0f;
        elements.ResourcesGoldAddedPosition.PlayForward();
    }

    /// <summary>
    /// Same rise-and-fade as the gold label, for gems.
    /// </summary>
    private void animateGemAddedLabel() {
        elements.ResourcesGemsAddedAlpha.ResetToBeginning();
        elements.ResourcesGemsAddedAlpha.from = 1.0f;
        elements.ResourcesGemsAddedAlpha.to = 0.0f;
        elements.ResourcesGemsAddedAlpha.duration = 1.0f;
        elements.ResourcesGemsAddedAlpha.PlayForward();

        elements.ResourcesGemsAddedPosition.ResetToBeginning();
        elements.ResourcesGemsAddedPosition.from = Vector3.zero;
        elements.ResourcesGemsAddedPosition.to = new Vector3(0.0f, 60.0f, 0.0f);
        elements.ResourcesGemsAddedPosition.duration = 1.0f;
        elements.ResourcesGemsAddedPosition.PlayForward();
    }
}
