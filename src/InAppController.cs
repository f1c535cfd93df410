using UnityEngine;



public class InAppController: MonoBehaviour
{
	public UILabel Gems;
	public UILabel Gold;
	private void Start()
	{
		initStores();
		InvokeRepeating("refreshResources", 1, 0.3f);
		refreshResources();
	}
	
	public void initStores()
	{
		#if UNITY_ANDROID
			InAppAndroid.init();
		#elif UNITY_IPHONE
			InAppIOS.init();
		#endif
	}

	private void refreshResources()
	{
		if (Gems != null)
		{
			Gems.text = PrefsKeysMain.getGems(0).ToString();
		}
		if (Gold != null)
		{
			Gold.text = PrefsKeysMain.getGold(0).ToString();
		}
	}
	
	#region Purchases
	public void InApp_1()
	{
		PrefsKeysMain.setInappSpecialOffer(false);
		print(InAppValues.InApp_1_Key);

		#if UNITY_ANDROID
			InAppAndroid.purchase(InAppValues.InApp_1_Key);
		#elif UNITY_IPHONE
			InAppIOS.purchase(InAppValues.InApp_1_Key);
		#endif
		loadingBugProtection();
	}

	public void InApp_2()
	{
		PrefsKeysMain.setInappSpecialOffer(false);
		print(InAppValues.InApp_2_Key);

		#if UNITY_ANDROID
			InAppAndroid.purchase(InAppValues.InApp_2_Key);
		#elif UNITY_IPHONE
			InAppIOS.purchase(InAppValues.InApp_2_Key);
		#endif
		loadingBugProtection();
	}

	public void InApp_3()
	{
		PrefsKeysMain.setInappSpecialOffer(false);
		print(InAppValues.InApp_3_Key);

		#if UNITY_ANDROID
			InAppAndroid.purchase(InAppValues.InApp_3_Key);
		#elif UNITY_IPHONE
			InAppIOS.purchase(InAppValues.InApp_3_Key);
		#endif
		loadingBugProtection();
	}

	public void InApp_4()
	{
		PrefsKeysMain.setInappSpecialOffer(false);
		print(InAppValues.InApp_4_Key);

		#if UNITY_ANDROID
			InAppAndroid.purchase(InAppValues.InApp_4_Key);
		#elif UNITY_IPHONE
			InAppIOS.purchase(InAppValues.InApp_4_Key);
		#endif
		loadingBugProtection();
	}

	public void InApp_5()
	{
		PrefsKeysMain.setInappSpecialOffer(false);
		print(InAppValues.InApp_5_Key);

		#if UNITY_ANDROID
			InAppAndroid.purchase(InAppValues.InApp_5_Key);
		#elif UNITY_IPHONE
			InAppIOS.purchase(InAppValues.InApp_5_Key);
		#endif
		loadingBugProtection();
	}

	public void InApp_6()
	{
		PrefsKeysMain.setInappSpecialOffer(false);
		print(InAppValues.InApp_6_Key);

		#if UNITY_ANDROID
			InAppAndroid.purchase(InAppValues.InApp_6_Key);
		#elif UNITY_IPHONE
			InAppIOS.purchase(InAppValues.InApp_6_Key);
		#endif
		loadingBugProtection();
	}

	public void InApp_7()
	{
		PrefsKeysMain.setInappSpecialOffer(false);
		print(InAppValues.InApp_7_Key);

		#if UNITY_ANDROID
			InAppAndroid.purchase(InAppValues.InApp_7_Key);
		#elif UNITY_IPHONE
			InAppIOS.purchase(InAppValues.InApp_7_Key);
		#endif
		loadingBugProtection();
	}

	public static void specialOfferInAppBuy(int gems, int gold, bool isFirstInapp)
	{
		PrefsKeysMain.setInappSpecialOffer(true);
		PrefsKeysMain.setSpecialOfferGems(gems);
		PrefsKeysMain.setSpecialOfferGold(gold);

		if (isFirstInapp)
		{
			#if UNITY_ANDROID
			InAppAndroid.purchase(InAppValues.InApp_1_Key);
			#elif UNITY_IPHONE
			InAppIOS.purchase(InAppValues.InApp_1_Key);
			#endif
		}
		else
		{
			#if UNITY_ANDROID
			InAppAndroid.purchase(InAppValues.InApp_4_Key);
			#elif UNITY_IPHONE
			InAppIOS.purchase(InAppValues.InApp_4_Key);
			#endif
		}
		loadingBugProtection();
	}
	#endregion

	#region Success
	public static void InApp_Bought(string product_id)
	{
		saveUnverifiedInApp(product_id);
		addResources(product_id);
	}

