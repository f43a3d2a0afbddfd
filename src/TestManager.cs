/*
 * UNET test controller that relays input through the server to every client. While the left mouse
 * button is held, the owning client sends the mouse position each frame in a Command; the server
 * forwards it in a ClientRpc and each client stores it in mousePosition. Pressing P follows the
 * same Command, server callback and ClientRpc chain to spawn a peasant on every client.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class TestManager : NetworkBehaviour
{
    [SyncVar]
    public Vector3 mousePosition;

    private bool mIsRed;

    protected void Start ()
    {
        mousePosition = Vector3.zero;
        // The host's object spawns red peasants and remote clients' objects spawn blue ones.
        mIsRed = isServer;
    }
	
	// Update is called once per frame
	protected void Update ()
    {
	    if (Input.GetMouseButton(0))
        {
            if (isLocalPlayer || hasAuthority)
            {
                this.CmdSendCommandToServer(Input.mousePosition);
            }
        }

        if (Input.GetKeyDown(KeyCode.P))
        {
            if (isLocalPlayer || hasAuthority)
            {
                this.CmdSpawnPeasant(mIsRed);
            }
        }
	}

    //private properties
    private const string NET_CONST = "Net";

    [Command]
    public void CmdSendCommandToServer(Vector3 value)
    {
        Debug.Log("Sending command to server.");
        
        //Telling server what to do here....
        this.CallbackHandleCommand(value);
    }

    /// <summary>
    /// ServerCallback makes this run only on the server, which sends the RPC to the clients.
    /// </summary>
    [ServerCallback]
    public void CallbackHandleCommand(Vector3 value)
    {
        Debug.Log("Calling back to client to handle command.");
        this.RpcSendCommandToClient(value);
    }

    [ClientRpc]
    public void RpcSendCommandToClient(Vector3 value)
    {
        Debug.Log("Sending command to client. Mouse Position: " + value.ToString());
        this.mousePosition = value;
    }

    [Command]
    public void CmdSpawnPeasant(bool isRed)
    {
        Debug.Log("Sending spawn peasant command to server.");
        
        //Telling server what to do here....
        CallbackHandlePeasantCommand(isRed);
    }

    [ServerCallback]
    public void CallbackHandlePeasantCommand(bool isRed)
    {
        Debug.Log("Calling back to client to handle peasant command.");
        RpcSpawnPeasant(isRed);
    }

    [ClientRpc]
    void RpcSpawnPeasant(bool isRed)
    {
        // Needs a RedSpawnTAG and a BlueSpawnTAG in the scene; without one, FindObjectOfType
        // returns null and reading its transform throws.
        var spawnPosition = isRed ? FindObjectOfType<RedSpawnTAG>().transform.position : FindObjectOfType<BlueSpawnTAG>().transform.position;
        Debug.Log("rpcSpawn Peasant was called!");
        // Each client instantiates its own local copy from Resources; only on the server are all
        // its Behaviours enabled and the unit marked grounded.
        var unitObj = Resources.Load("Units/Misc/NetPeasant");
        GameObject unit = (GameObject)Instantiate(unitObj, spawnPosition, Quaternion.identity);
        if (isServer)
        {
            foreach (Behaviour behaviour in unit.GetComponentsInChildren<Behaviour>())
            {
                behaviour.enabled = true;
            }
            unit.GetComponent<PhysicsAnimation>().grounded = true;    
        }
        UnitHandler handler = unit.GetComponent<UnitHandler>();
        // Team color 1 is red and 2 is blue.
        handler.SetColors(isRed ? 1 : 2, true);
    }
}
