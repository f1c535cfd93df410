// Stand-in for PUN's PhotonView: keeps its id, owner and observed components; RPCs run the [PunRPC] methods on this GameObject when they are addressed to the local player, and go nowhere for the silent simulated peers.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class PhotonView : Photon.MonoBehaviour
{
	// Views alive now, for id allocation, DestroyPlayerObjects and serialization.
	internal static readonly List<PhotonView> all = new List<PhotonView>();
	static int lastViewID;

	public int viewID;
	// 0 is a scene object, controlled by the master client.
	public int ownerId;
	public List<Component> ObservedComponents = new List<Component>();

	public PhotonPlayer owner
	{
		get
		{
			if (ownerId != 0)
			{
				return PhotonNetwork.FindPlayer(ownerId);
			}
			Room room = PhotonNetwork.room;
			return room != null ? PhotonNetwork.FindPlayer(room.masterClientId) : null;
		}
	}

	public bool isMine
	{
		get { return ownerId == PhotonNetwork.player.ID || (ownerId == 0 && PhotonNetwork.isMasterClient); }
	}

	void Awake()
	{
		if (viewID == 0 || all.Exists(v => v.viewID == viewID))
		{
			do
			{
				lastViewID++;
			}
			while (all.Exists(v => v.viewID == lastViewID));
			viewID = lastViewID;
		}
		all.Add(this);
	}

	void OnDestroy()
	{
		all.Remove(this);
	}

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		if (!InRoom(methodName))
		{
			return;
		}
		if (target == PhotonTargets.Others || (target == PhotonTargets.MasterClient && !PhotonNetwork.isMasterClient))
		{
			return;
		}
		if (target == PhotonTargets.AllViaServer)
		{
			// Comes back from the server like any other incoming message.
			PhotonNetwork.Deliver(delegate { Execute(methodName, parameters); });
			return;
		}
		Execute(methodName, parameters);
	}

	public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
	{
		if (InRoom(methodName) && targetPlayer != null && targetPlayer.isLocal)
		{
			Execute(methodName, parameters);
		}
	}

	bool InRoom(string methodName)
	{
		if (PhotonNetwork.room == null)
		{
			Debug.LogWarning("[photon] RPC " + methodName + " not sent: not in a room");
			return false;
		}
		return true;
	}

	void Execute(string methodName, object[] parameters)
	{
		if (this == null)
		{
			return;
		}
		object[] args = parameters ?? new object[0];
		bool found = false;
		foreach (UnityEngine.MonoBehaviour behaviour in gameObject.GetComponents<UnityEngine.MonoBehaviour>())
		{
			bool wantsInfo;
			MethodInfo method = FindMethod(behaviour.GetType(), methodName, args, true, out wantsInfo);
			if (method == null)
			{
				continue;
			}
			found = true;
			object[] callArgs = args;
			if (wantsInfo)
			{
				callArgs = new object[args.Length + 1];
				args.CopyTo(callArgs, 0);
				callArgs[args.Length] = new PhotonMessageInfo(PhotonNetwork.player, Time.realtimeSinceStartup, this);
			}
			Invoke(method, behaviour, callArgs);
		}
		if (!found)
		{
			Debug.LogError("[photon] PhotonView " + viewID + " on " + gameObject.name + " has no [PunRPC] method " + methodName + " for " + args.Length + " argument(s)");
		}
	}

	// Writes each observed component's state for the other players, who are silent peers: the data goes nowhere.
	internal void Serialize()
	{
		PhotonMessageInfo info = new PhotonMessageInfo(PhotonNetwork.player, Time.realtimeSinceStartup, this);
		foreach (Component observed in ObservedComponents.ToArray())
		{
			if (observed == null)
			{
				continue;
			}
			object[] args = { new PhotonStream(true), info };
			bool wantsInfo;
			MethodInfo method = FindMethod(observed.GetType(), "OnPhotonSerializeView", args, false, out wantsInfo);
			if (method != null)
			{
				Invoke(method, observed, args);
			}
		}
	}

	// The most derived method of that name whose parameters take the arguments, optionally followed by a PhotonMessageInfo.
	static MethodInfo FindMethod(Type type, string name, object[] args, bool rpc, out bool wantsInfo)
	{
		for (Type t = type; t != null && t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
		{
			foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (method.Name != name || (rpc && !Attribute.IsDefined(method, typeof(PunRPC), true)))
				{
					continue;
				}
				ParameterInfo[] ps = method.GetParameters();
				int count = ps.Length;
				wantsInfo = rpc && count > 0 && ps[count - 1].ParameterType == typeof(PhotonMessageInfo);
				if (wantsInfo)
				{
					count--;
				}
				if (count != args.Length)
				{
					continue;
				}
				bool fits = true;
				for (int i = 0; i < count && fits; i++)
				{
					fits = args[i] == null ? !ps[i].ParameterType.IsValueType : ps[i].ParameterType.IsInstanceOfType(args[i]);
				}
				if (fits)
				{
					return method;
				}
			}
		}
		wantsInfo = false;
		return null;
	}

	static void Invoke(MethodInfo method, object target, object[] args)
	{
		try
		{
			method.Invoke(target, args);
		}
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
	}
}
