/*
 * Switches a character between animation and ragdoll physics by toggling the body-part
 * rigidbodies, the colliders and the Animation component; while TEST is set, ragdoll mode is
 * applied every frame.
 */
using UnityEngine;

public class RagdollController : MonoBehaviour
{

	private const float FORCE = 10.0f;
	
	public Animation _animation;
	
	public Rigidbody[] bodyPartsRigidbodies;
	public Collider[] bodyPartsCollider;
	
	public bool TEST;
	
	void Start ()
	{
		_animation = animation;
	}
	
	void Update ()
	{
		if(TEST)
		{
			switchToRagdollMode();
		}
	}
	
	public void switchToRagdollMode()
	{
		for(int i=0; i < bodyPartsRigidbodies.Length;i++)
		{
			bodyPartsRigidbodies[i].isKinematic = false;
			bodyPartsRigidbodies[i].useGravity = true;
		}
		for(int i=0; i < bodyPartsCollider.Length;i++)
		{
			bodyPartsCollider[i].enabled = true;
		}
		
		_animation.enabled = false;
	}
	
	/// <summary>
	/// Unlike ragdoll mode, this destroys the rigidbodies and character joints instead of making
	/// them kinematic.
	/// </summary>
	public void switchToNormalMode()
	{
		for(int i=0; i < bodyPartsRigidbodies.Length;i++)
		{
			CharacterJoint cj =  bodyPartsRigidbodies[i].gameObject.GetComponent<CharacterJoint>();
			if(cj!=null)
			{
				// The joint is removed along with its rigidbody, because a CharacterJoint requires
				// a Rigidbody on the same object.
				Destroy(cj);
			}
			Destroy(bodyPartsRigidbodies[i]);
		}
		for(int i=0; i < bodyPartsCollider.Length;i++)
		{
			bodyPartsCollider[i].enabled  = false;
		}
		
		_animation.enabled = true;
	}
}
