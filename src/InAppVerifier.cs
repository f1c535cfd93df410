/*
 * Verifies in-app purchases through the BrainCloud product service and decides, for each purchase,
 * whether to grant its resources, keep it for another attempt, or drop it. TryVerify marks the
 * purchase as the one processed in front, shared through
 * IapVerifyRetrier.Instance.currentlyProcessedInFront, and registers it in PurchasesToVerify
 * before sending it. TryVerifyInBackground only sends. Success callbacks, error callbacks and the
 * timeout coroutine all end in handlers that mark the stored record as answered, report the
 * outcome to VerifiedPurchaseController, and then add resources, keep the record with a higher
 * iteration, or remove it. Resources are granted once per record, guarded by its hasGivenResources
 * flag.
 */
using UnityEngine;
using System.Collections;
using BrainCloud;
using LitJson;

public class InAppVerifier : MonoBehaviour
{

   
    private static InAppVerifier instance;
    /// <summary>
    /// Lazily finds an existing component in the scene or creates a host GameObject for one.
    /// DontDestroyOnLoad runs only on that first lookup and keeps the instance alive across scene
    /// loads.
    /// </summary>
    public static InAppVerifier Instance {
		get {
			if( instance == null ) {
				instance = (InAppVerifier) FindObjectOfType( typeof( InAppVerifier ) );
				if( instance == null ) {
					GameObject obj = new GameObject( "InAppVerifier" );
					obj.AddComponent<InAppVerifier>();
					instance = obj.GetComponent<InAppVerifier>();
				}
				DontDestroyOnLoad( instance.gameObject );
			}
			return instance;
		}
	}

    /// <summary>
    /// Expects the purchase record to already exist in PurchasesToVerify, because
    /// sendToVerification reads its verifyIteration.
    /// </summary>
    public void TryVerifyInBackground(CloudPurchaseData response)
    {
        sendToVerification(response);
    }

    public void TryVerify(CloudPurchaseData response)
    {
       
        // Marking the purchase as in front first lets the later handlers recognise it through
        // IsCurrentlyProcessedInFront and show the reverification popup instead of discarding it.
        IapVerifyRetrier.Instance.currentlyProcessedInFront = response;
         // Must come before sendToVerification, which looks up this record to report its
         // verifyIteration.
         PurchasesToVerify.addInitialPurchaseToVerify(response.productIdentifier, response.receipt, response.timeStamp, response.token, response.order_id);
         
        sendToVerification(response);

        // The loading bar is shown only when an InfoFeedback instance exists.
        if (InfoFeedback.Instance != null)
        {
            InfoFeedback.Instance.showLoadingBar(3);
        }
    }

    private void sendToVerification(CloudPurchaseData response)
    {
        Debug.Log("SENT TO VERIFICATION : "+response.productIdentifier);
        VerifiedPurchaseController.TryVerify(BrainCloudWrapper.GetBC().Authenticated, BrainCloudConnect.Instance.IsEmailAuthenticated(), GetPlayerName(), response.productIdentifier, PurchasesToVerify.getPurchase(response.productIdentifier, response.receipt, response.timeStamp).verifyIteration);

        // When the client is not authenticated, no server check is made. Authentication is
        // requested and the purchase is granted at once as unverified, so the player is not kept
        // waiting.
        if (BrainCloudWrapper.GetBC().IsAuthenticated())
        {
            Debug.Log("order id length " + response.order_id.Length + " " + response.order_id);
            Debug.Log("productIdentifier length " + response.productIdentifier.Length + " " + response.productIdentifier);
            Debug.Log("token lenght " + response.token.Length);
            
            // The CloudPurchaseData passed as the callback object comes back in both
            // OnSuccess_ReceiptValidation and OnError_ReceiptValidation, where it is cast back to
            // read the product, receipt and timestamp.
            BrainCloud.BrainCloudClient.Get().GetProductService().ConfirmGooglePlayPurchase(response.order_id, response.productIdentifier, response.token, new SuccessCallback(OnSuccess_ReceiptValidation), new FailureCallback(OnError_ReceiptValidation), response);
           

            // Starts for every request sent. Any handler that runs first sets hasReceivedResponse,
            // which turns the later timeout check into a no-op.
            StartCoroutine(TimeoutCheck(response.productIdentifier, response.receipt, response.timeStamp));
        }
        else
        {
            BrainCloudConnect.Instance.TryAuthenticate();
            HandleUnverifiedInApp(response.productIdentifier, response.receipt, response.timeStamp);
        }
    }

