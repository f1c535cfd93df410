// Stand-in for the brainCloud client SDK's services (authentication, identity, player state, statistics, entities, global properties, server time, files, products): each reads and writes the profiles in braincloud.json.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using UnityEngine;

namespace BrainCloud
{
	public class BrainCloudAuthentication
	{
		BrainCloudClient client;

		public BrainCloudAuthentication(BrainCloudClient client)
		{
			this.client = client;
		}

		public void ClearSavedProfileID()
		{
			Debug.Log("[brainCloud] Authentication.ClearSavedProfileID");
			client.ClearSavedProfileId();
		}

		// No mail is sent; a known email succeeds.
		public void ResetEmailPassword(string email, SuccessCallback success, FailureCallback failure)
		{
			client.Send("Authentication.ResetEmailPassword " + email, false, success, failure, null, profile =>
			{
				if (client.FindProfileIdByEmail(email) == null)
				{
					throw new BrainCloudError(400, BrainCloudError.NoSuchEmail, "No profile with email " + email);
				}
				return new JsonObject();
			});
		}
	}

	public class BrainCloudIdentity
	{
		BrainCloudClient client;

		public BrainCloudIdentity(BrainCloudClient client)
		{
			this.client = client;
		}

		public void AttachEmailIdentity(string email, string password, SuccessCallback success, FailureCallback failure)
		{
			client.Send("Identity.AttachEmailIdentity " + email, true, success, failure, null, profile =>
			{
				string owner = client.FindProfileIdByEmail(email);
				if (owner != null && client.Profile(owner) != profile)
				{
					throw new BrainCloudError(202, BrainCloudError.MergeProfiles, "Email " + email + " belongs to another profile");
				}
				profile["email"] = email;
				profile["password"] = password;
				client.Save();
				return new JsonObject();
			});
		}

		// Signs in to the profile that holds the email.
		public void MergeEmailIdentity(string email, string password, SuccessCallback success, FailureCallback failure)
		{
			client.Send("Identity.MergeEmailIdentity " + email, true, success, failure, null, profile =>
			{
				string owner = client.FindProfileIdByEmail(email);
				if (owner == null)
				{
					throw new BrainCloudError(202, BrainCloudError.MissingIdentity, "No profile with email " + email);
				}
				if (BrainCloudClient.Text(client.Profile(owner)["password"]) != password)
				{
					throw new BrainCloudError(403, BrainCloudError.WrongPassword, "Wrong password for " + email);
				}
				// Only the signed-in id changes, so the calling profile's attributes, statistics
				// and entities stay where they were. brainCloud instead merges the current profile
				// into the one that owns the email.
				client.SignIn(owner);
				return new JsonObject { ["profileId"] = owner };
			});
		}
	}

	public class BrainCloudPlayerState
	{
		BrainCloudClient client;

		public BrainCloudPlayerState(BrainCloudClient client)
		{
			this.client = client;
		}

		public void GetAttributes(SuccessCallback success, FailureCallback failure, object cbObject)
		{
			client.Send("PlayerState.GetAttributes", true, success, failure, cbObject, profile =>
			{
				return new JsonObject { ["attributes"] = BrainCloudClient.ObjectIn(profile, "attributes").DeepClone() };
			});
		}

		// Attribute values are kept as strings, as brainCloud keeps them.
		public void UpdateAttributes(string jsonAttributes, bool wipeExisting, SuccessCallback success, FailureCallback failure, object cbObject)
		{
			client.Send("PlayerState.UpdateAttributes " + jsonAttributes, true, success, failure, cbObject, profile =>
			{
				JsonObject changes = BrainCloudClient.ParseJsonObject(jsonAttributes);
				JsonObject attributes = BrainCloudClient.ObjectIn(profile, "attributes");
				if (wipeExisting)
				{
					attributes.Clear();
				}
				foreach (KeyValuePair<string, JsonNode> a in changes)
				{
					attributes[a.Key] = BrainCloudClient.Text(a.Value);
				}
				client.Save();
				return new JsonObject { ["attributes"] = attributes.DeepClone() };
			});
		}

