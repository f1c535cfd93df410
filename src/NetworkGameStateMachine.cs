using UnityEngine;

// network game state machine holds the states, state transitions and serialization logic for game status
// this component is exectured on all clients

public class NetworkGameStateTransition : Object
{
    /// <summary>
    /// A plain object used only to pass the before and after state of one change.
    /// </summary>
    public NetworkGameState PreviousState;
    public NetworkGameState CurrentState;
}

[RequireComponent (typeof (PhotonView))]
public class NetworkGameStateMachine : MonoBehaviour
{
    PhotonView photonView;

    public NetworkGameState currentState;

    void Awake()
    {
        photonView = GetComponent<PhotonView>();
        // Registering here makes PhotonView call OnPhotonSerializeView to send the state.
        photonView.ObservedComponents.Add(this);
    }

    public NetworkGameState CurrentState
    {
        get { return currentState; }
        set
        {
            // The message is only sent on an actual change, so receiving the same state again
            // every serialization does nothing.
            if (currentState != value)
            {
                NetworkGameStateTransition transition = new NetworkGameStateTransition();
                transition.PreviousState = currentState;
                transition.CurrentState = value;

                currentState = value;

                // SendMessage reaches the controller and the handler on this GameObject.
                SendMessage("OnGameStateChanged", transition, SendMessageOptions.DontRequireReceiver);

            }
        }
    }

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            //We own this player: send the others our data
            stream.SendNext(currentState.ToString());
        }
        else
        {
            //Network player, receive data
            CurrentState = (NetworkGameState) System.Enum.Parse(typeof(NetworkGameState), (string)stream.ReceiveNext());
        }
    }

}