    IEnumerator TimeoutCheck(string productIdentifier, string receipt, string timestamp)
    {
        yield return new WaitForSeconds(VerifiedPurchaseConfigData.NO_RESPONSE_TIMEOUT);


        // Acts only when the record still exists and no handler has answered it yet.
        if (PurchasesToVerify.getPurchase(productIdentifier, receipt, timestamp) != null
            && !PurchasesToVerify.getPurchase(productIdentifier, receipt, timestamp).hasReceivedResponse)
        {
            Debug.Log("Verification timeout has passed for product: " + productIdentifier);
            VerifiedPurchaseController.NoResponseTimeout(BrainCloudWrapper.GetBC().Authenticated, BrainCloudConnect.Instance.IsEmailAuthenticated(), GetPlayerName(), productIdentifier, PurchasesToVerify.getPurchase(productIdentifier, receipt, timestamp).verifyIteration);
            if (VerifiedPurchaseConfigData.TREAT_TIMEOUT_AS_FRAUD)
            {
                // Status and reason -1 mark a timeout, since no server codes exist on this path.
                HandleFraud(productIdentifier, receipt, -1, -1, timestamp);
            }
            else
            {
                HandleConnectionError(productIdentifier, receipt, -1, -1, timestamp);
            }
        }
    }



    public void OnSuccess_ReceiptValidation(string responseData, object cbObject)
    {

        Debug.Log("Receipt successfully validated : RESPONSE DATA : " + responseData);
        // If the response lacks the data or result key, the method only logs. The record keeps
        // hasReceivedResponse false, so the pending TimeoutCheck later treats it as a timeout.
        JsonData jsonData = JsonMapper.ToObject(responseData);
        if (BrainCloudJsonHelper.JsonDataContainsKey(jsonData, "data"))
        {
            JsonData data = jsonData["data"];
            if (BrainCloudJsonHelper.JsonDataContainsKey(data, "result"))
            {
                string result = jsonData["data"]["result"].ToString();

                Debug.Log("google play result " + result);

                // Only a result equal to "OK" counts as success. Any other result is handled as
                // fraud with status 0 and reason -1.
                if (!result.Equals("OK"))
                {
                    HandleFraud(((CloudPurchaseData)cbObject).productIdentifier, ((CloudPurchaseData)cbObject).receipt, 0, -1, ((CloudPurchaseData)cbObject).timeStamp);
                }
                else
                {
                    HandleSuccess(((CloudPurchaseData)cbObject).productIdentifier, ((CloudPurchaseData)cbObject).receipt, ((CloudPurchaseData)cbObject).timeStamp);
                }
            }
            else
            {
                Debug.Log("NO RESULT KEY IN JSON RESPONSE " + data.ToJson());
            }
        }
        else
        {
            Debug.Log("NO DATA KEY IN JSON RESPONSE " + responseData);
        }
    }

    public void OnError_ReceiptValidation(int statusCode, int reasonCode, string responseData, object cbObject)
    {

        Debug.Log("<color='red'>Error validating receipt : " + statusCode + " (reason code : " + reasonCode + ")</color>");
        // Routes on reason code alone. 40303 and 40304 also request re-authentication before the
        // connection-error path. 90001 goes to the connection-error path, 40317 discards the
        // attempt, 0 is handled as fraud, and every other code goes to HandleUnknownError.
        if (reasonCode == 40303 || reasonCode == 40304)
        {
            BrainCloudConnect.Instance.TryAuthenticate();
            HandleConnectionError(((CloudPurchaseData)cbObject).productIdentifier, ((CloudPurchaseData)cbObject).receipt, statusCode, reasonCode, ((CloudPurchaseData)cbObject).timeStamp);
        }
        else if (reasonCode == 90001)
        {
            HandleConnectionError(((CloudPurchaseData)cbObject).productIdentifier, ((CloudPurchaseData)cbObject).receipt, statusCode, reasonCode, ((CloudPurchaseData)cbObject).timeStamp);
        }
        else if (reasonCode == 40317)
        {
            DiscardPurchaseAttempt(((CloudPurchaseData)cbObject).productIdentifier, ((CloudPurchaseData)cbObject).receipt, ((CloudPurchaseData)cbObject).timeStamp);
        }
        else if (reasonCode == 0)
        {
            HandleFraud(((CloudPurchaseData)cbObject).productIdentifier, ((CloudPurchaseData)cbObject).receipt, statusCode, reasonCode, ((CloudPurchaseData)cbObject).timeStamp);
        }
        else
        {
            HandleUnknownError(((CloudPurchaseData)cbObject).productIdentifier, ((CloudPurchaseData)cbObject).receipt, statusCode, reasonCode, ((CloudPurchaseData)cbObject).timeStamp);
        }
    }