		public void UpdatePlayerName(string name)
		{
			client.Send("PlayerState.UpdatePlayerName " + name, true, null, null, null, profile =>
			{
				profile["name"] = name;
				client.Save();
				return new JsonObject { ["playerName"] = name };
			});
		}

		// Signs out at once; there is no callback to wait for.
		public void Logout()
		{
			Debug.Log("[brainCloud] PlayerState.Logout");
			client.profileId = null;
		}
	}

	public class BrainCloudPlayerStatistics
	{
		BrainCloudClient client;

		public BrainCloudPlayerStatistics(BrainCloudClient client)
		{
			this.client = client;
		}

		public void ReadAllPlayerStats(SuccessCallback success, FailureCallback failure, object cbObject)
		{
			client.Send("PlayerStatistics.ReadAllPlayerStats", true, success, failure, cbObject, profile =>
			{
				return new JsonObject { ["statistics"] = BrainCloudClient.ObjectIn(profile, "statistics").DeepClone() };
			});
		}

		// Adds each number in the JSON to the statistic of that name (a missing statistic starts at 0).
		public void IncrementPlayerStats(string jsonIncrements, SuccessCallback success, FailureCallback failure, object cbObject)
		{
			client.Send("PlayerStatistics.IncrementPlayerStats " + jsonIncrements, true, success, failure, cbObject, profile =>
			{
				JsonObject increments = BrainCloudClient.ParseJsonObject(jsonIncrements);
				JsonObject statistics = BrainCloudClient.ObjectIn(profile, "statistics");
				foreach (KeyValuePair<string, JsonNode> i in increments)
				{
					double by;
					if (!(i.Value is JsonValue) || !i.Value.AsValue().TryGetValue<double>(out by))
					{
						throw new BrainCloudError(400, BrainCloudError.InvalidJson, "Not a number: " + i.Key);
					}
					double was = 0;
					if (statistics[i.Key] is JsonValue)
					{
						double.TryParse(statistics[i.Key].ToJsonString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out was);
					}
					statistics[i.Key] = Number(was + by);
				}
				client.Save();
				return new JsonObject { ["statistics"] = statistics.DeepClone() };
			});
		}

		// Whole numbers are written without a fraction, so the game's int.TryParse reads them.
		static JsonNode Number(double d)
		{
			if (d == Math.Floor(d) && Math.Abs(d) < 1e15)
			{
				return JsonValue.Create((long)d);
			}
			return JsonValue.Create(d);
		}
	}

	public class BrainCloudEntity
	{
		BrainCloudClient client;

		public BrainCloudEntity(BrainCloudClient client)
		{
			this.client = client;
		}

		public void CreateEntity(string entityType, string jsonEntityData, string jsonEntityAcl, SuccessCallback success, FailureCallback failure, object cbObject)
		{
			client.Send("Entity.CreateEntity " + entityType, true, success, failure, cbObject, profile =>
			{
				JsonObject entity = new JsonObject
				{
					["entityId"] = Guid.NewGuid().ToString(),
					["entityType"] = entityType,
					["data"] = BrainCloudClient.ParseJson(jsonEntityData),
					["acl"] = jsonEntityAcl == null ? null : BrainCloudClient.ParseJson(jsonEntityAcl),
					["version"] = 1
				};
				BrainCloudClient.ArrayIn(profile, "entities").Add(entity);
				client.Save();
				return entity.DeepClone();
			});
		}

		public void GetEntitiesByType(string entityType, SuccessCallback success, FailureCallback failure, object cbObject)
		{
			client.Send("Entity.GetEntitiesByType " + entityType, true, success, failure, cbObject, profile =>
			{
				JsonArray found = new JsonArray();
				foreach (JsonNode e in BrainCloudClient.ArrayIn(profile, "entities"))
				{
					if (e != null && BrainCloudClient.Text(e["entityType"]) == entityType)
					{
						found.Add(e.DeepClone());
					}
				}
				return new JsonObject { ["entities"] = found };
			});
		}

