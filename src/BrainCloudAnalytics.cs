/*
 * Reports each stage of brainCloud calls as a try, a success or a fail: authenticate, email
 * authenticate, read properties, read files, account upgrade, account merge and logout. Every
 * public method first asks isFirstEvent whether the counter for that event and stage is still
 * zero, then passes that answer to the matching UnityAnalyticsController method. Only if
 * REPORTING_ENABLED and REPORT_BRAINCLOUD are both on does it then call reportBrainCloud, which
 * advances the counter and sends Google Analytics hits under the BrainCloud category. isFirst must
 * be read before reportBrainCloud runs, because afterwards the counter is no longer zero.
 */
using UnityEngine;

public class BrainCloudAnalytics
{
    // Event Name Lables
    const string first = "First";
    const string total = "Total";

    const string brainCloudTag = "BrainCloud";
    const string brainCloud_try_authenticate = "BCTryAuthenticate";
    const string brainCloud_success_authenticate = "BCSuccessAuthenticate";
    const string brainCloud_error_authenticate = "BCErrorAuthenticate";
    const string brainCloud_try_ReadProperties = "BCTryReadProperties";
    const string brainCloud_success_ReadProperties = "BCSuccessReadProperties";
    const string brainCloud_error_ReadProperties = "BCErrorReadProperties";

    // BrainCloud Events
    const string authenticate = "Authenticate";
    const string authenticateEmail = "AuthenticateEmail";
    const string readProperties = "ReadProperties";
    const string readFiles = "ReadFiles";
    const string logout = "Logout";
    const string upgrade = "UpgradeAccount";
    const string merge = "MergeAccount";

    public static void reportAuthenticateTry()
    {
        // A try is checked under stage Try, which reads key BrainCloudAuthenticate__Try.
        bool isFirst = isFirstEvent(authenticate, false);

		// The Unity Analytics call comes before the flag check, so it is made even when Google
		// Analytics reporting for brainCloud is off. Its arguments line up with reportBrainCloud's
		// isResult, isFirst, isSuccess and reasonCode.
		UnityAnalyticsController.Instance.reportAuthenticate(false, isFirst,false, 0);

        // The counter is advanced only past this check, inside reportBrainCloud, so while either
        // flag is off every call reads isFirst as true.
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
            return;
       
        reportBrainCloud(authenticate, isFirst, false);
    }

    public static void reportAuthenticateSuccess()
    {
        // Success and error both take the result path but use separate keys,
        // BrainCloudAuthenticate__Success and BrainCloudAuthenticate__Fail, so each has its own
        // first occurrence.
        bool isFirst = isFirstEvent(authenticate, true, true);

        UnityAnalyticsController.Instance.reportAuthenticate(true, isFirst, true, 0);

        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
            return;

        reportBrainCloud(authenticate, isFirst, true, true);
    }

    public static void reportAuthenticateError(int status, int reasonCode)
    {
        bool isFirst = isFirstEvent(authenticate, true, false);

        // Only the error methods pass the caller's reasonCode on; the try and success methods pass
        // 0.
        UnityAnalyticsController.Instance.reportAuthenticate(true, isFirst, false, reasonCode);

        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
            return;

        reportBrainCloud(authenticate, isFirst, true, false, reasonCode);
    }

    /// <summary>
    /// Read properties follows the same try, success and fail pattern, with keys starting
    /// BrainCloudReadProperties__.
    /// </summary>
    public static void reportReadPropertiesTry()
    {
        bool isFirst = isFirstEvent(readProperties, false);

        UnityAnalyticsController.Instance.reportReadProperties(false, isFirst, false, 0);

        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
            return;

        reportBrainCloud(readProperties, isFirst, false);
    }

    public static void reportReadPropertiesSuccess()
    {
        bool isFirst = isFirstEvent(readProperties, true, true);

        UnityAnalyticsController.Instance.reportReadProperties(true, isFirst, true, 0);

        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
            return;

        reportBrainCloud(readProperties, isFirst, true, true);
    }

