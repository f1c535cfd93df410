using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class CharacterCustomization : MonoBehaviour, SocialControllerInterface
{

    public bool GiveMeMoneyBitch;
    public int GiveGemsBitch;
    public int GiveGoldBitch;

    public CharacterCustomizationGUI customizationGUI;
    public Transform CharacterPosition;
    public Transform CharacterList;
    public Transform LockedCharacter;
    public Transform HatList;
    public Transform CollarList;
    public Transform GlassesList;
	public Transform ShoesList;

	private List<CharacterCustomizationInitializer> CharacterInitialization;
	private List<Transform> HatInitialization;
	private List<Transform> CollarInitialization;
	private List<Transform> GlassesInitialization;
	public List<ShoesList> ShoesInitialization;

    private const float ROAR_AFTER = 3.5f;
	private const float HIDE_POSITION_Y = 5000f;

    public CharacterCustomizationZoom characterZoom;

    private bool chooseShoes = false;

    private int ownedCharacter      = 0;
	private int ownedShoes          = -1;
	private int ownedHat            = -1;
	private int ownedCollar         = -1;
	private int ownedGlasses        = -1;

	private int currentCharacter    = 0;
    private int currentShoes        = -1;
	private int currentHat          = -1;
	private int currentCollar       = -1;
	private int currentGlasses      = -1;

	private bool chooseCharacter    = true;
	private bool chooseHat          = false;
	private bool chooseCollar       = false;
	private bool chooseGlasses      = false;

    private int forcedCharacterIndex = -1;
	private bool photoMode = false;

    private bool forceBuy = false;

    public CharacterStatsController characterStats;
    // Use this for initialization
    void Awake()
    {
        if (PrefsKeys.getForceingCharacterUpgrade() && !GameState.MultiplayerMode)
        {
            InHouseAdController.Instance.disableShowingAdsInThisScene();
        }
    }
	void Start () 
	{
		SoundManager.StopMusic();

        Time.timeScale = 1;

        MainCharacters.Instance.loadDataFromPrefs();
        StuffSingleton.Instance.loadDataFromPrefs();

		CharacterInitialization = new List<CharacterCustomizationInitializer>();
		
		foreach (Transform character in CharacterList.transform)
		{
			CharacterInitialization.Add(character.GetComponent<CharacterCustomizationInitializer>());
		}

        CharacterInitialization = CharacterInitialization.OrderBy(x=>x.name).ToList();

		HatInitialization = new List<Transform>();
		
		foreach (Transform hat in HatList.transform)
		{
			HatInitialization.Add(hat);
		}
		
		CollarInitialization = new List<Transform>();
		
		foreach (Transform collar in CollarList.transform)
		{
			CollarInitialization.Add(collar);
		}
		
		GlassesInitialization = new List<Transform>();
		
		foreach (Transform glasses in GlassesList.transform)
		{
			GlassesInitialization.Add(glasses);
		}
		
		ShoesInitialization = new List<ShoesList>();
		
		foreach (Transform shoes in ShoesList.transform)
		{
			ShoesInitialization.Add(shoes.GetComponentInChildren<ShoesList>());
        }

        TimeToUpgradeController.checkDogCondition();

        showSelectedCharacter();

        SocialControllerPro.Instance.setReceiver(this);

        SocialRewardController.socialRewardData reward = SocialRewardController.getReward();
        if (reward != null)
        {
            customizationGUI.showRewardPopup(reward.RewardInGold, reward.RewardValue);
        }

        InAppAndroid.consumeInventory();
    }

    void Update()
    {

        if (GiveMeMoneyBitch)
        {
            GiveMeMoneyBitch = false;

            PrefsKeysMain.setGems(PrefsKeysMain.getGems() + GiveGemsBitch);
            PrefsKeysMain.setGold(PrefsKeysMain.getGold() + GiveGoldBitch);
        }
    }

	void showSelectedCharacter()
	{
        if (PrefsKeys.getForceingCharacterUpgrade() && !GameState.MultiplayerMode)
        {
            
            forcedCharacterIndex = PrefsKeys.getCharacterForceToBuyIndex();
            if (forcedCharacterIndex == -1)
            {
                Debug.LogError("CharacterCustomization, showSelectedCharacter(), Character forced but index == -1!");
            }
            else if (forcedCharacterIndex == TimeToUpgradeController.CHARACTER_FORCED_INDEX_FIRST)
            {
                AnalyticsTutorials.timeToUpgradeCustomisationOpened(1);
                currentCharacter = prefsToPosition(forcedCharacterIndex);
                customizationGUI.showBuyButtonPulse(true);
				forceBuy = true;
				customizationGUI.forceBuyhideGUI();
                customizationGUI.showFakeRadioButtons(true);
                if (!PrefsKeys.getForceBuyGoldAdded())
                {
                    customizationGUI.showForceUpgradeAddMoney(MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].gold);
                }
                else
                {
                    customizationGUI.refreshForceUpdateResources();
                    customizationGUI.showFakeShop(true);
                }
            }
            else if (forcedCharacterIndex == TimeToUpgradeController.CHARACTER_FORCED_INDEX_SECOND)
            {
                AnalyticsTutorials.timeToUpgradeCustomisationOpened(2);
                currentCharacter = prefsToPosition(forcedCharacterIndex);
                customizationGUI.showBuyButtonPulse(true);
                PrefsKeys.setTimeToUpgradeShown(true);
            }
			else
			{
                currentCharacter = prefsToPosition(PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Character));
				Debug.LogError("CharacterCustomization, showSelectedCharacter(), Character index different than CHARACTER_FORCED_INDEX_FIRST and CHARACTER_FORCED_INDEX_SECOND");
			}
        }
        else
        {
            currentCharacter = prefsToPosition(PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Character));
        }

        currentHat = PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Hat,-1);
		currentCollar = PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Collar,-1);
		currentGlasses = PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Glasses,-1);
        currentShoes = PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Shoes,-1);

        ownedCharacter = prefsToPosition(PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Character));
        ownedHat = currentHat;
        ownedCollar = currentCollar;
        ownedGlasses = currentGlasses;
        ownedShoes = currentShoes;

		showCharacter(currentCharacter);


        Invoke("showCurrentStuff", 0.1f);

	}

    public void addMoneyForFirstForceBuy()
    {
        if (forcedCharacterIndex == 0 && !PrefsKeys.getForceBuyGoldAdded())
        {
        currentCharacter = prefsToPosition(forcedCharacterIndex);
            PrefsKeysMain.addGoldPositive(MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].gold);
            customizationGUI.refreshForceUpdateResources();
            PrefsKeys.setForceBuyGoldAdded(true);

            SoundManager.PlayCappedSFX(GAMESounds.goldSound, GAMESounds.CAPPED_ID, SoundManager.Instance.volumeSFX, SoundManager.Instance.pitchSFX, Vector3.zero);
        }
    }

    int prefsToPosition(int indexInSingleton)
    {
        for (int i = 0; i < CharacterInitialization.Count; i++)
        {
            if (indexInSingleton == CharacterInitialization[i].characterNumber)
            {
                return i;
            }
        }
        Debug.LogWarning("CharacterCustomization, prefsToPosition(), number not found, returning 0!");
        return 0;
    }
    void showCurrentStuff()
    {
        showHat(currentHat);
        showCollar(currentCollar);
        showGlasses(currentGlasses);
        showShoes(currentShoes);
        showCharacter(currentCharacter);

        customizationGUI.showLeftArrow(true);
        customizationGUI.showRightArrow(true);
    }


	public void changeItemPrevious()
	{
        hideWouldYouLikeToBuyPopup();
		
        customizationGUI.showRightArrow(true);
        if (chooseCharacter)
        {        
                    currentCharacter--;
                    if (currentCharacter < 0)
                    {
                        currentCharacter = CharacterInitialization.Count - 1;
                    }
                    else
                    {
                        customizationGUI.showLeftArrow(true);
                    }

                showHat(currentHat);
                showCollar(currentCollar);
                showGlasses(currentGlasses);
                showShoes(currentShoes);
                showCharacter(currentCharacter);
        	if (AMenu.off_ctr)
        		AMenu.mInstance.showNativeInterstitial(8, 0);
        }
        else if (chooseHat)
        {
            currentHat--;

            if (currentHat < -1)
            {
                currentHat = HatInitialization.Count -1;
            }
            else
            {
                customizationGUI.showLeftArrow(true);
            }

            if (currentHat > -1 && StuffSingleton.Instance.hats[currentHat].prefsParams.visible == false)
            {
                changeItemPrevious();
                return;
            }

			showHat(currentHat);
        }
        else if (chooseCollar)
        {
            currentCollar--;

            if (currentCollar < -1)
            {
                currentCollar = CollarInitialization.Count -1;
            }
            else
            {
                customizationGUI.showLeftArrow(true);
            }

            if (currentCollar > -1 && StuffSingleton.Instance.collars[currentCollar].prefsParams.visible == false)
            {
                changeItemPrevious();
                return;
            }

			showCollar(currentCollar);
        }
        else if (chooseGlasses)
        {
            currentGlasses--;

            if (currentGlasses < -1)
            {
                currentGlasses = GlassesInitialization.Count -1;
            }
            else
            {
                customizationGUI.showLeftArrow(true);
            }

            if (currentGlasses > -1 && StuffSingleton.Instance.glasses[currentGlasses].prefsParams.visible == false)
            {
                changeItemPrevious();
                return;
            }

			showGlasses(currentGlasses);
		}
		else if (chooseShoes)
		{
				currentShoes--;
				
				if (currentShoes < -1)
				{
					currentShoes = ShoesInitialization.Count -1;
				}
				else
				{
                    customizationGUI.showLeftArrow(true);
				}

				if (currentShoes > -1 && StuffSingleton.Instance.shoes[currentShoes].prefsParams.visible == false)
				{
					changeItemPrevious();
					return;
				}

				showShoes(currentShoes);
			}
        
	}
	
	public void changeItemNext()
	{
        hideWouldYouLikeToBuyPopup();
        customizationGUI.showLeftArrow(true);
		
		if (chooseCharacter)
		{
                currentCharacter++;
                if (currentCharacter > CharacterInitialization.Count - 1)
                {
                    currentCharacter = 0;
                }
                else
                {
                    customizationGUI.showRightArrow(true);
                }

			showHat(currentHat);
			showCollar(currentCollar);
			showGlasses(currentGlasses);
			showShoes(currentShoes);
            showCharacter(currentCharacter);
        	if (AMenu.off_ctr)
        		AMenu.mInstance.showNativeInterstitial(8, 0);
		}
		else if (chooseHat)
		{
            currentHat++;

            if (currentHat > HatInitialization.Count-1)
            {
				currentHat = -1;
            }
            else
            {
                customizationGUI.showRightArrow(true);
            }

            if (currentHat > -1 && StuffSingleton.Instance.hats[currentHat].prefsParams.visible == false)
            {
                changeItemNext();
                return;
            }

			showHat(currentHat);
		}
        else if (chooseCollar)
        {
            currentCollar++;
            
            if (currentCollar > CollarInitialization.Count-1)
            {
				currentCollar = -1;
            }
            else
            {
                customizationGUI.showRightArrow(true);
            }

            if (currentCollar > -1 && StuffSingleton.Instance.collars[currentCollar].prefsParams.visible == false)
            {
                changeItemNext();
                return;
            }

			showCollar(currentCollar);
		}
        else if (chooseGlasses)
        {
            currentGlasses++;

            if (currentGlasses > GlassesInitialization.Count-1)
            {
                currentGlasses = -1;
            }
            else
            {
                customizationGUI.showRightArrow(true);
            }

            if (currentGlasses > -1 && StuffSingleton.Instance.glasses[currentGlasses].prefsParams.visible == false)
            {
                changeItemNext();
                return;
            }

			showGlasses(currentGlasses);
		}
		else if (chooseShoes)
		{
				currentShoes++;
				
				if (currentShoes > ShoesInitialization.Count-1)
				{
					currentShoes = -1;
				}
				else
				{
                    customizationGUI.showRightArrow(true);
				}

				if (currentShoes > -1 && StuffSingleton.Instance.shoes[currentShoes].prefsParams.visible == false)
				{
					changeItemNext();
					return;
				}

				showShoes(currentShoes);
			}
        hideWouldYouLikeToBuyPopup();
	}
	
	void showCharacter(int currentCharacter)
	{
		showRoar();
	    int characterCount = CharacterInitialization.Count;
		Vector3 hideVector = new Vector3(0f, HIDE_POSITION_Y, 0f);
		
		if (this.currentCharacter == forcedCharacterIndex)
        {
			customizationGUI.showBuyButtonPulse(true);
		}
		else
		{
			customizationGUI.showBuyButtonPulse(false);
		}
		
		if (this.currentCharacter >= forcedCharacterIndex && forcedCharacterIndex > -1 && ownedCharacter < forcedCharacterIndex && forcedCharacterIndex > -1)
		{
			customizationGUI.showBuyTip(true);
		}
		else
		{
			customizationGUI.showBuyTip(false);
		}

        setCharacterStats(MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber]);

		
		if (MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].prefsParams.unlocked == false)
		{
			showPlayButton(false);
			if (MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].gold > 0)
			{
				customizationGUI.setPrice(true, MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].gold);
                customizationGUI.showPrice(true);
                customizationGUI.showPhotoButton(false);
			}
			else if (MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].gems > 0)
			{
				customizationGUI.setPrice(false, MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].gems);
                customizationGUI.showPrice(true);
                customizationGUI.showPhotoButton(false);
			}
            else
            {
                Debug.LogWarning("character " + MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].displayName + " has both gems and gold == 0!");
            }
			showCatButton(true);
		}
		else
		{
			showPlayButton(true);
			customizationGUI.showPrice(false);
			
            if (!forceBuy)
            {
                customizationGUI.showPhotoButton(true);
            }

			ownedCharacter = this.currentCharacter;
			
			showCatButton(false);
		}
		if (MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].prefsParams.visible == true)
		{
			customizationGUI.changeDisplayName(Localization.Get(MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].displayName));
			
			for (int i = 0 ; i < characterCount ; i++)
			{
				if (i == currentCharacter)
				{
					CharacterInitialization[i].transform.localPosition = CharacterPosition.localPosition;
					CharacterInitialization[i].transform.localRotation = CharacterPosition.localRotation;
				}
				else
				{
					CharacterInitialization[i].transform.localPosition = hideVector;
				}
			}
			
			LockedCharacter.localPosition = hideVector;
		}
		else
		{
			showPlayButton(false);
			customizationGUI.showPrice(false);
            customizationGUI.showPhotoButton(false);
			customizationGUI.changeDisplayName("? ? ?");
			
			for (int i = 0 ; i < characterCount ; i++)
			{
				CharacterInitialization[i].transform.localPosition = hideVector;
			}
			
			LockedCharacter.localPosition = CharacterPosition.localPosition;
		}
	}
	
	void showHat(int currentHat)
	{
		int hatCount = HatInitialization.Count;
		Vector3 hideVector = new Vector3(0f, HIDE_POSITION_Y, 0f);
		
		if (currentHat > -1)
		{
			if (chooseHat)
			{
				if (StuffSingleton.Instance.hats[currentHat].prefsParams.unlocked == false)
				{
					showPlayButton(false);
                    if (StuffSingleton.Instance.hats[currentHat].gold > 0)
                    {
						customizationGUI.setPrice(true, StuffSingleton.Instance.hats[currentHat].gold);
                        customizationGUI.showPrice(true);
					}
                    else if (StuffSingleton.Instance.hats[currentHat].gems > 0)
					{
						customizationGUI.setPrice(false, StuffSingleton.Instance.hats[currentHat].gems);
                        customizationGUI.showPrice(true);
					}
                    else
                    {
                        Debug.LogWarning("Hat " + StuffSingleton.Instance.hats[currentHat].displayName + " has both gems and gold == 0!");
                    }
					
					showCatButton(true);
				}
				else
				{
					showPlayButton(true);
					customizationGUI.showPrice(false);
					
					ownedHat = this.currentHat;
					
					showCatButton(false);
				}
			}
			
            customizationGUI.changeDisplayName(Localization.Get(StuffSingleton.Instance.hats[currentHat].displayName));
			
			
			for (int i = 0 ; i < hatCount ; i++)
			{
				if (i == currentHat)
				{
					CharacterStats characterStats = CharacterInitialization[currentCharacter].GetComponent<CharacterCustomizationInitializer>().getStats();
					HatInitialization[i].parent = characterStats.hatGrip;
					HatInitialization[i].localPosition = -StuffSingleton.Instance.hats[currentHat].CenterPoint[0].localPosition;
					HatInitialization[i].localRotation = Quaternion.identity;
					HatInitialization[i].localScale = Vector3.one * MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].hatScale;
				}
				else
				{
					HatInitialization[i].parent = HatList;
					HatInitialization[i].localPosition = hideVector;
				}
			}
		}
		else
		{
			if (chooseHat)
			{
				showPlayButton(true);
				customizationGUI.changeDisplayName(Localization.Get("none"));
				customizationGUI.showPrice(false);
				
				ownedHat = this.currentHat;
			}
			
			for (int i = 0 ; i < hatCount ; i++)
			{
				HatInitialization[i].parent = HatList;
				HatInitialization[i].localPosition = hideVector;
			}
		}
	}

    void showCollar(int currentCollar)
    {
		int collarCount = CollarInitialization.Count;
		Vector3 hideVector = new Vector3(0f, HIDE_POSITION_Y, 0f);
		
		if (currentCollar > -1)
		{
            if (StuffSingleton.Instance.collars[currentCollar].prefsParams.visible == false)
            {
                Debug.LogWarning("Collar " + StuffSingleton.Instance.collars[currentCollar].displayName + " has vissible == false");
            }
			
			if (chooseCollar)
			{
				if (StuffSingleton.Instance.collars[currentCollar].prefsParams.unlocked == false)
				{
					showPlayButton(false);
					if (StuffSingleton.Instance.collars[currentCollar].gold > 0)
					{
						customizationGUI.setPrice(true, StuffSingleton.Instance.collars[currentCollar].gold);
                        customizationGUI.showPrice(true);
					}
					else if (StuffSingleton.Instance.collars[currentCollar].gems > 0)
					{
						customizationGUI.setPrice(false, StuffSingleton.Instance.collars[currentCollar].gems);
                        customizationGUI.showPrice(true);
					}
                    else
                    {
                        Debug.LogWarning("Collar " + StuffSingleton.Instance.collars[currentCollar].displayName + " has both gems and gold == 0!");
                    }
					
					showCatButton(true);
				}
				else
				{
					showPlayButton(true);
					customizationGUI.showPrice(false);
					
					ownedCollar = this.currentCollar;
					
					showCatButton(false);
				}
			}
			
            customizationGUI.changeDisplayName(Localization.Get(StuffSingleton.Instance.collars[currentCollar].displayName));
			
			for (int i = 0 ; i < collarCount ; i++)
			{
				if (i == currentCollar)
				{
					CharacterStats characterStats = CharacterInitialization[currentCharacter].GetComponent<CharacterCustomizationInitializer>().getStats();
					CollarInitialization[i].parent = characterStats.collarGrip;
					CollarInitialization[i].localPosition = -StuffSingleton.Instance.collars[currentCollar].CenterPoint[0].localPosition;
					CollarInitialization[i].localRotation = Quaternion.identity;
					CollarInitialization[i].localScale = Vector3.one * MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].collarScale;
				}
				else
				{
					CollarInitialization[i].parent = HatList;
					CollarInitialization[i].localPosition = hideVector;
				}
			}
		}
		else
		{
			if (chooseCollar)
			{
				showPlayButton(true);
				customizationGUI.changeDisplayName(Localization.Get("none"));
				customizationGUI.showPrice(false);
				
				ownedCollar = this.currentCollar;
			}
			
			for (int i = 0 ; i < collarCount ; i++)
			{
				CollarInitialization[i].parent = CollarList;
				CollarInitialization[i].localPosition = hideVector;
			}
		}
    }

    void showGlasses(int currentGlasses)
    {
        int glassesCount = GlassesInitialization.Count;
		Vector3 hideVector = new Vector3(0f, HIDE_POSITION_Y, 0f);

		if (currentGlasses > -1)
		{
            if (StuffSingleton.Instance.glasses[currentGlasses].prefsParams.visible == false)
            {
                Debug.LogWarning("Glasses " + StuffSingleton.Instance.glasses[currentGlasses].displayName + " has vissible == false");
            }
			
			if (chooseGlasses)
			{
				if (StuffSingleton.Instance.glasses[currentGlasses].prefsParams.unlocked == false)
				{
					showPlayButton(false);
					
					if (StuffSingleton.Instance.glasses[currentGlasses].gold > 0)
					{
						customizationGUI.setPrice(true, StuffSingleton.Instance.glasses[currentGlasses].gold);
                        customizationGUI.showPrice(true);
					}
                    else if (StuffSingleton.Instance.glasses[currentGlasses].gems > 0)
					{
						customizationGUI.setPrice(false, StuffSingleton.Instance.glasses[currentGlasses].gems);
                        customizationGUI.showPrice(true);
					}
                    else
                    {
                        Debug.LogWarning("Glasses " + StuffSingleton.Instance.glasses[currentGlasses].displayName + " has both gems and gold == 0!");
                    }
					
					showCatButton(true);
				}
				else
				{
					showPlayButton(true);
					customizationGUI.showPrice(false);
					
					ownedGlasses = this.currentGlasses;
					
					showCatButton(false);
				}
			}
			
            customizationGUI.changeDisplayName(Localization.Get(StuffSingleton.Instance.glasses[currentGlasses].displayName));
			
			for (int i = 0 ; i < glassesCount ; i++)
			{
				if (i == currentGlasses)
				{
					CharacterStats characterStats = CharacterInitialization[currentCharacter].getStats();
					GlassesInitialization[i].parent = characterStats.glassesGrip;
					GlassesInitialization[i].localPosition = -StuffSingleton.Instance.glasses[currentGlasses].CenterPoint[0].localPosition;
					GlassesInitialization[i].localRotation = Quaternion.identity;
					GlassesInitialization[i].localScale = Vector3.one * MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].glassesScale;
				}
				else
				{
					GlassesInitialization[i].parent = GlassesList;
					GlassesInitialization[i].localPosition = hideVector;
				}
			}
		}
		else
		{
			if (chooseGlasses)
			{
				showPlayButton(true);
				customizationGUI.changeDisplayName(Localization.Get("none"));
				customizationGUI.showPrice(false);
				
				ownedGlasses = this.currentGlasses;
			}
			
			for (int i = 0 ; i < glassesCount ; i++)
			{
				GlassesInitialization[i].parent = GlassesList;
				GlassesInitialization[i].localPosition = hideVector;
			}
		}
	}
	
	void showShoes(int currentShoes)
	{
		int shoesCount = ShoesInitialization.Count;
		Vector3 hideVector = new Vector3(0f, HIDE_POSITION_Y, 0f);
		
		if (currentShoes > -1)
		{
			if (StuffSingleton.Instance.shoes[currentShoes].prefsParams.visible == false)
			{
				Debug.LogWarning("Shoes " + StuffSingleton.Instance.shoes[currentShoes].displayName + " has vissible == false");
			}
			
			if (chooseShoes)
			{
				if (StuffSingleton.Instance.shoes[currentShoes].prefsParams.unlocked == false)
				{
					showPlayButton(false);
					
					if (StuffSingleton.Instance.shoes[currentShoes].gold > 0)
					{
						customizationGUI.setPrice(true, StuffSingleton.Instance.shoes[currentShoes].gold);
						customizationGUI.showPrice(true);
					}

					else if (StuffSingleton.Instance.shoes[currentShoes].gems > 0)
					{
						customizationGUI.setPrice(false, StuffSingleton.Instance.shoes[currentShoes].gems);
						customizationGUI.showPrice(true);
					}

                    else
                    {
                        Debug.LogWarning("Shoes " + StuffSingleton.Instance.shoes[currentShoes].displayName + " has both gems and gold == 0!");
                    }

				}
				else
				{
					showPlayButton(true);
					customizationGUI.showPrice(false);
					
					ownedShoes = this.currentShoes;
					
				}
			}
			
            customizationGUI.changeDisplayName(Localization.Get(StuffSingleton.Instance.shoes[currentShoes].displayName));
			
			for (int i = 0 ; i < shoesCount ; i++)
			{
				if (i == currentShoes)
				{
                    CharacterStats characterStats = CharacterInitialization[currentCharacter].getStats();
					ShoesInitialization[i].frontLeft.parent = characterStats.shoesFrontLeft;
					ShoesInitialization[i].frontLeft.localPosition = -StuffSingleton.Instance.shoes[currentShoes].CenterPoint[0].localPosition;
					ShoesInitialization[i].frontLeft.localRotation = Quaternion.identity;
					ShoesInitialization[i].frontLeft.localScale = Vector3.one *  MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].shoesScale;

					ShoesInitialization[i].frontRight.parent = characterStats.shoesFrontRight;
					ShoesInitialization[i].frontRight.localPosition = -StuffSingleton.Instance.shoes[currentShoes].CenterPoint[1].localPosition;
					ShoesInitialization[i].frontRight.localRotation = Quaternion.identity;
					ShoesInitialization[i].frontRight.localScale = new Vector3(-1f,1f,1f) *  MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].shoesScale;

					ShoesInitialization[i].backLeft.parent = characterStats.shoesBackLeft;
					ShoesInitialization[i].backLeft.localPosition = -StuffSingleton.Instance.shoes[currentShoes].CenterPoint[2].localPosition;
					ShoesInitialization[i].backLeft.localRotation = Quaternion.identity;
					ShoesInitialization[i].backLeft.localScale = Vector3.one *  MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].shoesScale;

					ShoesInitialization[i].backRight.parent = characterStats.shoesBackRight;
					ShoesInitialization[i].backRight.localPosition = -StuffSingleton.Instance.shoes[currentShoes].CenterPoint[3].localPosition;
					ShoesInitialization[i].backRight.localRotation = Quaternion.identity;
					ShoesInitialization[i].backRight.localScale = new Vector3(-1f,1f,1f) *  MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].shoesScale;
				}
				else
				{
					ShoesInitialization[i].frontLeft.parent = ShoesList;
					ShoesInitialization[i].frontLeft.localPosition = hideVector;
					
					ShoesInitialization[i].frontRight.parent = ShoesList;
					ShoesInitialization[i].frontRight.localPosition = hideVector;
					
					ShoesInitialization[i].backLeft.parent = ShoesList;
					ShoesInitialization[i].backLeft.localPosition = hideVector;
					
					ShoesInitialization[i].backRight.parent = ShoesList;
					ShoesInitialization[i].backRight.localPosition = hideVector;
				}
			}
		}
		else
		{
			if (chooseShoes)
			{
				showPlayButton(true);
				customizationGUI.changeDisplayName(Localization.Get("none"));
				customizationGUI.showPrice(false);
				
				ownedShoes = this.currentShoes;
			}
			
			for (int i = 0 ; i < shoesCount ; i++)
			{
				ShoesInitialization[i].frontLeft.parent = ShoesList;
				ShoesInitialization[i].frontLeft.localPosition = hideVector;

				ShoesInitialization[i].frontRight.parent = ShoesList;
				ShoesInitialization[i].frontRight.localPosition = hideVector;

				ShoesInitialization[i].backLeft.parent = ShoesList;
				ShoesInitialization[i].backLeft.localPosition = hideVector;

				ShoesInitialization[i].backRight.parent = ShoesList;
				ShoesInitialization[i].backRight.localPosition = hideVector;
			}
		}
	}
	
	void showRoar()
	{
		CancelInvoke("characterRoar");
		Invoke("characterRoar", ROAR_AFTER);
	}
	
	void characterRoar()
	{
        CharacterInitialization[currentCharacter].GetComponent<CharacterCustomizationInitializer>().getInteractionAnimationManager().playFocusAnimation(1);
		CancelInvoke("backToIdleAnimation");
		Invoke("backToIdleAnimation", ROAR_AFTER);
	}
	
	void backToIdleAnimation()
	{
        CharacterInitialization[currentCharacter].GetComponent<CharacterCustomizationInitializer>().getInteractionAnimationManager().backToIdle();
	}

    public void buyCurrentItem()
    {
        if (chooseCharacter)
        {
            buyCurrentCharacter();
        }
        else if (chooseHat)
        {
            buyCurrentHat();
        }
        else if (chooseCollar)
        {
            buyCurrentCollar();
        }
        else if (chooseGlasses)
        {
            buyCurrentGlasses();
        }
        else if (chooseShoes)
        {
            buyCurrentShoes();
        }
    CloudPrefsManager.Instance.stuffBought();
    }

	void buyCurrentCharacter()
	{
		int gems = MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].gems;
		int gold = MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].gold;

        int availableGems;
        int availableGold;
		
		if (gems > 0)
		{
            availableGems = PrefsKeysMain.getGems();
            if (availableGems >= gems)
            {
                PrefsKeysMain.setGems(availableGems - gems);
                GeneralStatsCounter.Instance.addTotalGemsSpent(gems, PrefsKeysMain.PurchaseCategory.Character);

                if (PrefsKeys.getForceingCharacterUpgrade() && !GameState.MultiplayerMode)
                {
                    customizationGUI.refreshForceUpdateResources();
                    if (forcedCharacterIndex == 0)
                    {
                        AnalyticsTutorials.timeToUpgradeBoughtCharacter(1, MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].displayName);
                    }
                    else if (forcedCharacterIndex == 1)
                    {
                        AnalyticsTutorials.timeToUpgradeBoughtCharacter(2, MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].displayName);
                    }
                }
            }
            else
            {
                openShop();
                return;
            }
		}
		else if (gold > 0)
		{
            availableGold = PrefsKeysMain.getGold();
            if (availableGold >= gold)
            {
                PrefsKeysMain.setGold(availableGold - gold);
                GeneralStatsCounter.Instance.addTotalGoldSpent(gold, PrefsKeysMain.PurchaseCategory.Character);

                if (PrefsKeys.getForceingCharacterUpgrade() && !GameState.MultiplayerMode)
                {
                    customizationGUI.refreshForceUpdateResources();
                    if (forcedCharacterIndex == 0)
                    {
                        AnalyticsTutorials.timeToUpgradeBoughtCharacter(1, MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].displayName);
                    }
                    else if (forcedCharacterIndex == 1)
                    {
                        AnalyticsTutorials.timeToUpgradeBoughtCharacter(2, MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].displayName);
                    }
                }
            }
            else
            {
                openShop();
                return;
            }
		}
        else
        {
            Debug.LogWarning("character " + MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].displayName + " has both gems and gold == 0!");
        }

        ownedCharacter = currentCharacter;

        MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].prefsParams.unlocked = true;
        MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].prefsParams.purchased = true;
        MainCharacters.Instance.saveCharacterPrefs(CharacterInitialization[currentCharacter].characterNumber);
        
		showCharacter(currentCharacter);

        AchievementsController.Instance.CheckCharacterAchievements();
        
        string name = MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].displayName;
        AnalyticsController.reportBuyCat("character", CharacterInitialization[currentCharacter].characterNumber);

        MissionController.Instance.increaseBuyStuff(PrefsKeys.StuffType.Character);

        if (forceBuy)
		{
			play();
		}
	}
	
	
	
	void buyCurrentHat()
	{
        int gems = StuffSingleton.Instance.hats[currentHat].gems;
        int gold = StuffSingleton.Instance.hats[currentHat].gold;

        int availableGems;
        int availableGold;

		if (gems > 0)
		{
            availableGems = PrefsKeysMain.getGems();
            if (availableGems >= gems)
            {
                PrefsKeysMain.setGems(availableGems - gems);

                GeneralStatsCounter.Instance.addTotalGemsSpent(gems, PrefsKeysMain.PurchaseCategory.Hat);
            }
            else
            {
                openShop();
                return;
            }
		}
		else if (gold > 0)
		{
            availableGold = PrefsKeysMain.getGold();
            if (availableGold >= gold)
            {
                PrefsKeysMain.setGold(availableGold - gold);


                GeneralStatsCounter.Instance.addTotalGoldSpent(gold, PrefsKeysMain.PurchaseCategory.Hat);
            }
            else
            {
                openShop();
                return;
            }
		}
        else
        {
            Debug.LogWarning("Hat " + MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].displayName + " has both gems and gold == 0!");
            return;
        }

        ownedHat = currentHat;

        StuffSingleton.Instance.hats[currentHat].prefsParams.unlocked = true;
        StuffSingleton.Instance.hats[currentHat].prefsParams.purchased = true;
        StuffSingleton.Instance.saveStuffPrefs(currentHat, PrefsKeys.StuffType.Hat);
		
		showHat(currentHat);

        string name = StuffSingleton.Instance.hats[currentHat].displayName;
        AchievementsController.Instance.CheckHatAchievements();

        AnalyticsController.reportBuy("hat", name, gold, gems);

        MissionController.Instance.increaseBuyStuff(PrefsKeys.StuffType.Hat);
    }


    void buyCurrentCollar()
    {
        int gems = StuffSingleton.Instance.collars[currentCollar].gems;
        int gold = StuffSingleton.Instance.collars[currentCollar].gold;

        int availableGems;
        int availableGold;

		if (gems > 0)
		{
            availableGems = PrefsKeysMain.getGems();
            if (availableGems >= gems)
            {
                PrefsKeysMain.setGems(availableGems - gems);


                GeneralStatsCounter.Instance.addTotalGemsSpent(gems, PrefsKeysMain.PurchaseCategory.Collar);
            }
            else
            {
                openShop();
                return;
            }
		}
		else if (gold > 0)
		{
            availableGold = PrefsKeysMain.getGold();
            if (availableGold >= gold)
            {
                PrefsKeysMain.setGold(availableGold - gold);

                GeneralStatsCounter.Instance.addTotalGoldSpent(gold, PrefsKeysMain.PurchaseCategory.Collar);
            }
            else
            {
                openShop();
                return;
            }
		}
        else
        {
            Debug.LogWarning("Collar " + MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].displayName + " has both gems and gold == 0!");
            return;
        }
        ownedCollar = currentCollar;

        StuffSingleton.Instance.collars[currentCollar].prefsParams.unlocked = true;
        StuffSingleton.Instance.collars[currentCollar].prefsParams.purchased = true;
        StuffSingleton.Instance.saveStuffPrefs(currentCollar, PrefsKeys.StuffType.Collar);
		
		showCollar(currentCollar);

        string name = StuffSingleton.Instance.collars[currentCollar].displayName;
        AchievementsController.Instance.CheckCollarAchievements();

        AnalyticsController.reportBuy("collar", name, gold, gems);

        MissionController.Instance.increaseBuyStuff(PrefsKeys.StuffType.Collar);
    }
		
	void buyCurrentGlasses()
	{
        int gems = StuffSingleton.Instance.glasses[currentGlasses].gems;
        int gold = StuffSingleton.Instance.glasses[currentGlasses].gold;

        int availableGems;
        int availableGold;

		if (gems > 0)
		{
            availableGems = PrefsKeysMain.getGems();
            if (availableGems >= gems)
            {
                PrefsKeysMain.setGems(availableGems - gems);

                GeneralStatsCounter.Instance.addTotalGemsSpent(gems, PrefsKeysMain.PurchaseCategory.Glasses);
            }
            else
            {
                openShop();
                return;
            }
		}
		else if (gold > 0)
		{
            availableGold = PrefsKeysMain.getGold();
            if (availableGold >= gold)
            {
                PrefsKeysMain.setGold(availableGold - gold);

                GeneralStatsCounter.Instance.addTotalGoldSpent(gold, PrefsKeysMain.PurchaseCategory.Glasses);
            }
            else
            {
                openShop();
                return;
            }
		}
        else
        {
            Debug.LogWarning("Glasses " + MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].displayName + " has both gems and gold == 0!");
            return;
        }
        ownedGlasses = currentGlasses;

        StuffSingleton.Instance.glasses[currentGlasses].prefsParams.unlocked = true;
        StuffSingleton.Instance.glasses[currentGlasses].prefsParams.purchased = true;
        StuffSingleton.Instance.saveStuffPrefs(currentGlasses, PrefsKeys.StuffType.Glasses);
		
		showGlasses(currentGlasses);

        string name = StuffSingleton.Instance.glasses[currentGlasses].displayName;
        AchievementsController.Instance.CheckGlassesAchievements();

        AnalyticsController.reportBuy("glasses", name, gold, gems);

        MissionController.Instance.increaseBuyStuff(PrefsKeys.StuffType.Glasses);
    }
	 
	void buyCurrentShoes()
	{
        int gems = StuffSingleton.Instance.shoes[currentShoes].gems;
        int gold = StuffSingleton.Instance.shoes[currentShoes].gold;

        int availableGems;
        int availableGold;

		if (gems > 0)
		{
            availableGems = PrefsKeysMain.getGems();
            if (availableGems >= gems)
            {
                PrefsKeysMain.setGems(availableGems - gems);

                GeneralStatsCounter.Instance.addTotalGemsSpent(gems, PrefsKeysMain.PurchaseCategory.Shoes);
            }
            else
            {
                openShop();
                return;
            }
		}
		else if (gold > 0)
		{
            availableGold = PrefsKeysMain.getGold();
            if (availableGold >= gold)
            {
                PrefsKeysMain.setGold(availableGold - gold);

                GeneralStatsCounter.Instance.addTotalGoldSpent(gold, PrefsKeysMain.PurchaseCategory.Shoes);
            }
            else
            {
                openShop();
                return;
            }
		}
        else
        {
            Debug.LogWarning("Shoes " + MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].displayName + " has both gems and gold == 0!");
            return;
        }

        ownedShoes = currentShoes;

        StuffSingleton.Instance.shoes[currentShoes].prefsParams.unlocked = true;
        StuffSingleton.Instance.shoes[currentShoes].prefsParams.purchased = true;
        StuffSingleton.Instance.saveStuffPrefs(currentShoes, PrefsKeys.StuffType.Shoes);
		
		showShoes(currentShoes);
        string name = StuffSingleton.Instance.shoes[currentShoes].displayName;
        AnalyticsController.reportBuy("shoes", name, gold, gems);

        MissionController.Instance.increaseBuyStuff(PrefsKeys.StuffType.Shoes);
    }

    public void radioButtonChooseCharacter()
	{
        chooseCharacter = true;
		chooseHat = false;
		chooseCollar = false;
		chooseGlasses = false;

        customizationGUI.CharacterRadioButtonActive(true);
		
		if (currentHat != ownedHat)
		{
			currentHat = ownedHat;
			showHat(ownedHat);
		}
		
		if (currentCollar != ownedCollar)
		{
			currentCollar = ownedCollar;
			showCollar(ownedCollar);
		}
		
		if (currentGlasses != ownedGlasses)
		{
			currentGlasses = ownedGlasses;
			showGlasses(ownedGlasses);
		}

		chooseShoes = false;
		if (currentShoes != ownedShoes)
		{
			currentShoes = ownedShoes;
			showShoes(ownedShoes);
		}
		
		showCharacter(currentCharacter);
		
		characterZoom.zoom(false);

        hideWouldYouLikeToBuyPopup();

        AMenu.mInstance.showNativeInterstitial(10, 0);
	}

	public void radioButtonChooseCollar()
	{
        chooseCharacter = false;
		chooseHat = false;
		chooseCollar = true;
		chooseGlasses = false;

        customizationGUI.CharacterRadioButtonActive(false);
		
		if (currentCharacter != ownedCharacter)
		{
			currentCharacter = ownedCharacter;
			showCharacter(ownedCharacter);
		}
		
		if (currentGlasses != ownedGlasses)
		{
			currentGlasses = ownedGlasses;
			showGlasses(ownedGlasses);
		}
		
		if (currentHat != ownedHat)
		{
			currentHat = ownedHat;
			showHat(ownedHat);
		}

		chooseShoes = false;
		if (currentShoes != ownedShoes)
		{
			currentShoes = ownedShoes;
			showShoes(ownedShoes);
		}
		
		showCollar(currentCollar);
		
		characterZoom.zoom(true);

        hideWouldYouLikeToBuyPopup();

        AMenu.mInstance.showNativeInterstitial(10, 0);

    }

    public void radioButtonChooseHat()
	{
        chooseCharacter = false;
		chooseHat = true;
		chooseCollar = false;
		chooseGlasses = false;

        customizationGUI.CharacterRadioButtonActive(false);
		
		if (currentCharacter != ownedCharacter)
		{
			currentCharacter = ownedCharacter;
			showCharacter(ownedCharacter);
		}
		
		if (currentCollar != ownedCollar)
		{
			currentCollar = ownedCollar;
			showCollar(ownedCollar);
		}
		
		if (currentGlasses != ownedGlasses)
		{
			currentGlasses = ownedGlasses;
			showGlasses(ownedGlasses);
		}

		chooseShoes = false;
		if (currentShoes != ownedShoes)
		{
			currentShoes = ownedShoes;
			showShoes(ownedShoes);
		}
		
		showHat(currentHat);
		
		characterZoom.zoom(false);

        AMenu.mInstance.showNativeInterstitial(10, 0);
    }

    public void radioButtonChooseGlasses()
	{
		chooseCharacter = false;
		chooseHat = false;
		chooseCollar = false;
		chooseGlasses = true;
		
		customizationGUI.CharacterRadioButtonActive(false);
		
		if (currentCharacter != ownedCharacter)
		{
			currentCharacter = ownedCharacter;
			showCharacter(ownedCharacter);
		}
		
		if (currentCollar != ownedCollar)
		{
			currentCollar = ownedCollar;
			showCollar(ownedCollar);
		}
		
		if (currentHat != ownedHat)
		{
			currentHat = ownedHat;
			showHat(ownedHat);
		}

		chooseShoes = false;
		if (currentShoes != ownedShoes)
		{
			currentShoes = ownedShoes;
			showShoes(ownedShoes);
		}
		
		showGlasses(currentGlasses);
		
		characterZoom.zoom(false);

        hideWouldYouLikeToBuyPopup();

        AMenu.mInstance.showNativeInterstitial(10, 0);
    }

	public void radioButtonChooseShoes()
	{
		chooseCharacter = false;
		chooseHat = false;
		chooseCollar = false;
		chooseGlasses = false;
		chooseShoes = true;
		
		if (currentCharacter != ownedCharacter)
		{
			currentCharacter = ownedCharacter;
			showCharacter(ownedCharacter);
		}
		
		if (currentCollar != ownedCollar)
		{
			currentCollar = ownedCollar;
			showCollar(ownedCollar);
		}
		
		if (currentHat != ownedHat)
		{
			currentHat = ownedHat;
			showHat(ownedHat);
		}
		
		if (currentGlasses != ownedGlasses)
		{
			currentGlasses = ownedGlasses;
			showGlasses(ownedGlasses);
		}
		
		showShoes(currentShoes);
		
		characterZoom.zoom(false);
        customizationGUI.showCatButton(false);
        hideWouldYouLikeToBuyPopup();

        AMenu.mInstance.showNativeInterstitial(10, 0);
	}

    void showPlayButton(bool show)
    {
        customizationGUI.showPlay(show);

        if (show)
        {
            customizationGUI.showPhotoButton(true);
        }
        else
        {
            customizationGUI.showPhotoButton(false);
        }
    }
	
	private bool checkIfStuffIsAvailable()
	{
		if (currentHat > -1 && StuffSingleton.Instance.hats[currentHat].prefsParams.unlocked == false)
		{
			return false;
		}
        if (currentCollar > -1 && StuffSingleton.Instance.collars[currentCollar].prefsParams.unlocked == false) 
		{
			return false;
		}
        if (currentGlasses > -1 && StuffSingleton.Instance.glasses[currentGlasses].prefsParams.unlocked == false)
		{
			return false;
		}
        if (MainCharacters.Instance.characters[CharacterInitialization[currentCharacter].characterNumber].prefsParams.unlocked == false)
		{
			return false;
		}

		return true;
	}
	
	public void play()
	{
		if (checkIfStuffIsAvailable() == false)
		{
			showPlayButton(false);
		}
		
        PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Character, CharacterInitialization[currentCharacter].characterNumber);
        PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Hat, currentHat);
        PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Collar, currentCollar);
        PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Glasses, currentGlasses);
        PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Shoes, currentShoes);
		
        if (GameState.MultiplayerMode)
        {
            #if UNITY_EDITOR
            Debug.Log("Trying to load chooseCharacter scene");
            #endif

            Application.LoadLevel(SceneManager.multiplayerGameSelect);
            
        }
        else
        {
            playLevel();
        }
	}   

	public void playLevel()
	{
		if (PrefsKeys.getLevelKeyBool(new LevelParams(PrefsKeys.LevelType.House,0,0), PrefsKeys.LevelKey.Played, false))
		{
            if (forceBuy && GameState.TutorialFromMultiplayer)
            {
                showChooseGameModePopup();
            }
            else if (forceBuy)
            {
                PrefsKeys.setForceingCharacterUpgrade(false);
                PrefsKeys.setCharacterForceToBuyIndex(-1);
                Levels.Instance.loadLevel(Levels.Instance.getActiveLevel(), true, false);
            }
            else
            {
                if (forcedCharacterIndex == TimeToUpgradeController.CHARACTER_FORCED_INDEX_SECOND)
                {
                    PrefsKeys.setCollectLevelLaunchedAfterTimeToUpgrade(true);
                    if (GameState.TutorialFromMultiplayer)
                    {
                        showChooseGameModePopup();
                        return;
                    }
                }

                Application.LoadLevel(SceneManager.chooseLevel);
            }
		}
		else
		{
            Levels.Instance.loadLevel(Levels.Instance.firstLevelParams, true, false);
		}
	}

    public void photoTouched()
    {
        photoMode = !photoMode;

        customizationGUI.showPhotoMode(photoMode);

        if (!photoMode)
        {
            showHat(currentHat);
            showShoes(currentShoes);
            showCollar(currentCollar);
            showGlasses(currentGlasses);
            
            showCharacter(currentCharacter);
        }
        else
        {
            showPlayButton(false);
        }
    }

    public void takePhoto()
    {
        AnalyticsController.reportTwitterShareClicked(Application.loadedLevelName);
        ShareController.Instance.nativeShareScreenshot(Localization.Get("twitter title"), GlobalURLs.getGameLinkWithPlatform());
    }

	IEnumerator showLoading(float time)
	{
		yield return new WaitForSeconds(time);
		
        InfoFeedback.Instance.checkInternetConnection(null, string.Empty, string.Empty, 1f);
	}
	
	public void openShop()
	{
        InAppController.checkInternetConnectionWithInit(gameObject, "showInapps", string.Empty, 2f, "closeShop");
        
	}

    public void showInapps()
    {
        customizationGUI.showInApps(true);
        
        customizationGUI.showPhotoButton(false);
        showPlayButton(false);

        hideCharacter();
    }

    public void closeShop()
    {
        customizationGUI.showInApps(false);

		if (chooseHat)
		{
			showShoes(currentShoes);
			showCollar(currentCollar);
			showGlasses(currentGlasses);
			showCharacter(currentCharacter);
			showHat(currentHat);
		}
		else if (chooseCollar)
		{
			showHat(currentHat);
			showShoes(currentShoes);
			showGlasses(currentGlasses);
			showCharacter(currentCharacter);
			showCollar(currentCollar);
		}
		else if (chooseGlasses)
		{
			showHat(currentHat);
			showShoes(currentShoes);
			showCollar(currentCollar);
			showCharacter(currentCharacter);
			showGlasses(currentGlasses);
		}

		else if (chooseShoes)
		{
            showHat(currentHat);
            showCollar(currentCollar);
            showGlasses(currentGlasses);
            showCharacter(currentCharacter);
            showShoes(currentShoes);
		}
        else
        {
            showHat(currentHat);
            showShoes(currentShoes);
            showCollar(currentCollar);
            showGlasses(currentGlasses);
            showCharacter(currentCharacter);
        }
        
    }
    private void hideCharacter()
    {
        int characterCount = CharacterInitialization.Count;
        Vector3 hideVector = new Vector3(0f, HIDE_POSITION_Y, 0f);

        for (int i = 0; i < characterCount; i++)
        {
            CharacterInitialization[i].transform.localPosition = hideVector;
        }
    }

	public void takeEverythingOff()
	{
        currentHat = -1;
        currentGlasses = -1;
        currentCollar = -1;

        ownedHat = -1;
        ownedGlasses = -1;
        ownedCollar = -1;

		currentShoes = -1;
		ownedShoes = -1;

        showShoes(-1);
        showHat(-1);
        showGlasses(-1);
        showCollar(-1);
	}

    public void facebookShare()
	{

        AnalyticsController.reportFacebookShareClicked(Application.loadedLevelName);
        SocialControllerPro.Instance.postFBScreenShot(Localization.Get("https://www.facebook.com/pages/Cat-Simulator/318787088290471"), Localization.Get("facebook title"), Localization.Get("facebook description"), "http://media.example/sharepromo.jpg");
    }



    public void authorizationFailed()
    {
        customizationGUI.authorizationFailed();
        customizationGUI.showPhotoButton(false);
        customizationGUI.showFacebookShareButton(false);

        hideCharacter();
    }

    public void postSuccess()
    {
        AnalyticsController.reportFacebookShareSuccess(Application.loadedLevelName);
        customizationGUI.postSuccess();
        customizationGUI.showPhotoButton(false);
        customizationGUI.showFacebookShareButton(false);

        hideCharacter();
    }

    public void postCanceled()
    {
        customizationGUI.postCanceled();
        customizationGUI.showPhotoButton(false);
        customizationGUI.showFacebookShareButton(false);

        hideCharacter();
    }

    public void postFailed()
    {
        customizationGUI.postFailed();
        customizationGUI.showPhotoButton(false);
        customizationGUI.showFacebookShareButton(false);

        hideCharacter();
    }

    public void closeSocialPopup()
    {
        customizationGUI.showPhotoMode(false);
        photoMode = false;

        customizationGUI.hideSocialInfoPopup();

        showHat(currentHat);
        showCollar(currentCollar);
        showCharacter(currentCharacter);
    }
	
		public void backToMenu()
		{
        PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Character, CharacterInitialization[ownedCharacter].characterNumber);
        PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Hat,ownedHat);
        PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Collar,ownedCollar);
        PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Glasses,ownedGlasses);

        Application.LoadLevel(SceneManager.mainMenu);
    }

    void setCharacterStats(CharacterData charData)
    {
        characterStats.setStatsFromCharacter(charData);
    }

    void showWouldYouLikeToBuyPopup()
    {
        customizationGUI.showWouldYouLikeToBuyPopup(true);
    }

    void hideWouldYouLikeToBuyPopup()
    {
        customizationGUI.showWouldYouLikeToBuyPopup(false);
    }

    public void BuyCatYesPressed()
    {
        hideWouldYouLikeToBuyPopup();
        buyCurrentItem();
    }

    public void BuyCatNoPressed()
    {
        hideWouldYouLikeToBuyPopup();
    }

    void showCatButton(bool show)
    {
        customizationGUI.showCatButton(show);
    }

    public void CatModelPressed()
    {
        showWouldYouLikeToBuyPopup();
    }

    public void chooseGameModeSinglePlayerPressed()
    {
        if (forceBuy)
        {
            PrefsKeys.setForceingCharacterUpgrade(false);
            PrefsKeys.setCharacterForceToBuyIndex(-1);
            Levels.Instance.loadLevel(Levels.Instance.getActiveLevel(), true, false);
        }
        else
        {
            if (forcedCharacterIndex == TimeToUpgradeController.CHARACTER_FORCED_INDEX_SECOND)
            {
                PrefsKeys.setCollectLevelLaunchedAfterTimeToUpgrade(true);
            }
            
            Application.LoadLevel(SceneManager.chooseLevel);
        }
    }

    public void chooseGameModeMultiplayerPressed()
    {

        PrefsKeys.setCollectLevelLaunchedAfterTimeToUpgrade(true);
        PrefsKeys.setForceingCharacterUpgrade(false);

        NetworkConnector.Instance.Connect(CloudRegionCode.none);
        GameState.MultiplayerMode = true;
        Application.LoadLevel(SceneManager.multiplayerGameSelect);
    }

    void showChooseGameModePopup()
    {
        customizationGUI.showChooseGameModePopup(true);
    }
}
