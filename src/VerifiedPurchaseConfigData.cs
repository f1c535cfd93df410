using UnityEngine;

/// <summary>
/// Policy for checking in-app receipts with brainCloud, set by BrainCloudStats.readInappVerification
/// ("INAPPVERIVICATION_" + name) and cached for the next boot. Until the backend says otherwise a
/// purchase whose check fails for a connection error still gets its resources and is retried
/// later, while one found fraudulent does not.
/// </summary>
public static class VerifiedPurchaseConfigData {

	public static bool IAP_VERIFICATION_ENABLED = false;

	/// <summary>
	/// Seconds to wait for the check's answer; also the pause between retry passes.
	/// </summary>
	public static float NO_RESPONSE_TIMEOUT = 30f;

	/// <summary>
	/// Seconds between attempts to sign in again to brainCloud.
	/// </summary>
	public static float RETRY_AUTHENTICATE_TIMEOUT = 30f;

	/// <summary>
	/// A waiting purchase is dropped once it has been tried this many times.
	/// </summary>
	public static int MAX_VERIFICATION_RETRY_ATTEMPTS = 3;

	public static bool FRAUD_ADD_RESOURCES = false;
	public static bool FRAUD_MARK_AS_HACKER = false;
	public static bool BC_ERROR_ADD_RESOURCES = true;
	public static bool TREAT_ALL_UNKNOWN_ERRORS_AS_FRAUD = false;
	public static bool TREAT_TIMEOUT_AS_FRAUD = false;
}