    public static void reportReadPropertiesError(int status, int reasonCode)
    {
        bool isFirst = isFirstEvent(readProperties, true, false);

        UnityAnalyticsController.Instance.reportReadProperties(true, isFirst, false, reasonCode);

        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
            return;

        reportBrainCloud(readProperties, isFirst, true, false, reasonCode);
    }

    /// <summary>
    /// Read files uses keys starting BrainCloudReadFiles__.
    /// </summary>
    public static void reportReadFilesTry()
    {
        bool isFirst = isFirstEvent(readFiles, false);

        UnityAnalyticsController.Instance.reportReadFiles(false, isFirst, false, 0);

        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
            return;

        reportBrainCloud(readFiles, isFirst, false);
    }

    public static void reportReadFilesSuccess()
    {
        bool isFirst = isFirstEvent(readFiles, true, true);

        UnityAnalyticsController.Instance.reportReadFiles(true, isFirst, true, 0);

        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
            return;

        reportBrainCloud(readFiles, isFirst, true, true);
    }

    public static void reportReadFilesError(int status, int reasonCode)
    {
        bool isFirst = isFirstEvent(readFiles, true, false);

        UnityAnalyticsController.Instance.reportReadFiles(true, isFirst, false, reasonCode);

        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
            return;

        reportBrainCloud(readFiles, isFirst, true, false, reasonCode);
    }

    #region Email

    /// <summary>
    /// Email authentication is counted separately from plain authentication, under keys starting
    /// BrainCloudAuthenticateEmail__.
    /// </summary>
    public static void reportAuthenticateEmailTry()
    {
        bool isFirst = isFirstEvent(authenticateEmail, false);

        UnityAnalyticsController.Instance.reportAuthenticateEmail(false, isFirst, false, 0);

        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
            return;

        reportBrainCloud(authenticateEmail, isFirst, false);
    }

    public static void reportAuthenticateEmailSuccess()
    {
        bool isFirst = isFirstEvent(authenticateEmail, true, true);

        UnityAnalyticsController.Instance.reportAuthenticateEmail(true, isFirst, true, 0);

        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
            return;

        reportBrainCloud(authenticateEmail, isFirst, true, true);
    }

    public static void reportAuthenticateEmailError(int status, int reasonCode)
    {
        bool isFirst = isFirstEvent(authenticateEmail, true, false);

        UnityAnalyticsController.Instance.reportAuthenticateEmail(true, isFirst, false, reasonCode);

        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
            return;

        reportBrainCloud(authenticateEmail, isFirst, true, false, reasonCode);
    }

    /// <summary>
    /// Account upgrade is counted under keys starting BrainCloudUpgradeAccount__, taken from the
    /// upgrade constant.
    /// </summary>
    public static void reportUpgradeAccountTry()
    {
        bool isFirst = isFirstEvent(upgrade, false);

        UnityAnalyticsController.Instance.reportUpgradeAccount(false, isFirst, false, 0);

        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
            return;

        reportBrainCloud(upgrade, isFirst, false);
    }

    public static void reportUpgradeAccountSuccess()
    {
        bool isFirst = isFirstEvent(upgrade, true, true);

        UnityAnalyticsController.Instance.reportUpgradeAccount(true, isFirst, true, 0);

        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
            return;

        reportBrainCloud(upgrade, isFirst, true, true);
    }

    public static void reportUpgradeAccountError(int status, int reasonCode)
    {
        bool isFirst = isFirstEvent(upgrade, true, false);

        UnityAnalyticsController.Instance.reportUpgradeAccount(true, isFirst, false, reasonCode);

        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
            return;

        reportBrainCloud(upgrade, isFirst, true, false, reasonCode);
    }
    
    /// <summary>
    /// Merge uses keys starting BrainCloudMergeAccount__.
    /// </summary>
    public static void reportMergeAccountTry()
    {
        bool isFirst = isFirstEvent(merge, false);

        UnityAnalyticsController.Instance.reportMergeAccount(false, isFirst, false, 0);

        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
            return;

        reportBrainCloud(merge, isFirst, false);
    }

