/*
 * Serializable group of NGUI label and tween references for three sized message labels, the timer
 * and points, and the gold and gem totals with their added-amount fade and move tweens; it only
 * holds references and has no behavior of its own.
 */
using UnityEngine;

[System.Serializable]
public class GUIElement {
	public UILabel smallLabel;
	public TweenAlpha smallLabelAlpha;
	public TweenScale smallLabelScale;
	
	public UILabel mediumLabel;
	public TweenAlpha mediumLabelAlpha;
	public TweenScale mediumLabelScale;
	
	public UILabel bigLabel;
	public TweenAlpha bigLabelAlpha;
	public TweenScale bigLabelScale;
	
	public UILabel TimerLabel;
	public UILabel PointsLabel;
	
	public UILabel ResourcesGoldLabel;
	public UILabel ResourcesGemsLabel;
	public UILabel ResourcesGoldAddedLabel;
	public UILabel ResourcesGemsAddedLabel;

	public TweenAlpha ResourcesGoldAddedAlpha;
	public TweenAlpha ResourcesGemsAddedAlpha;

	public TweenPosition ResourcesGoldAddedPosition;
	public TweenPosition ResourcesGemsAddedPosition;
	
}
