// Stand-in for the brainCloud SDK's BrainCloudWrapper: signs in anonymously or by email against the profiles in braincloud.json and keeps the ids in PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using UnityEngine;
using BrainCloud;

public class BrainCloudWrapper : MonoBehaviour
{
	const string PrefsProfileId = "brainCloud.profileId";
	const string PrefsAnonymousId = "brainCloud.anonymousId";
	const string PrefsAuthenticationType = "brainCloud.authenticationType";

	static BrainCloudWrapper instance;

	public static void Initialize()
	{
		if (instance == null)
		{
			GameObject go = new GameObject("BrainCloudWrapper");
			instance = go.AddComponent<BrainCloudWrapper>();
			DontDestroyOnLoad(go);
		}
		BrainCloudClient.Get().Initialize();
	}

	public static BrainCloudWrapper GetInstance()
	{
		return instance;
	}

	public static BrainCloudClient GetBC()
	{
		return BrainCloudClient.Get();
	}

	public string GetStoredProfileId()
	{
		return PlayerPrefs.GetString(PrefsProfileId, "");
	}

	public string GetStoredAnonymousId()
	{
		return PlayerPrefs.GetString(PrefsAnonymousId, "");
	}

	public void ResetStoredProfileId()
	{
		PlayerPrefs.DeleteKey(PrefsProfileId);
		PlayerPrefs.Save();
	}

	public void ResetStoredAnonymousId()
	{
		PlayerPrefs.DeleteKey(PrefsAnonymousId);
		PlayerPrefs.Save();
	}

	public void ResetStoredAuthenticationType()
	{
		PlayerPrefs.DeleteKey(PrefsAuthenticationType);
		PlayerPrefs.Save();
	}

	// Signs in the profile of the stored anonymous id, creating it (and a new id if none is stored) when missing.
	public void AuthenticateAnonymous(SuccessCallback success, FailureCallback failure)
	{
		string anonymousId = GetStoredAnonymousId();
		if (anonymousId == "")
		{
			anonymousId = Guid.NewGuid().ToString();
			PlayerPrefs.SetString(PrefsAnonymousId, anonymousId);
			PlayerPrefs.Save();
		}
		BrainCloudClient client = GetBC();
		// Unlike the SDK's wrapper, which sends the request to the brainCloud server, this stub
		// builds the reply from the profiles the client holds: the loop keeps the last profile
		// whose anonymousId matches, and when none matches it creates and saves a profile and
		// reports newUser as true.
		client.Send("AuthenticateAnonymous " + anonymousId, false, success, failure, null, profile =>
		{
			string id = null;
			foreach (KeyValuePair<string, JsonNode> p in client.Profiles)
			{
				if (BrainCloudClient.Text(p.Value["anonymousId"]) == anonymousId)
				{
					id = p.Key;
				}
			}
			bool newUser = id == null;
			if (newUser)
			{
				id = client.CreateProfile(null, null, anonymousId);
				client.Save();
			}
			return SignedIn(client, id, newUser, "Anonymous");
		});
	}

	// A known email signs in with the right password; an unknown one creates a profile only with forceCreate.
	public void AuthenticateEmailPassword(string email, string password, bool forceCreate, SuccessCallback success, FailureCallback failure)
	{
		BrainCloudClient client = GetBC();
		client.Send("AuthenticateEmailPassword " + email, false, success, failure, null, profile =>
		{
			string id = client.FindProfileIdByEmail(email);
			bool newUser = id == null;
			if (newUser)
			{
				if (!forceCreate)
				{
					throw new BrainCloudError(202, BrainCloudError.MissingIdentity, "No profile with email " + email);
				}
				id = client.CreateProfile(email, password, null);
				client.Save();
			}
			else if (BrainCloudClient.Text(client.Profile(id)["password"]) != password)
			{
				throw new BrainCloudError(403, BrainCloudError.WrongPassword, "Wrong password for " + email);
			}
			return SignedIn(client, id, newUser, "Email");
		});
	}

	JsonObject SignedIn(BrainCloudClient client, string id, bool newUser, string authenticationType)
	{
		client.SignIn(id);
		PlayerPrefs.SetString(PrefsProfileId, id);
		PlayerPrefs.SetString(PrefsAuthenticationType, authenticationType);
		PlayerPrefs.Save();
		return new JsonObject
		{
			["profileId"] = id,
			["playerName"] = BrainCloudClient.Text(client.Profile(id)["name"]) ?? "",
			["newUser"] = newUser ? "true" : "false"
		};
	}
}
