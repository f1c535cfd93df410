/*
 * For any language but English, this switches the label to bold built-in Arial and shrinks its
 * font size, using the first matching per-language entry or else the default multiplier, and it
 * can also move the label.
 */
using UnityEngine;

public class LocalizationFontChange : MonoBehaviour
{
	
	UILabel label;
	public float LABEL_SIZE_MULTIPLIER = 0.6f;
	
	public bool changeLabelLocalPosition;
	public Vector2 newLocalPosition = Vector2.zero;
	
	public AdvancedFontChange[] advancedFontChanges;
	
	[System.Serializable]
	public class AdvancedFontChange
	{
		public float sizeMultiplier;
		public string language;
		public bool changePosition;
		public Vector2 newPosition;
	}
	
	void Awake ()
	{
		label = GetComponent<UILabel>();
	}
	
	void Start()
	{
		if(Localization.language == Language.ENGLISH)
		{
			return;
		}
		if(label == null)
		{
			return;
		}
		Font font = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");
		
		label.trueTypeFont = font;
		label.fontStyle = FontStyle.Bold;
		
		if(advancedFontChanges != null)
		{
			for(int i=0;i<advancedFontChanges.Length;i++)
			{
				// The match ignores case, and the first matching entry wins, which skips the
				// default multiplier below.
				if(Localization.language.ToLower() == advancedFontChanges[i].language.ToLower())
				{
					// The cast truncates: size 25 with multiplier 0.7 gives 17.5, which becomes
					// 17.
					label.fontSize = (int)(label.fontSize * advancedFontChanges[i].sizeMultiplier);
				
					if(advancedFontChanges[i].changePosition)
					{
						// Assigning a Vector2 to localPosition sets z to 0.
						transform.localPosition = advancedFontChanges[i].newPosition;
					}
					return;
				}
			}
		}
		label.fontSize = (int)(label.fontSize * LABEL_SIZE_MULTIPLIER);
		if(changeLabelLocalPosition)
		{
			transform.localPosition = newLocalPosition;
		}
	}
}
