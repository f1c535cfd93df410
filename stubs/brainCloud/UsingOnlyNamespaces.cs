// Stand-in for two brainCloud SDK namespaces (BrainCloud.JsonFx.Json, brainCloudNS) that the game only imports with `using` and never calls into.

// Declared only so `using BrainCloud.JsonFx.Json;` (CloudSaveExample.cs) compiles.
namespace BrainCloud.JsonFx.Json
{
	public static class UsingOnly
	{
	}
}

// Declared only so `using brainCloudNS;` (FirstInappBackendManager.cs) compiles.
namespace brainCloudNS
{
	public static class UsingOnly
	{
	}
}
