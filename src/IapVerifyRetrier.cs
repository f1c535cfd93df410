using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sends the receipts of purchases still waiting in PurchasesToVerify to the server again, in the
/// background, while signed in to brainCloud. A purchase whose check is on its way is left alone;
/// one that has used up MAX_VERIFICATION_RETRY_ATTEMPTS is dropped from the list (its gold and gems
/// were already given when it was handled as unverified).
/// </summary>
public class IapVerifyRetrier : MonoBehaviour {

	private static IapVerifyRetrier instance;
	public static IapVerifyRetrier Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<IapVerifyRetrier>();

				if (instance == null) {
					GameObject obj = new GameObject("IapVerifyRetrier");
					instance = obj.AddComponent<IapVerifyRetrier>();
				}

				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}

	// The purchase the player is waiting on in the shop (its loading bar or fraud popup); null when none.
	public CloudPurchaseData currentlyProcessedInFront;

	private bool retrying;

	/// <summary>
	/// Called each time the main menu opens; a loop already running goes on as it is.
	/// </summary>
	public void startRetryCoroutine()
	{
		if (retrying)
			return;

		retrying = true;
		StartCoroutine("retryCoroutine");
	}

	public void stopRetryCoroutine()
	{
		retrying = false;
		StopCoroutine("retryCoroutine");
	}

	IEnumerator retryCoroutine()
	{
		while (true)
		{
			if (BrainCloudWrapper.GetBC().IsAuthenticated())
			{
				retryWaitingPurchases();
			}

			// A check sent now has its answer, or its timeout, before the next pass.
			yield return new WaitForSeconds(VerifiedPurchaseConfigData.NO_RESPONSE_TIMEOUT);
		}
	}

	void retryWaitingPurchases()
	{
		List<SinglePurchaseToVerify> purchases = PurchasesToVerify.getAllPurchases();

		for (int i = 0; i < purchases.Count; i++)
		{
			SinglePurchaseToVerify purchase = purchases[i];

			if (purchase.duringVerification)
				continue;

			if (purchase.verifyIteration >= VerifiedPurchaseConfigData.MAX_VERIFICATION_RETRY_ATTEMPTS)
			{
				Debug.Log("IapVerifyRetrier: no more retries for " + purchase.productIdentifier + " after " + purchase.verifyIteration);
				InAppVerifier.Instance.RemoveFromRetry(purchase.productIdentifier, purchase.receipt, purchase.timeStamp);
				continue;
			}

			Debug.Log("IapVerifyRetrier: retrying " + purchase.productIdentifier + ", retry " + purchase.verifyIteration);

			// The answer of this try is awaited again, so the verifier's timeout check applies to it.
			PurchasesToVerify.setHasReceivedResponse(purchase.productIdentifier, purchase.receipt, false, purchase.timeStamp);
			PurchasesToVerify.setDuringVerification(purchase.productIdentifier, purchase.receipt, true, purchase.timeStamp);

			InAppVerifier.Instance.TryVerifyInBackground(new CloudPurchaseData(purchase.productIdentifier, purchase.receipt, purchase.timeStamp, purchase.token, purchase.order_id));
		}
	}
}