		// The version is not checked (the game passes -1, "any version"); each update adds one to it.
		public void UpdateEntity(string entityId, string entityType, string jsonEntityData, string jsonEntityAcl, int version, SuccessCallback success, FailureCallback failure, object cbObject)
		{
			client.Send("Entity.UpdateEntity " + entityType + " " + entityId, true, success, failure, cbObject, profile =>
			{
				JsonObject entity = null;
				foreach (JsonNode e in BrainCloudClient.ArrayIn(profile, "entities"))
				{
					if (e != null && BrainCloudClient.Text(e["entityId"]) == entityId)
					{
						entity = e as JsonObject;
					}
				}
				if (entity == null)
				{
					throw new BrainCloudError(404, BrainCloudError.EntityNotFound, "No entity " + entityId);
				}
				entity["entityType"] = entityType;
				entity["data"] = BrainCloudClient.ParseJson(jsonEntityData);
				if (jsonEntityAcl != null)
				{
					entity["acl"] = BrainCloudClient.ParseJson(jsonEntityAcl);
				}
				int was = 0;
				if (entity["version"] is JsonValue)
				{
					entity["version"].AsValue().TryGetValue<int>(out was);
				}
				entity["version"] = was + 1;
				client.Save();
				return entity.DeepClone();
			});
		}
	}

	public class BrainCloudGlobalApp
	{
		BrainCloudClient client;

		public BrainCloudGlobalApp(BrainCloudClient client)
		{
			this.client = client;
		}

		// data is {name: {name, value, description}} as kept in globalProperties.
		public void ReadProperties(SuccessCallback success, FailureCallback failure)
		{
			client.Send("GlobalApp.ReadProperties", true, success, failure, null, profile =>
			{
				return BrainCloudClient.ObjectIn(client.data, "globalProperties").DeepClone();
			});
		}
	}

	public class BrainCloudTime
	{
		BrainCloudClient client;

		public BrainCloudTime(BrainCloudClient client)
		{
			this.client = client;
		}

		static readonly long startTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

		// data is {server_time: milliseconds since 1970 UTC}: this machine's clock at the start, run on with the simulated time.
		public void ReadServerTime(SuccessCallback success, FailureCallback failure, object cbObject)
		{
			client.Send("Time.ReadServerTime", true, success, failure, cbObject, profile =>
			{
				return new JsonObject { ["server_time"] = startTime + (long)(Time.realtimeSinceStartup * 1000f) };
			});
		}
	}

	public class BrainCloudS3Handling
	{
		BrainCloudClient client;

		public BrainCloudS3Handling(BrainCloudClient client)
		{
			this.client = client;
		}

		// A null category lists every file.
		public void GetFileList(string category, SuccessCallback success, FailureCallback failure, object cbObject)
		{
			client.Send("S3Handling.GetFileList " + category, true, success, failure, cbObject, profile =>
			{
				JsonArray details = new JsonArray();
				foreach (JsonNode f in BrainCloudClient.ArrayIn(client.data, "files"))
				{
					if (f != null && (category == null || BrainCloudClient.Text(f["category"]) == category))
					{
						details.Add(f.DeepClone());
					}
				}
				return new JsonObject { ["fileDetails"] = details };
			});
		}
	}

	public class BrainCloudProduct
	{
		BrainCloudClient client;

		public BrainCloudProduct(BrainCloudClient client)
		{
			this.client = client;
		}

		// No store to ask: the receipt never passes. The answer's result is not "OK", which the game treats as not verified.
		public void ConfirmGooglePlayPurchase(string orderId, string productId, string token, SuccessCallback success, FailureCallback failure, object cbObject)
		{
			client.Send("Product.ConfirmGooglePlayPurchase " + productId + " order " + orderId, true, success, failure, cbObject, profile =>
			{
				return new JsonObject { ["result"] = "FAILED", ["productId"] = productId, ["orderId"] = orderId };
			});
		}
	}
}