    private void HandleSuccess(string productIdentifier, string receipt, string timestamp)
    {
        PurchasesToVerify.setHasReceivedResponse(productIdentifier, receipt, true, timestamp);

        bool specialOffer = PrefsKeysMain.getInappSpecialOffer(false);
        bool specialOfferCheaper = PrefsKeysMain.getInappSpecialOfferIsCheaper(true);
        float specialTime = 0f;

        System.DateTime currentDateTime = System.DateTime.Now;
        // specialTime is the number of whole seconds since the stored first special-offer time,
        // and the default of now yields 0. For example, a difference of 75,000,000 ticks divided
        // by 10,000,000 truncates to 7, which parses to 7f.
        float.TryParse(((currentDateTime.Ticks - PrefsKeysMain.getFirstSpecialOfferTime(System.DateTime.Now.Ticks)) / System.TimeSpan.TicksPerSecond).ToString(), out specialTime);

        // AddResources must run before RemoveFromRetry, because it returns early when the record
        // can no longer be found.
        AddResources(productIdentifier, receipt, timestamp);
        VerifiedPurchaseController.VerifiedInapp(BrainCloudWrapper.GetBC().Authenticated, BrainCloudConnect.Instance.IsEmailAuthenticated(), GetPlayerName(), productIdentifier, receipt, 0, true, specialOffer, specialOfferCheaper, specialTime);
        RemoveFromRetry(productIdentifier, receipt, timestamp);
    }
    private void HandleConnectionError(string productIdentifier, string receipt, int errorStatus, int reasonCode, string timestamp)
    {
        PurchasesToVerify.setHasReceivedResponse(productIdentifier, receipt, true, timestamp);
        VerifiedPurchaseController.VerificationError(BrainCloudWrapper.GetBC().Authenticated, BrainCloudConnect.Instance.IsEmailAuthenticated(), GetPlayerName(), productIdentifier, PurchasesToVerify.getPurchase(productIdentifier, receipt, timestamp).verifyIteration, errorStatus, reasonCode, true, VerifiedPurchaseConfigData.BC_ERROR_ADD_RESOURCES);
        // BC_ERROR_ADD_RESOURCES decides whether a connection error grants resources and keeps the
        // record for another attempt, or falls back to the popup-or-discard path.
        if (VerifiedPurchaseConfigData.BC_ERROR_ADD_RESOURCES)
        {
            HandleUnverifiedInApp(productIdentifier, receipt, timestamp);
        }
        else
        {

            TryShowReverificationPopup(productIdentifier, receipt, timestamp);
        }

    }
    private void HandleUnverifiedInApp(string productIdentifier, string receipt, string timestamp)
    {

        Debug.Log("HANDLE UNVERIFIED INAPP : " + productIdentifier);

        PurchasesToVerify.setHasReceivedResponse(productIdentifier, receipt, true, timestamp);
        AddResources(productIdentifier, receipt, timestamp);
        VerifiedPurchaseController.UnverifiedInapp(BrainCloudWrapper.GetBC().Authenticated, BrainCloudConnect.Instance.IsEmailAuthenticated(), GetPlayerName(), productIdentifier, PurchasesToVerify.getPurchase(productIdentifier, receipt, timestamp).verifyIteration, true);
        // The record stays stored with an incremented iteration and its during-verification flag
        // cleared, unlike the success path, which removes it.
        SaveToRetry(productIdentifier, receipt, timestamp);
    }

    private void HandleUnknownError(string productIdentifier, string receipt, int errorStatus, int reasonCode, string timestamp)
    {
        if (VerifiedPurchaseConfigData.TREAT_ALL_UNKNOWN_ERRORS_AS_FRAUD)
        {
            HandleFraud(productIdentifier, receipt, errorStatus, reasonCode, timestamp);
        }
        else
        {
            HandleConnectionError(productIdentifier, receipt, errorStatus, reasonCode, timestamp);
        }
    }
    private void HandleFraud(string productIdentifier, string receipt, int errorStatus, int reasonCode, string timestamp)
    {
        Debug.Log("HANDLE FRAUD : " + productIdentifier);
        PurchasesToVerify.setHasReceivedResponse(productIdentifier, receipt, true, timestamp);
        VerifiedPurchaseController.VerifiedFraud(BrainCloudWrapper.GetBC().Authenticated, BrainCloudConnect.Instance.IsEmailAuthenticated(), GetPlayerName(), productIdentifier, PurchasesToVerify.getPurchase(productIdentifier, receipt, timestamp).verifyIteration, errorStatus, reasonCode, VerifiedPurchaseConfigData.FRAUD_ADD_RESOURCES);

        // When FRAUD_ADD_RESOURCES is set, a fraud result still grants resources and removes the
        // record. Otherwise the purchase goes to the popup-or-discard path.
        if (VerifiedPurchaseConfigData.FRAUD_ADD_RESOURCES)
        {
            AddResources(productIdentifier, receipt, timestamp);
            RemoveFromRetry(productIdentifier, receipt, timestamp);
            if (VerifiedPurchaseConfigData.FRAUD_MARK_AS_HACKER)
            {
            }
        }
        else
        {
            TryShowReverificationPopup(productIdentifier, receipt, timestamp);
        }
    }

