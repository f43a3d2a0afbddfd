// Stand-ins for UnityEngine.Networking (legacy UNet): roles set by the host, attributes as plain markers.
using System;

namespace UnityEngine.Networking
{
	public class NetworkBehaviour : MonoBehaviour
	{
		static bool s_isServer;
		static bool s_isLocalPlayer;
		static bool s_hasAuthority;

		public bool isServer => s_isServer;
		public bool isLocalPlayer => s_isLocalPlayer;
		public bool hasAuthority => s_hasAuthority;

		// Host side: the roles of every NetworkBehaviour in this one process.
		public static void SetRoles(bool isServer, bool isLocalPlayer, bool hasAuthority)
		{
			s_isServer = isServer;
			s_isLocalPlayer = isLocalPlayer;
			s_hasAuthority = hasAuthority;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SyncVarAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class CommandAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ClientRpcAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ServerCallbackAttribute : Attribute
	{
	}
}
