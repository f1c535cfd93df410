/*
 * Drives a popup panel that shows text, at most one kind of picture and a set of close buttons. It
 * is filled either directly or from a PopupInfoPriority record. Either way, setInfoData stores the
 * close style, text, picture and an optional callback with arguments. showPopup then animates the
 * main panel and only the buttons for the stored close style, so setInfoData must run first.
 * callbackIfExist later runs the stored callback with its stored arguments.
 * levelParamsToPopupPictureType maps a level's type, number and part number to a picture value,
 * warning and returning None when nothing matches.
 */
using UnityEngine;

public class PopupInfo : MonoBehaviour {

	/// <summary>
	/// Chooses which buttons showPopup animates in: Close shows the close button, Ok the ok button,
	/// YesNo both yes and no.
	/// </summary>
	public enum infoPopupCloseType {
		Close,
		Ok,
		YesNo

	}

	/// <summary>
	/// Compared against each PopupPictures entry's pictureType to pick which picture objects are
	/// active; None is also the fallback of levelParamsToPopupPictureType.
	/// </summary>
	public enum infoPopupPictureType {
		None,
		NewCatUnlocked,
		NewStuffUnlocked,
		NewLevelUnlocked_House_0_0,
		NewLevelUnlocked_Garden_0,
		NewLevelUnlocked_House_1_0,
		NewLevelUnlocked_House_1_1,
		NewLevelUnlocked_Garden_1,
		NewLevelUnlocked_House_2_0,
		NewLevelUnlocked_House_2_1,
		NewLevelUnlocked_Garden_2,
		NewLevelUnlocked_House_3_0,
		NewLevelUnlocked_House_3_1,
		NewLevelUnlocked_House_0_0_NIGHT,
		NewLevelUnlocked_Garden_0_NIGHT,
		NewLevelUnlocked_House_1_0_NIGHT,
		NewLevelUnlocked_House_1_1_NIGHT,
		NewLevelUnlocked_Garden_1_NIGHT,
		NewLevelUnlocked_House_2_0_NIGHT,
		NewLevelUnlocked_House_2_1_NIGHT,
		NewLevelUnlocked_Garden_2_NIGHT,
		NewLevelUnlocked_House_3_0_NIGHT,
		NewLevelUnlocked_House_3_1_NIGHT,
		AbortTimeChallenge,
		FirstTimeChallenge,
		RateOurGame


	}

	/// <summary>
	/// Pairs a picture object with the picture value that activates it; serializable so entries can
	/// be set in the Unity inspector.
	/// </summary>
	[System.Serializable]
	public class PopupPictures {
		public GameObject Picture;
		public infoPopupPictureType pictureType;
	}

	[System.Serializable]
	public class GUIElements {
		public UILabel mainLabel;
		public UILabel titleBarText;
		public UISprite titleBar;
		public PanelAnimationInfo mainData;
		public PanelAnimationInfo close;
		public PanelAnimationInfo yes;
		public PanelAnimationInfo no;
		public PanelAnimationInfo ok;
		/// <summary>
		/// Every entry whose pictureType equals the requested picture is activated and all others
		/// are deactivated, so duplicates all show and an unmatched value shows no picture.
		/// </summary>
		public PopupPictures[] pictures;
	}

	public GUIElements elements;

	private string text;

	private PopupCallbackManager.popupCallbackMethod callbackMethod;
	private object[] args;

	/// <summary>
	/// Defaults to Ok, so calling showPopup before any setInfoData shows only the ok button.
	/// </summary>
	private infoPopupCloseType closeType = infoPopupCloseType.Ok;