    /// <summary>
    /// Called without arguments, for example from the popup's No button, it falls back to the
    /// purchase processed in front, which must then be set.
    /// </summary>
    public void DiscardPurchaseAttempt(string productIdentifier = null, string receipt = null, string timestamp = null)
    {
        if (productIdentifier == null)
        {
            productIdentifier = IapVerifyRetrier.Instance.currentlyProcessedInFront.productIdentifier;
            receipt = IapVerifyRetrier.Instance.currentlyProcessedInFront.receipt;
            timestamp = IapVerifyRetrier.Instance.currentlyProcessedInFront.timeStamp;
        }
        RemoveFromRetry(productIdentifier, receipt, timestamp);
    }

    public void SaveToRetry(string productIdentifier, string receipt, string timestamp)
    {
        PurchasesToVerify.incrementVerifyIteriation(productIdentifier, receipt, timestamp);
        PurchasesToVerify.setDuringVerification(productIdentifier, receipt, false, timestamp);

    }

    public void AddResources(string productIdentifier, string receipt, string timestamp)
    {
        SinglePurchaseToVerify singlePurchase = PurchasesToVerify.getPurchase(productIdentifier, receipt, timestamp);
        if (singlePurchase == null)
        {
            Debug.Log("single purchase null");
            return;
        }
        // The hasGivenResources guard means a purchase first granted as unverified and later
        // confirmed is not granted a second time.
        if (!PurchasesToVerify.getPurchase(productIdentifier, receipt, timestamp).hasGivenResources)
        {
            InAppController.saveUnverifiedInApp(productIdentifier);
            InAppController.addResources(productIdentifier);
            PurchasesToVerify.setHasGivenResources(productIdentifier, receipt, true, timestamp);
        }
    }

    private void TryShowReverificationPopup(string productIdentifier, string receipt, string timestamp)
    {
        // Only the purchase the player is waiting on gets the popup. Background purchases that
        // reach this point are removed instead.
        if (IsCurrentlyProcessedInFront(productIdentifier, timestamp))
        {
            ShowReVerificationPopUp();
        }
        else
        {
            DiscardPurchaseAttempt(productIdentifier, receipt, timestamp);
        }
    }

    public void ShowReVerificationPopUp()
    {
        InfoFeedback.Instance.showFradulentPopup();
    }

    /// <summary>
    /// Does nothing when no purchase is in front. Otherwise it raises the iteration before
    /// resending, so reports carry the new attempt number.
    /// </summary>
    public void retryVerificationInFront()
    {
        CloudPurchaseData response = IapVerifyRetrier.Instance.currentlyProcessedInFront;

        if (response == null)
            return;

        Debug.Log("RETRYING IN FRONT : " + response.productIdentifier);

        PurchasesToVerify.incrementVerifyIteriation(response.productIdentifier, response.receipt, response.timeStamp);
        sendToVerification(response);
    }


    public void handleYesFraudPopup()
    {
        Debug.Log("FraudPopup : YES button");
        retryVerificationInFront();
    }
    public void handleNoFraudPopup()
    {
        Debug.Log("FraudPopup : NO button");
        DiscardPurchaseAttempt();
    }


    public void RemoveFromRetry(string productIdentifier, string receipt, string timestamp)
    {
        PurchasesToVerify.removePurchaseFromVerification(productIdentifier, receipt, timestamp);
        // Clears the in-front reference only when it matches the removed purchase, so later popup
        // buttons cannot act on a record that no longer exists.
        if (IsCurrentlyProcessedInFront(productIdentifier, timestamp))
        {
            IapVerifyRetrier.Instance.currentlyProcessedInFront = null;
        }
    }


    /// <summary>
    /// Returns an empty string when no email has been stored.
    /// </summary>
    private string GetPlayerName()
    {
        string playerName = string.Empty;
        if (PlayerPrefs.HasKey("user_email"))
        {
            playerName = PlayerPrefs.GetString("user_email");
        }
        return playerName;
    }

    /// <summary>
    /// Matches on product identifier and timestamp only; the receipt is not compared.
    /// </summary>
    private bool IsCurrentlyProcessedInFront(string productIdentifier, string timestamp)
    {
        if (IapVerifyRetrier.Instance.currentlyProcessedInFront == null)
            return false;
        if (IapVerifyRetrier.Instance.currentlyProcessedInFront.productIdentifier == productIdentifier && IapVerifyRetrier.Instance.currentlyProcessedInFront.timeStamp == timestamp)
        {
            return true;
        }
        return false;
    }

   


}
