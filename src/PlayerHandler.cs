/*
 * Lets up to two players join from InControl devices. Each frame, if the currently active device
 * pressed Action1 and no player already uses it, a PlayerInput wrapping that device is added.
 * GetPlayerDevice returns a device by join order, where index 0 is the first player to join.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using InControl;

public class PlayerHandler : MonoBehaviour {

	private const int	m_maxPlayers = 2;
	private List<PlayerInput>	m_players = new List<PlayerInput>(m_maxPlayers);

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Only InputManager.ActiveDevice is checked, so a join press counts only from the device
		// InControl last saw in use.
		var inputDevice = InputManager.ActiveDevice;

		if (PressedJoin(inputDevice) && FindPlayerUsingDevice(inputDevice) == null)
		{
			JoinPlayer(inputDevice);
		}
	}

	public InputDevice GetPlayerDevice(int index)
	{
		// Indices at or beyond the number of joined players give null.
		if (m_players.Count <= index)
		{
			return null;
		}

		return m_players[index].Device;
	}

	private bool PressedJoin(InputDevice device)
	{
		return device.Action1.WasPressed;
	}
	
	private PlayerInput JoinPlayer(InputDevice device)
	{
		// Join presses after two players have joined are ignored.
		if (m_players.Count < m_maxPlayers)
		{
			var player = new PlayerInput(device);
			m_players.Add(player);
		}
		return null;
	}

	private PlayerInput FindPlayerUsingDevice(InputDevice device)
	{
		for (int i = 0, count = m_players.Count; i < count; i++)
		{
			var player = m_players[i];

			// Players are matched to devices by reference.
			if (player.Device == device) { return player; }
		}

		return null;
	}

	public class PlayerInput
	{
		private InputDevice m_device;

		public PlayerInput(InputDevice device)
		{
			m_device = device;
		}

		public InputDevice Device
		{
			get { return m_device; }
		}
	}
}