	/// <summary>
	/// Night levels use the day number plus 1000, e.g. Garden 1001 gives Garden_1_NIGHT. Garden
	/// levels and House 0 or 1000 ignore partNumber, while House 1 to 3 and 1001 to 1003 need
	/// partNumber 0 or 1. House 2 part 1 gives House_2_1, but House 1 part 2 or Garden 3 falls
	/// through to the warning.
	/// </summary>
	public static infoPopupPictureType levelParamsToPopupPictureType(LevelParams level) {

		if (level.type == PrefsKeys.LevelType.Garden) {
			if (level.number == 0) {
				return infoPopupPictureType.NewLevelUnlocked_Garden_0;
			} else if (level.number == 1) {
				return infoPopupPictureType.NewLevelUnlocked_Garden_1;
			} else if (level.number == 2) {
				return infoPopupPictureType.NewLevelUnlocked_Garden_2;
			} else if (level.number == 1000) {
				return infoPopupPictureType.NewLevelUnlocked_Garden_0_NIGHT;
			} else if (level.number == 1001) {
				return infoPopupPictureType.NewLevelUnlocked_Garden_1_NIGHT;
			} else if (level.number == 1002) {
				return infoPopupPictureType.NewLevelUnlocked_Garden_2_NIGHT;
			}
		} else if (level.type == PrefsKeys.LevelType.House) {
			if (level.number == 0) {
				return infoPopupPictureType.NewLevelUnlocked_House_0_0;
			} else if (level.number == 1) {
				if (level.partNumber == 0) {
					return infoPopupPictureType.NewLevelUnlocked_House_1_0;
				} else if (level.partNumber == 1) {
					return infoPopupPictureType.NewLevelUnlocked_House_1_1;
				}
			} else if (level.number == 2) {
				if (level.partNumber == 0) {
					return infoPopupPictureType.NewLevelUnlocked_House_2_0;
				} else if (level.partNumber == 1) {
					return infoPopupPictureType.NewLevelUnlocked_House_2_1;
				}
			} else if (level.number == 3) {
				if (level.partNumber == 0) {
					return infoPopupPictureType.NewLevelUnlocked_House_3_0;
				} else if (level.partNumber == 1) {
					return infoPopupPictureType.NewLevelUnlocked_House_3_1;
				}
			} else if (level.number == 1000) {
				return infoPopupPictureType.NewLevelUnlocked_House_0_0_NIGHT;
			} else if (level.number == 1001) {
				if (level.partNumber == 0) {
					return infoPopupPictureType.NewLevelUnlocked_House_1_0_NIGHT;
				} else if (level.partNumber == 1) {
					return infoPopupPictureType.NewLevelUnlocked_House_1_1_NIGHT;
				}
			} else if (level.number == 1002) {
				if (level.partNumber == 0) {
					return infoPopupPictureType.NewLevelUnlocked_House_2_0_NIGHT;
				} else if (level.partNumber == 1) {
					return infoPopupPictureType.NewLevelUnlocked_House_2_1_NIGHT;
				}
			} else if (level.number == 1003) {
				if (level.partNumber == 0) {
					return infoPopupPictureType.NewLevelUnlocked_House_3_0_NIGHT;
				} else if (level.partNumber == 1) {
					return infoPopupPictureType.NewLevelUnlocked_House_3_1_NIGHT;
				}
			}

		}

		Debug.LogWarning("PopupInfo, levelParamsToPopupPictureType(), level enum does not exist!");

		return infoPopupPictureType.None;

	}

	public void setInfoData(infoPopupCloseType infoCloseType, string text, infoPopupPictureType picture, bool onlyTitle = false, PopupCallbackManager.popupCallbackMethod callbackMethod = null, params object[] args) {

		closeType = infoCloseType;


		// The title bar sprite is shown only in title-only mode, and text goes to exactly one
		// label while the other is cleared, so text from an earlier use of the popup does not
		// linger.
		this.elements.titleBar.enabled = onlyTitle;

		if (onlyTitle) {
			this.elements.titleBarText.text = text;
			this.elements.mainLabel.text = string.Empty;
		} else {
			this.elements.titleBarText.text = string.Empty;
			this.elements.mainLabel.text = text;
		}
			
			// Walks every picture entry so that a picture left active by a previous popup is
			// switched off.
			for (int i = 0; i < this.elements.pictures.Length; i++) {
			if (this.elements.pictures[i].pictureType == picture) {
				NGUITools.SetActive(this.elements.pictures[i].Picture, true);
			} else {
				NGUITools.SetActive(this.elements.pictures[i].Picture, false);
			}
		}

		// A null callback replaces any earlier one, so a reused popup never fires a stale
		// callback.
		this.callbackMethod = callbackMethod;
		this.args = args;

	}

