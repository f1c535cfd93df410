/// <summary>
/// Receiver of the outcome of a Facebook or Twitter post made through SocialControllerPro.
/// </summary>
public interface SocialControllerInterface {

	void postSuccess();

	void postFailed();

	void postCanceled();

	void authorizationFailed();
}
