/*
 * Mirrors animation calls of the owning client to all other clients. Each override follows one
 * pattern: if this PhotonView is owned locally, it sends an RPC with the method's own name and
 * arguments to the others, then runs the base implementation. On receivers the RPC enters the same
 * override with isMine false, so they only play the animation and do not send it on. Scale setup,
 * walk, run, jump, idle variants, climb and attack are covered; there is no state of its own
 * beyond the cached PhotonView.
 */
using UnityEngine;


public class NetworkAnimationManager : AnimationManager {

    private PhotonView photonView;
    void Awake()
    {
        // Cached once, as every override checks ownership on it.
        photonView = GetComponent<PhotonView>();
    }

    [PunRPC]
    public override void InitializeScale(float scale)
    {
        // Forwarding the scale keeps remote copies sized and timed the same as the owner's
        // character.
        if (photonView.isMine)
            photonView.RPC("InitializeScale", PhotonTargets.Others, scale);
        base.InitializeScale(scale);
    }

    [PunRPC]
    public override void adjustAnimationsForScale(float scale)
    {
        if (photonView.isMine)
            photonView.RPC("adjustAnimationsForScale", PhotonTargets.Others, scale);
        base.adjustAnimationsForScale(scale);
    }

    [PunRPC]
    public override void playWalkAnimation(float speed, float maxSpeed)
    {
        if (photonView.isMine)
            photonView.RPC("playWalkAnimation", PhotonTargets.Others, speed, maxSpeed);
        base.playWalkAnimation(speed, maxSpeed);
    }

    [PunRPC]
    public override void playJumpAnimation()
    {
        if (photonView.isMine)
            photonView.RPC("playJumpAnimation", PhotonTargets.Others);
        base.playJumpAnimation();
    }

    [PunRPC]
    public override void playJumpEndAnimation()
    {
        if (photonView.isMine)
            photonView.RPC("playJumpEndAnimation", PhotonTargets.Others);
        base.playJumpEndAnimation();
    }

    [PunRPC]
    public override void playJumpFlyingAnimation()
    {
        // This sends its own RPC name while playing the base jump animation
        // locally.
        if (photonView.isMine)
            photonView.RPC("playJumpFlyingAnimation", PhotonTargets.Others);
        // Receivers also enter this override through the RPC, so every client ends up in the base
        // jump animation.
        base.playJumpAnimation();
    }

    [PunRPC]
    public override void playSimpleIdleAnimation()
    {
        if (photonView.isMine)
            photonView.RPC("playSimpleIdleAnimation", PhotonTargets.Others);
        base.playSimpleIdleAnimation();
    }

    [PunRPC]
    public override void playIdleAnimation()
    {
        if (photonView.isMine)
            photonView.RPC("playIdleAnimation", PhotonTargets.Others);
        base.playIdleAnimation();
    }

    [PunRPC]
    public override void playIdleChange()
    {
        if (photonView.isMine)
            photonView.RPC("playIdleChange", PhotonTargets.Others);
        base.playIdleChange();
    }

    [PunRPC]
    public override void playIdle2()
    {
        if (photonView.isMine)
            photonView.RPC("playIdle2", PhotonTargets.Others);
        base.playIdle2();
    }

    [PunRPC]
    public override void playRandomIdle()
    {
        if (photonView.isMine)
            photonView.RPC("playRandomIdle", PhotonTargets.Others);
        base.playRandomIdle();
    }

    [PunRPC]
    public override void endRandomIdle()
    {
        if (photonView.isMine)
            photonView.RPC("endRandomIdle", PhotonTargets.Others);
        base.endRandomIdle();
    }

    [PunRPC]
    public override void playRunAnimation(float speed, float maxSpeed)
    {
        if (photonView.isMine)
            photonView.RPC("playRunAnimation", PhotonTargets.Others, speed, maxSpeed);
        base.playRunAnimation(speed, maxSpeed);
    }

    [PunRPC]
    public override bool isAnimationKeyOk(string animationName)
    {
        // Receivers only run the check; its result is returned solely to the local caller, as an
        // RPC sends nothing back.
        if (photonView.isMine)
            photonView.RPC("isAnimationKeyOk", PhotonTargets.Others, animationName);
        return base.isAnimationKeyOk(animationName);
    }

    [PunRPC]
    public override float playClimbStartAnimation(float defaultTime)
    {
        if (photonView.isMine)
            photonView.RPC("playClimbStartAnimation", PhotonTargets.Others, defaultTime);
        // The returned time reaches only the local caller; remote copies just play the animation.
        return base.playClimbStartAnimation(defaultTime);
    }

    [PunRPC]
    public override void playClimbAnimation(float speed, bool crossFade)
    {
        if (photonView.isMine)
            photonView.RPC("playClimbAnimation", PhotonTargets.Others, speed, crossFade);
        base.playClimbAnimation(speed, crossFade);
    }

    [PunRPC]
    public override float playClimbEndAnimation(float defaultTime)
    {
        if (photonView.isMine)
            photonView.RPC("playClimbEndAnimation", PhotonTargets.Others, defaultTime);
        return base.playClimbEndAnimation(defaultTime);
    }

    [PunRPC]
    public override void playAttackAnimation()
    {
        if (photonView.isMine)
            photonView.RPC("playAttackAnimation", PhotonTargets.Others);
        base.playAttackAnimation();
    }

    /// <summary>
    /// The int argument lets receivers reach this overload rather than the parameterless one of the
    /// same name.
    /// </summary>
    [PunRPC]
    public override void playAttackAnimation(int index)
    {
        if (photonView.isMine)
            photonView.RPC("playAttackAnimation", PhotonTargets.Others, index);
        base.playAttackAnimation(index);
    }

    [PunRPC]
    public override void actualPlayAttackAnimation(string animName)
    {
        if (photonView.isMine)
            photonView.RPC("actualPlayAttackAnimation", PhotonTargets.Others, animName);
        base.actualPlayAttackAnimation(animName);
    }

    [PunRPC]
    public override void endAttackAnimation()
    {
        if (photonView.isMine)
            photonView.RPC("endAttackAnimation", PhotonTargets.Others);
        base.endAttackAnimation();
    }
}
