/*
 * Gives PointsOnCollision objects the same last-player attribution as NetworkPoints and uses it to
 * decide who scores a crash. The player who made the last hit gets full crash handling with
 * points. Other clients play the crash without points, and an object nobody touched does nothing.
 * setBaseClassVariables copies the layer masks and the other settings from a local
 * PointsOnCollision. Wherever the Player layer counts toward points, it also makes the
 * OtherPlayers layer count, so collisions with remote players are handled too.
 */
using UnityEngine;

public class NetworkPointsOnCollision : PointsOnCollision
{
    private Rigidbody _rigidbody;

    private int lastPlayerID = int.MinValue;
    protected override void OnCollisionEnter(Collision col)
    {
        if (col.transform.tag == "Player" || col.transform.tag == "OtherPlayer")
        {
            lastPlayerID = col.transform.GetComponent<PhotonView>().ownerId;
        }
        else
        {
            NetworkPointsOnCollision colliderNetworkPoints = col.transform.GetComponent<NetworkPointsOnCollision>();
            // Ownership passes along only from an attributed object, so a chain of knocked objects
            // keeps the first player's id.
            if (colliderNetworkPoints && colliderNetworkPoints.lastPlayerID > int.MinValue)
            {
                lastPlayerID = colliderNetworkPoints.LastPlayerID;
            }
        }

        base.OnCollisionEnter(col);
    }

    public int LastPlayerID
    {
        get { return lastPlayerID; }
        set
        {
            lastPlayerID = value;
        }
    }

    public void Reset()
    {
        lastPlayerID = int.MinValue;

        if (_rigidbody == null)
        {
            _rigidbody = rigidbody;
        }

        if (_rigidbody != null && !_rigidbody.isKinematic)
        {
            _rigidbody.velocity = Vector3.zero;
            _rigidbody.angularVelocity = Vector3.zero;
        }

        // Unlike NetworkPoints.Reset, this restarts only the added points.
        restartAddedPoints();
    }

    public void setBaseClassVariables(PointsOnCollision points)
    {
        int layerPlayer = LayerMask.NameToLayer("Player");
        int layerOtherPlayers = LayerMask.NameToLayer("OtherPlayers");

        instantPointsMask = points.instantPointsMask;
        conditionalPointsMask = points.conditionalPointsMask;

        // Example: if Player is layer 8, the mask's bit 256 is tested, and when it is set the
        // OtherPlayers bit is added as well.
        if ((1 << layerPlayer & instantPointsMask.value) != 0)
        {
            instantPointsMask |= (1 << layerOtherPlayers);
        }

        if ((1 << layerPlayer & conditionalPointsMask.value) != 0)
        {
            conditionalPointsMask |= (1 << layerOtherPlayers);
            // With this config flag on, remote players that give conditional points also give
            // instant points.
            if (MultiplayerConfigData.copyOtherPlayersToInstantMask)
            {
                instantPointsMask |= (1 << layerOtherPlayers);
            }
            
        }

        minVelocityToConditionalPoints = points.minVelocityToConditionalPoints;
        useDefaulSoundOnCrashIfNone = points.useDefaulSoundOnCrashIfNone;
        crashSound = points.crashSound;

        this.PointsForMess = points.PointsForMess;
        this.soundOnCollision = points.soundOnCollision;
        this.messDistance = points.messDistance;
        this.timeBetweenSounds = points.timeBetweenSounds;
        this.maxVolumeSpeed = points.maxVolumeSpeed;
        this.color = points.color;
        this.displayName = points.displayName;
        this.displayGrandparent = points.displayGrandparent;

        // Awake is run again so the base setup uses the copied masks and values.
        Awake();
    }

    public override void crashObject(float vol)
    {
        if (LastPlayerID > int.MinValue && LastPlayerID == NetworkPlayer.MyInstance.photonView.ownerId)
        {
            base.crashObject(vol);
        }
        else if (LastPlayerID > int.MinValue)
        {
            crashObjectWithoutAddingPoints(vol);
        }
    }
}