	public static void saveUnverifiedInApp(string product_id)
	{
		if (PrefsKeysMain.getInapsBought(0) == 0)
		{
			AnalyticsController.reportFirstInapp(product_id, false);
		}
		PrefsKeysMain.addInapsBought(1);
		float cost = InAppValues.getCost(product_id);
		PrefsKeysMain.setLastInappValue(cost);
		PrefsKeysMain.addInapsValue(cost);
		PrefsKeysMain.setPurchaseMadeSinceLastInapp(false);
		PrefsKeysMain.setLastInappGameplayTime(PrefsKeysMain.getTotalTimePlayed(0));

		AnalyticsController.reportInapp(product_id, 1, Application.loadedLevelName, cost);
	}

	public static void addResources(string product_id)
	{
		if (PrefsKeysMain.getInappSpecialOffer(false))
		{
			var gold = PrefsKeysMain.getSpecialOfferGold(0);
			var gems = PrefsKeysMain.getSpecialOfferGems(0);
			
			PrefsKeysMain.setAdsEnabled(false);
			
			PrefsKeysMain.setGold(PrefsKeysMain.getGold() + gold);
			GeneralStatsCounter.Instance.addTotalGoldBought(gold);

			PrefsKeysMain.setGems(PrefsKeysMain.getGems() + gems);
			GeneralStatsCounter.Instance.addTotalGemsBought(gems);
			
			if (InfoFeedback.Instance != null)
			{
				Debug.Log("ADD RESOURCES: Info feedback instance available");
				InfoFeedback.Instance.showFeedback(Localization.Get("purchase success"), gold, gems);
			}
			else
			{
				Debug.Log("ADD RESOURCES: Info feedback is null");			
			}
			
			if (GameplayResources.Instance != null)
			{
				GameplayResources.Instance.addResourcesWithoutPrefs(gold, gems);
			}

			//INAPP_PRIORITY
			CloudPrefsManager.Instance.inAppCompleted();
			//INAPP_PRIORITY
			
			if (InfoFeedback.Instance != null)
			{
				InfoFeedback.Instance.addFirstInappGift();
			}
			PrefsKeysMain.setInappSpecialOfferBought(true);
		}
		else
		{

			PrefsKeysMain.setAdsEnabled(false);

			PrefsKeysMain.setGold(PrefsKeysMain.getGold() + InAppValues.getGold(product_id));
			GeneralStatsCounter.Instance.addTotalGoldBought(InAppValues.getGold(product_id));
			
			PrefsKeysMain.setGems(PrefsKeysMain.getGems() + InAppValues.getGems(product_id));
			GeneralStatsCounter.Instance.addTotalGemsBought(InAppValues.getGems(product_id));
			
			if (InfoFeedback.Instance != null)
			{
				Debug.Log("ADD RESOURCES: Info feedback instance available");
				InfoFeedback.Instance.showFeedback(Localization.Get("purchase success"), InAppValues.getGold(product_id), InAppValues.getGems(product_id));
			}
			else
			{
				Debug.Log("ADD RESOURCES: Info feedback is null");			
			}
			if (GameplayResources.Instance != null)
			{
				GameplayResources.Instance.addResourcesWithoutPrefs(InAppValues.getGold(product_id), InAppValues.getGems(product_id));
			}

			//INAPP_PRIORITY
			CloudPrefsManager.Instance.inAppCompleted();
			//INAPP_PRIORITY
		}
	}
	#endregion


	#region Fail
	public static void checkInternetConnectionWithInit(GameObject receiver, string internetConnectionOnMethod, string internetConnectionOffMethod, float loadingTime = 1f, string closeFeedbackMethod = "")
	{
		if (isInited())
		{
			InfoFeedback.Instance.setReceiverOnFeedbackClose(receiver, closeFeedbackMethod);
			InfoFeedback.Instance.checkInternetConnection(receiver, internetConnectionOnMethod, internetConnectionOffMethod, loadingTime);

			//INAPP_PRIORITY
			#if UNITY_ANDROID
			InAppAndroid.consumeInventory();
			#endif
			//INAPP_PRIORITY
		}
		else
		{
			InfoFeedback.Instance.setReceiverOnFeedbackClose(receiver, closeFeedbackMethod);
			InfoFeedback.Instance.showFeedback(Localization.Get("something went wrong"), 0, 0);
		}
		
	}

	public static void InAppIOS_Failed(string product_id)
	{
		InfoFeedback.Instance.showFeedback(Localization.Get("failed to purchase") + InAppValues.getName(product_id), 0, 0);
	}

	public static void InAppAndroid_Failed()
	{
		InfoFeedback.Instance.showFeedback(Localization.Get("no money was taken from your account"), 0, 0);
	}

	public static bool isInited()
	{
		if (!InAppAndroid.isInited)
		{
			InAppAndroid.init();
		}

		return InAppAndroid.isInited;
	}

	#endregion
	
	#region Loading bug prevention
	private static void loadingBugProtection()
	{
		InfoFeedback.Instance.showLoadingBar(7f);//Time in which we can get response
	}

	#endregion
}