	/// <summary>
	/// Applies a queued request with the same effect as the other overload, reading each value from
	/// the record's properties.
	/// </summary>
	public void setInfoData(PopupInfoPriority popupInfo) {
		
		this.closeType = popupInfo.CloseType;

		
		
		this.elements.titleBar.enabled = popupInfo.TitleOnly;
		
		if (popupInfo.TitleOnly) {
			this.elements.titleBarText.text = popupInfo.Text;
			this.elements.mainLabel.text = string.Empty;
		} else {
			this.elements.titleBarText.text = string.Empty;
			this.elements.mainLabel.text = popupInfo.Text;
		}
		
		for (int i = 0; i < this.elements.pictures.Length; i++) {
			if (this.elements.pictures[i].pictureType == popupInfo.Picture) {
				NGUITools.SetActive(this.elements.pictures[i].Picture, true);
			} else {
				NGUITools.SetActive(this.elements.pictures[i].Picture, false);
			}
		}
		
		this.callbackMethod = popupInfo.CallbackMethod;
		this.args = popupInfo.Args;
		
	}

	/// <summary>
	/// Passing false animates everything out. Buttons outside the current close style are always
	/// animated with false, so a popup switched from YesNo to Ok hides the yes and no buttons.
	/// </summary>
	public void showPopup(bool show) {

		this.elements.mainData.Animate(show);

		switch(closeType) {

		case infoPopupCloseType.Close:
			this.elements.close.Animate(show);
			this.elements.yes.Animate(false);
			this.elements.no.Animate(false);
			this.elements.ok.Animate(false);
			break;

		case infoPopupCloseType.Ok:
			this.elements.close.Animate(false);
			this.elements.yes.Animate(false);
			this.elements.no.Animate(false);
			this.elements.ok.Animate(show);
			break;

		case infoPopupCloseType.YesNo:
			this.elements.close.Animate(false);
			this.elements.yes.Animate(show);
			this.elements.no.Animate(show);
			this.elements.ok.Animate(false);
			break;

		}

	}

	/// <summary>
	/// Does nothing when no callback was stored; when no extra arguments were given, args is an
	/// empty array.
	/// </summary>
	public void callbackIfExist() {

		if (this.callbackMethod != null) {

			this.callbackMethod(this.args);

		}

	}

}

/// <summary>
/// Holds one popup request: a priority plus the values setInfoData needs. Every field is set only
/// in the constructor and exposed read-only.
/// </summary>
public class PopupInfoPriority {

	/// <summary>
	/// Priority levels per popup kind, from 2 for the rater up to 50 for low; this class only
	/// stores the chosen value.
	/// </summary>
	public const int POPUP_PRIOTITY_RATER 		= 2;

	public const int POPUP_PRIOTITY_TIME_CHALLENGE 		= 5;

	public const int POPUP_PRIOTITY_NEW_HOUSE 	= 10;

	public const int POPUP_PRIOTITY_NEW_CAT		= 20;

	public const int POPUP_PRIOTITY_NEW_ITEM	= 30;

	public const int POPUP_PRIOTITY_INFO		= 40;

	public const int POPUP_PRIOTITY_LOW			= 50;

	private int priority;
	private string text;
	private PopupInfo.infoPopupCloseType closeType;
	private PopupInfo.infoPopupPictureType picture;
	private bool titleOnly;
	private PopupCallbackManager.popupCallbackMethod callbackMethod;
	private object[] args;

	/// <summary>
	/// The parameter order differs from setInfoData: closeType comes before text here.
	/// </summary>
	public PopupInfoPriority(int priority, PopupInfo.infoPopupCloseType closeType, string text, PopupInfo.infoPopupPictureType picture, bool titleOnly = false, PopupCallbackManager.popupCallbackMethod callbackMethod = null, params object[] args) {

		this.priority = priority;
		this.text = text;
		this.closeType = closeType;
		this.picture = picture;
		this.titleOnly = titleOnly;
		this.callbackMethod = callbackMethod;
		this.args = args;

	}

	public int Priority {
		get {return priority;}
	}
	public string Text {
		get {return text;}
	}
	public PopupInfo.infoPopupCloseType CloseType {
		get {return closeType;}
	}
	public PopupInfo.infoPopupPictureType Picture {
		get {return picture;}
	}
	public bool TitleOnly {
		get {return titleOnly;}
	}
	public PopupCallbackManager.popupCallbackMethod CallbackMethod {
		get {return callbackMethod;}
	}
	public object[] Args {
		get {return args;}
	}

}