    public static void reportMergeAccountSuccess()
    {
        bool isFirst = isFirstEvent(merge, true, true);

        UnityAnalyticsController.Instance.reportMergeAccount(true, isFirst, true, 0);

        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
            return;

        reportBrainCloud(merge, isFirst, true, true);
    }

    public static void reportMergeAccountError(int status, int reasonCode)
    {
        bool isFirst = isFirstEvent(merge, true, false);

        UnityAnalyticsController.Instance.reportMergeAccount(true, isFirst, false, reasonCode);

        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
            return;

        reportBrainCloud(merge, isFirst, true, false, reasonCode);
    }
    
    /// <summary>
    /// Logout uses keys starting BrainCloudLogout__.
    /// </summary>
    public static void reportLogoutTry()
    {
        bool isFirst = isFirstEvent(logout, false);

        UnityAnalyticsController.Instance.reportLogout(false, isFirst, false, 0);

        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
            return;

        reportBrainCloud(logout, isFirst, false);
    }

    public static void reportLogoutSuccess()
    {
        bool isFirst = isFirstEvent(logout, true, true);

        UnityAnalyticsController.Instance.reportLogout(true, isFirst, true, 0);

        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
            return;

        reportBrainCloud(logout, isFirst, true, true);
    }

    public static void reportLogutError(int status, int reasonCode)
    {
        bool isFirst = isFirstEvent(logout, true, false);

        UnityAnalyticsController.Instance.reportLogout(true, isFirst, false, reasonCode);

        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BRAINCLOUD)
            return;

        reportBrainCloud(logout, isFirst, true, false, reasonCode);
    }


    #endregion

    // Helpers

    private static bool isFirstEvent(string eventName, bool isResult, bool isSuccess = false)
    {
        // Builds the same key as reportBrainCloud: BrainCloud, then the event, then __, then Try,
        // Success or Fail. It only reads the counter; true means no earlier call has advanced it.
        string isResultString = "Try";
        if (isResult)
        {
            isResultString = (isSuccess) ? "Success" : "Fail";
        }
        string final = brainCloudTag + eventName + "__" + isResultString;

        return (PrefsKeysAnalytics.getEventsReported(final) == 0);
    }

    /// <summary>
    /// Advances the counter for the event and stage, then sends up to three hits, each with value
    /// 1.
    /// </summary>
    private static void reportBrainCloud(string eventName,
                                             bool isFirst,
                                             bool isResult,
                                             bool isSuccess = false,
                                             int reasonCode = 0)
    {
        string isResultString = "Try";
        if (isResult)
        {
            isResultString = (isSuccess) ? "Success" : "Fail";
        }
        string final = brainCloudTag + eventName + "__" + isResultString;

        // This increment runs on every call that reaches this point, repeats included, so the
        // stored count keeps growing after the first occurrence.
        PrefsKeysAnalytics.addEventsReported(final);

        // isFirst comes from the caller, which read it before the increment above; for example, a
        // first authenticate failure sends action AuthenticateFirst with label Fail.
        if (isFirst)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(brainCloudTag, eventName + first, isResultString, 1);
        }

        // Per-attempt hits use the event plus the stage as the action, for example
        // AuthenticateFail with label Fail, and are sent on every call while
        // REPORT_BRAINCLOUD_NEXT_ATTEMPTS is on.
        if (AnalyticsSettings.REPORT_BRAINCLOUD_NEXT_ATTEMPTS)
        {
            AnalyticsController.SendEventHitToGoogleAnalytics(brainCloudTag, eventName + isResultString, isResultString, 1);

            // Only failures add an Errors hit; for example, reasonCode 12 on authenticate gives
            // action AuthenticateFailErrors with label reason 12.
            if (isResult && !isSuccess && AnalyticsSettings.REPORT_BRAINCLOUD_ERRORS)
            {
                AnalyticsController.SendEventHitToGoogleAnalytics(brainCloudTag, eventName + isResultString + "Errors", "reason " + reasonCode.ToString(), 1);
            }
        }
    }
}
