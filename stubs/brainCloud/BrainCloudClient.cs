// Stand-in for the brainCloud client SDK's BrainCloudClient and callbacks: calls answer on the next frame from braincloud.json in the data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace BrainCloud
{
	public delegate void SuccessCallback(string jsonResponse, object cbObject);
	public delegate void FailureCallback(int status, int reasonCode, string jsonError, object cbObject);

	public class BrainCloudClient
	{
		static BrainCloudClient instance;

		// braincloud.json: {"profiles":{id:{...}}, "globalProperties":{...}, "files":[...]}
		internal JsonObject data;
		// The signed-in profile's id; null when signed out.
		internal string profileId;
		string savedProfileId;
		bool initialized;
		/// <summary>
		/// These timeout fields are only written by the two setters below, and no call here can
		/// time out, since every answer comes from the file on a later frame. The brainCloud SDK
		/// uses such timeouts to resend or fail a request that gets no answer in time.
		/// </summary>
		int authenticationPacketTimeout;
		List<int> packetTimeouts;

		BrainCloudAuthentication authenticationService;
		BrainCloudPlayerState playerStateService;
		BrainCloudGlobalApp globalAppService;
		BrainCloudS3Handling s3HandlingService;
		BrainCloudProduct productService;
		BrainCloudTime timeService;

		public BrainCloudClient()
		{
			authenticationService = new BrainCloudAuthentication(this);
			playerStateService = new BrainCloudPlayerState(this);
			globalAppService = new BrainCloudGlobalApp(this);
			s3HandlingService = new BrainCloudS3Handling(this);
			productService = new BrainCloudProduct(this);
			timeService = new BrainCloudTime(this);
		}

		public static BrainCloudClient Get()
		{
			if (instance == null)
			{
				instance = new BrainCloudClient();
			}
			return instance;
		}

		public BrainCloudAuthentication AuthenticationService { get { return authenticationService; } }
		public BrainCloudPlayerState PlayerStateService { get { return playerStateService; } }
		public BrainCloudGlobalApp GlobalAppService { get { return globalAppService; } }
		public BrainCloudS3Handling S3HandlingService { get { return s3HandlingService; } }
		public BrainCloudTime TimeService { get { return timeService; } }

		public BrainCloudProduct GetProductService()
		{
			return productService;
		}

		public bool Authenticated { get { return profileId != null; } }

		public bool IsAuthenticated()
		{
			return Authenticated;
		}

		public bool IsInitialized()
		{
			return initialized;
		}

		public void SetAuthenticationPacketTimeout(int seconds)
		{
			authenticationPacketTimeout = seconds;
		}

		public void SetPacketTimeouts(List<int> timeouts)
		{
			packetTimeouts = new List<int>(timeouts);
		}

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "braincloud.json"); }
		}

		// A fresh client: signed out, data read again from the file.
		internal void Initialize()
		{
			profileId = null;
			data = null;
			if (File.Exists(FilePath))
			{
				try
				{
					data = JsonNode.Parse(File.ReadAllText(FilePath)) as JsonObject;
				}
				catch (JsonException e)
				{
					Debug.LogError("[brainCloud] " + FilePath + " is not valid JSON, starting empty: " + e.Message);
				}
			}
			if (data == null)
			{
				data = new JsonObject();
			}
			ObjectIn(data, "profiles");
			ObjectIn(data, "globalProperties");
			ArrayIn(data, "files");
			initialized = true;
			Debug.Log("[brainCloud] initialized from " + FilePath);
		}

		// The named object inside parent, made empty if missing.
		internal static JsonObject ObjectIn(JsonObject parent, string name)
		{
			JsonObject o = parent[name] as JsonObject;
			if (o == null)
			{
				o = new JsonObject();
				parent[name] = o;
			}
			return o;
		}

		// The named array inside parent, made empty if missing.
		internal static JsonArray ArrayIn(JsonObject parent, string name)
		{
			JsonArray a = parent[name] as JsonArray;
			if (a == null)
			{
				a = new JsonArray();
				parent[name] = a;
			}
			return a;
		}

		internal JsonObject Profiles { get { return ObjectIn(data, "profiles"); } }

		internal JsonObject Profile(string id)
		{
			return id == null ? null : Profiles[id] as JsonObject;
		}

		// The id of the profile that holds this email, or null.
		internal string FindProfileIdByEmail(string email)
		{
			foreach (KeyValuePair<string, JsonNode> p in Profiles)
			{
				string e = Text(p.Value["email"]);
				if (e != null && string.Equals(e, email, StringComparison.OrdinalIgnoreCase))
				{
					return p.Key;
				}
			}
			return null;
		}

		internal string CreateProfile(string email, string password, string anonymousId)
		{
			string id = Guid.NewGuid().ToString();
			Profiles[id] = new JsonObject
			{
				["email"] = email,
				["password"] = password,
				["anonymousId"] = anonymousId,
				["name"] = "",
				["attributes"] = new JsonObject(),
				["entities"] = new JsonArray(),
				["statistics"] = new JsonObject()
			};
			return id;
		}

		internal void SignIn(string id)
		{
			profileId = id;
			savedProfileId = id;
		}

		internal void ClearSavedProfileId()
		{
			savedProfileId = null;
		}

		internal void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			JsonSerializerOptions options = new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
			File.WriteAllText(FilePath, data.ToJsonString(options));
		}

		internal static string Text(JsonNode node)
		{
			if (node == null)
			{
				return null;
			}
			string s;
			if (node is JsonValue && node.AsValue().TryGetValue<string>(out s))
			{
				return s;
			}
			return node.ToJsonString();
		}

		internal static JsonNode ParseJson(string json)
		{
			try
			{
				return JsonNode.Parse(json);
			}
			catch (Exception e) when (e is JsonException || e is ArgumentNullException)
			{
				throw new BrainCloudError(400, BrainCloudError.InvalidJson, "Invalid JSON: " + json);
			}
		}

		internal static JsonObject ParseJsonObject(string json)
		{
			JsonObject o = ParseJson(json) as JsonObject;
			if (o == null)
			{
				throw new BrainCloudError(400, BrainCloudError.InvalidJson, "Expected a JSON object: " + json);
			}
			return o;
		}

		// Logs the call, then on the next frame runs the work (with the profile signed in when the call was made)
		// and answers {"status":200,"data":...} to success, or the error to failure.
		internal void Send(string call, bool needsSession, SuccessCallback success, FailureCallback failure, object cbObject, Func<JsonObject, JsonNode> work)
		{
			Debug.Log("[brainCloud] " + call);
			string callerProfileId = profileId;
			Engine.NextFrame(() =>
			{
				JsonNode result;
				try
				{
					JsonObject profile = Profile(callerProfileId);
					if (needsSession && profile == null)
					{
						throw new BrainCloudError(403, BrainCloudError.NoSession, "No session");
					}
					result = work(profile);
				}
				catch (BrainCloudError e)
				{
					Debug.Log("[brainCloud] " + call + " failed: " + e.status + " " + e.reasonCode + " " + e.Message);
					JsonObject error = new JsonObject { ["status"] = e.status, ["reason_code"] = e.reasonCode, ["status_message"] = e.Message };
					if (failure != null)
					{
						failure(e.status, e.reasonCode, error.ToJsonString(), cbObject);
					}
					return;
				}
				JsonObject response = new JsonObject { ["status"] = 200, ["data"] = result ?? new JsonObject() };
				if (success != null)
				{
					success(response.ToJsonString(), cbObject);
				}
			});
		}
	}

	// A failed call: HTTP-like status and brainCloud reason code. The codes the game checks are named here.
	internal class BrainCloudError : Exception
	{
		public const int MissingIdentity = 40206;
		public const int NoSuchEmail = 40209;
		public const int MergeProfiles = 40212;
		public const int NoSession = 40304;
		public const int WrongPassword = 40307;
		// Not checked by the game; the stand-in's own codes.
		public const int InvalidJson = 40001;
		public const int EntityNotFound = 40404;

		public int status;
		public int reasonCode;

		public BrainCloudError(int status, int reasonCode, string message) : base(message)
		{
			this.status = status;
			this.reasonCode = reasonCode;
		}
	}
}
