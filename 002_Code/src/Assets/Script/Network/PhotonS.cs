/*
 * Wraps a Photon client connection for the game. It opens a UDP PhotonPeer, follows connection
 * state through the status callbacks and starts encryption as soon as the link is up. It also
 * turns numbered server events, whose parameters are keyed by bytes 1..n, into typed C# events
 * that other code subscribes to. The owner must call Service often, because that is what makes the
 * peer deliver callbacks. A thread started once per process sends queued commands in the
 * background. A login request that arrives before the link is ready is held in fields guarded by a
 * static lock and replayed when encryption is established.
 */
using System;
using ExitGames.Client.Photon;

/// <summary>
/// Implements IPhotonPeerListener, so the peer created in Connect reports back through DebugReturn,
/// OnOperationResponse, OnStatusChanged and OnEvent on this instance.
/// </summary>
public class PhotonService : IPhotonPeerListener
{
    // peer is protected but can be used by derived classes
    protected PhotonPeer peer;
    /// <summary>
    /// Set to true only by StatusCode.Connect and back to false by each disconnect or failure
    /// status. It controls whether the background loop counts and sends, and whether a login event
    /// is handled at once or deferred.
    /// </summary>
    protected bool serverConnected;
    /// <summary>
    /// True from Connect until the Connect status or a failure status arrives. It lets a
    /// TimeoutDisconnect during the attempt be reported as a connection failure rather than as a
    /// drop of an established link.
    /// </summary>
    protected bool connecting;
	/// <summary>
	/// Holds only the most recent library debug message. Each DebugReturn call overwrites it and
	/// ignores the level.
	/// </summary>
	protected string debugMessage;
	/// <summary>
	/// Pending flag for a login event that arrived too early to handle. It is set and cleared only
	/// while holding encryptyKey, together with the two fields below.
	/// </summary>
	private bool isLoginDataRequested;
	/// <summary>
	/// The boolean parameter saved from a deferred login event. If two such events arrive before
	/// the replay, only the later value survives.
	/// </summary>
	private bool loginDataRequestedBool;
	/// <summary>
	/// True from the call to EstablishEncryption until EncryptionEstablished arrives. While it is
	/// true, login events are deferred rather than handled.
	/// </summary>
	private bool encrypting;
    /// <summary>
    /// Static, so only the first PhotonService constructed starts a thread. That thread runs
    /// PhotonBackgroundOutGoing on the first instance and reads that instance's peer and
    /// serverConnected, so instances created later get no background sender of their own.
    /// </summary>
    private static bool SetThread = false;
	/// <summary>
	/// Starts with no peer, disconnected, and an empty debug message, so nflDebugMessage returns an
	/// empty string rather than null until the library reports something.
	/// </summary>
	public PhotonService ()
	{
		// base ctor reset peer and flags
		peer = null;
		serverConnected = false;
		debugMessage = string.Empty;
		// The test and the set of SetThread are separate steps. The thread field is filled only on
		// the instance that passes this test.
		if(!SetThread){
			// The thread is not marked as a background thread, so it is a foreground thread by
			// default. It keeps running until PhotonGlobal.EndGame becomes true.
			photonBg = new System.Threading.Thread(
						new System.Threading.ThreadStart(PhotonBackgroundOutGoing));
			photonBg.Start();
			SetThread = true;
		}
	}
	
	/// <summary>
	/// Holds the sender thread, but only on the instance that started it. On every other instance
	/// it stays null.
	/// </summary>
	private System.Threading.Thread photonBg;
	/// <summary>
	/// Each 200 ms tick while connected first checks PhotonGlobal.NeedBgThread and then increments
	/// it. Starting from 0, ticks one to five raise it to 5 without sending, and from the sixth
	/// tick (about 1.2 s) every tick calls SendOutgoingCommands. Nothing here resets the counter,
	/// so sending continues for as long as it stays at 5 or above.
	/// </summary>
	private void PhotonBackgroundOutGoing(){
		//Loop until the game is ended
		//loop as background to send outgoing command
		while(!PhotonGlobal.EndGame){
			// When disconnected the loop only sleeps, and the counter is neither read nor
			// advanced.
			if(serverConnected){
				// The check comes before the increment, so the send starts one tick after the
				// counter reaches 5, not on the tick that reaches it.
				if(PhotonGlobal.NeedBgThread >= 5){
					// OnStatusChanged can null the peer on a disconnect status, so the peer is
					// checked again here before use.
					if(peer != null){
						peer.SendOutgoingCommands();
					}
				}
				++PhotonGlobal.NeedBgThread;
			}
			// Fixes the tick length at 200 ms. Five ticks of counting therefore take about one
			// second.
			System.Threading.Thread.Sleep(200);
		}
	}
	
    /// <summary>
    /// Returns the current peer, which is null before Connect and after any disconnect or failure
    /// status.
    /// </summary>
    public PhotonPeer nflPeer
    {
        get 
		{
			return this.peer;
		}
    }

    /// <summary>
    /// Reflects serverConnected, which becomes true only once the library reports
    /// StatusCode.Connect, not when Connect merely returns.
    /// </summary>
    public bool nflServerConnection
    {
        get 
		{
			return this.serverConnected;
		}
    }
	
	/// <summary>
	/// Returns the last message passed to DebugReturn, or an empty string if none has arrived yet.
	/// </summary>
	public string nflDebugMessage
	{
		get
		{
			return this.debugMessage;
		}
	}

    /// <summary>
    /// Joins the address as "IP:Port", so IP "host" with Port 5055 gives "host:5055". A fresh UDP
    /// peer is created on every call and replaces the reference to any earlier peer without
    /// disconnecting it. In this class a successful attempt is reported only later, through
    /// OnStatusChanged.
    /// </summary>
    public void Connect(string IP, int Port, String ServerName)
    {
        try
        {
			string varAddress = IP + ":" + Port.ToString();
			//To connect to server and login
			connecting = true;
			//Set peer
			this.peer = new PhotonPeer(this, ConnectionProtocol.Udp);
			// A false return means the library could not start the attempt. The only outcome is
			// then ConnectEvent(false), because no status callback will follow for it.
			if (!this.peer.Connect(varAddress, ServerName))
			{
				// ConnectEvent is raised only with false in this class. Subscribers learn of
				// success from nflServerConnection or the status handling instead.
				this.ConnectEvent(false);
			}
        }
		catch(System.Exception e)
        {
			// Reports the failure to subscribers first and then rethrows, so the caller still sees
			// the exception. ConnectEvent needs a subscriber before Connect is called.
			this.ConnectEvent(false);
			throw e;
		}
    }

    /// <summary>
    /// Only asks the peer to close. The peer, serverConnected and the handler calls are updated
    /// later, when the Disconnect status comes through OnStatusChanged.
    /// </summary>
    public void Disconnect()
    {
        try
        {
			// With no peer, because Connect was never called or a status already cleared it, the
			// call does nothing.
			if(peer != null)
	        	this.peer.Disconnect();
        }
		catch (System.Exception e)
        {
            throw e;
        }
    }

    // To be called frequently to communicate with the server
    // Either this method or PhotonPeer.DispatchIncomingCommands() must also be called frequently
    public void Service()
    {
        try
        {
           // Does nothing when there is no peer. Status and event callbacks run inside
           // peer.Service, on the thread that calls this method, and any exception from them that
           // escapes the callbacks reaches the caller.
           if(peer != null)
                peer.Service();
		}
		catch (System.Exception e)
        {
            throw e;
        }
	}

    #region IPhotonPeerListener implementation

    // this method is called by Photon Library to send back debug messages
    public void DebugReturn(DebugLevel level, string message)
    {
        this.debugMessage = message;
    }
    
    // this method is called by Photon Library for operation responses to our
    // operation requests sent to the server earlier
    public void OnOperationResponse(OperationResponse operationResponse)
    {
    }

    // this method is called by Photon Library on connection status changes
    public void OnStatusChanged(StatusCode statusCode)
    {
		// Every status code is logged, including those the switch below leaves without action.
		UnityEngine.Debug.Log(statusCode.ToString());
		try
        {
            switch (statusCode)
            {
                // The link is up: connecting ends and encryption starts at once. encrypting is set
                // under the lock before EstablishEncryption, so a login event that OnEvent handles
                // in the meantime is deferred rather than handled unencrypted.
                case StatusCode.Connect:
                    this.serverConnected = true;
					this.connecting = false;
                    // encryptyKey is static, so this lock is shared by every instance and
                    // serialises the login flags against OnEvent.
                    lock (encryptyKey)
                    {
                        encrypting = true;
                        this.peer.EstablishEncryption();
                    }
                    // Sets the peer's disconnect timeout to 30000 ms, that is 30 seconds.
                    this.peer.DisconnectTimeout = 30000;
                    // Sets the peer's resend allowance to 30.
                    this.peer.SentCountAllowance = 30;
					UnityEngine.Debug.Log(this.peer.MaximumTransferUnit);
                    break;
                // Under the same lock as OnEvent, replays a deferred login with its saved flag and
                // then clears the pending flag and encrypting. A login event can therefore neither
                // be lost nor handled twice between these steps.
                case StatusCode.EncryptionEstablished:
                    lock (encryptyKey)
                    {
                        if (this.isLoginDataRequested)
                        {
                            this.handleLoginDataResquest(this.loginDataRequestedBool);
                            this.isLoginDataRequested = false;
                        }
                        encrypting = false; 
                    }
                    break;
                // Only closes the peer. Clearing the state and notifying handlers waits for the
                // Disconnect status that follows.
                case StatusCode.EncryptionFailedToEstablish:
                    this.peer.Disconnect();
                    break;
                // A normal disconnect clears the peer and connected state and reports the status
                // name "Disconnect" through handleDisconnectedFromServer.
                case StatusCode.Disconnect:
                    this.peer = null;
                    this.serverConnected = false;
                    this.handleDisconnectedFromServer(StatusCode.Disconnect.ToString());
					this.connecting = false;
                    break;
                //disconnect due to client timeout
                case StatusCode.TimeoutDisconnect:
                    this.peer = null;
                    this.serverConnected = false;
					if(this.connecting){
						this.handleConnectionFailed(StatusCode.TimeoutDisconnect.ToString());
					}else{
						this.handleDisconnectedFromServer(StatusCode.TimeoutDisconnect.ToString());
					}
					this.connecting = false;
                    break;
                //Cannot Connect to Server
                case StatusCode.ExceptionOnConnect:
                    this.peer = null;
                    this.serverConnected = false;
                    this.handleConnectionFailed(StatusCode.ExceptionOnConnect.ToString());
					this.connecting = false;
                    break;
                // Although the server closes the link here, this case is reported as a connection
                // failure, not as a disconnect.
                case StatusCode.DisconnectByServerUserLimit:
                    this.peer = null;
                    this.serverConnected = false;
                    this.handleConnectionFailed(StatusCode.DisconnectByServerUserLimit.ToString());
					this.connecting = false;
                    break;
                // Disconnects started by the server, including this one and the logic variant
                // below, go to handleDisconnectedFromServer with their status name.
                case StatusCode.DisconnectByServer:
                    this.peer = null;
                    this.serverConnected = false;
                    this.handleDisconnectedFromServer(StatusCode.DisconnectByServer.ToString());
					this.connecting = false;
                    break;
                case StatusCode.DisconnectByServerLogic:
                    this.peer = null;
                    this.serverConnected = false;
                    this.handleDisconnectedFromServer(StatusCode.DisconnectByServerLogic.ToString());
					this.connecting = false;
                    break;
            }
        }
		catch (Exception e)
		{
			UnityEngine.Debug.Log(e.ToString());
		}
	}


    // this method is called by Photon Library on Photon Events
    public void OnEvent(EventData eventData)
    {
        try
        {
            // Each case reads the parameters under byte keys 1..n and casts them to the handler's
            // parameter types in order. A missing key or a value of another type throws and ends
            // up in the catch below. Codes without a case, such as 8 or 13, are ignored silently.
            switch (eventData.Code)
            {
                // Login is deferred in two situations: before the Connect status has arrived, or
                // while encryption is still being set up. In both, parameter 1 is stored and
                // replayed by EncryptionEstablished. Otherwise the handler is called at once. The
                // lock keeps this decision in step with OnStatusChanged.
                case 1:
                    {
                        UnityEngine.Debug.Log("Login Received");
                        lock (encryptyKey)
                        {
                            if (!this.serverConnected)
                            {
                                this.isLoginDataRequested = true;
                                this.loginDataRequestedBool = (bool)eventData.Parameters[(byte)1];
                            }
                            else if (encrypting)
                            {
                                this.isLoginDataRequested = true;
                                this.loginDataRequestedBool = (bool)eventData.Parameters[(byte)1];
                            }
                            else
                            {
                                // Handled straight away because the link is connected and
                                // encrypted, so any stale pending flag is cleared as well.
                                this.handleLoginDataResquest((bool)eventData.Parameters[(byte)1]);
                                this.isLoginDataRequested = false;
                            }
                        }
                        break;
                    }
                case 2:
                    {
                        // Maps keys 1 to 5 onto name, access, number, progress and test, in that
                        // order.
                        this.handleLoginedChangeScene((string)eventData.Parameters[(byte)1], (string)eventData.Parameters[(byte)2],
                                                        (int)eventData.Parameters[(byte)3], (int)eventData.Parameters[(byte)4], (bool)eventData.Parameters[(byte)5]);
                        break;
                    }
                case 3:
                    {
                        // Key 1 carries the server time as an int.
                        this.handleUpdateAndCheckTime((int)eventData.Parameters[(byte)1]);
                        break;
                    }
                case 4:
                    {
                        // Reconnection and its failure arrive as server events 4 and 5. They are
                        // separate from the library status codes handled in OnStatusChanged.
                        this.handleConnectionReconnected((string)eventData.Parameters[(byte)1]);
                        break;
                    }
                case 5:
                    {
                        this.handleFailToConnect((int)eventData.Parameters[(byte)1]);
                        break;
                    }
                case 6:
                    {
                        // Events 6 and 7 reach the same two handlers that OnStatusChanged uses,
                        // but they carry a server-supplied string instead of a status code name.
                        this.handleDisconnectedFromServer((string)eventData.Parameters[(byte)1]);
                        break;
                    }
                case 7:
                    {
                        this.handleConnectionFailed((string)eventData.Parameters[(byte)1]);
                        break;
                    }
                case 9:
                    {
                        // Keys 1 to 5 are two ints, the dock count, a string name and a final int,
                        // in the order PlayerDataUpdate declares.
                        this.handlePlayerDataUpdate((int)eventData.Parameters[(byte)1],
                                                      (int)eventData.Parameters[(byte)2],
                                                      (int)eventData.Parameters[(byte)3],
                                                      (string)eventData.Parameters[(byte)4],
                                                      (int)eventData.Parameters[(byte)5]);
                        break;
                    }
                case 10:
                    {
                        // Eight int keys, passed in order as the eight parameters
                        // PlayerReceiveNationREXPdata declares.
                        this.handlePlayerReceiveNationREXPdata((int)eventData.Parameters[(byte)1],
                                                      (int)eventData.Parameters[(byte)2],
                                                      (int)eventData.Parameters[(byte)3],
                                                      (int)eventData.Parameters[(byte)4],
                                                      (int)eventData.Parameters[(byte)5],
                                                      (int)eventData.Parameters[(byte)6],
                                                      (int)eventData.Parameters[(byte)7],
                                                      (int)eventData.Parameters[(byte)8]);
                        break;
                    }
                case 11:
                    {
                        this.handleUpdatePlayerProgress((int)eventData.Parameters[(byte)1]);
                        break;
                    }
                case 12:
                    {
                        this.handlePlayerNameUsed();
                        break;
                    }
                case 15:
                    {
                        // Nine keys mixing ints, one string at key 3 and one bool at key 5. Their
                        // order must match DockShipDataUpdate exactly.
                        this.handleDockShipDataUpdate((int)eventData.Parameters[(byte)1],
                                                      (int)eventData.Parameters[(byte)2],
                                                      (string)eventData.Parameters[(byte)3],
                                                      (int)eventData.Parameters[(byte)4],
                                                      (bool)eventData.Parameters[(byte)5],
                                                      (int)eventData.Parameters[(byte)6],
                                                      (int)eventData.Parameters[(byte)7],
                                                      (int)eventData.Parameters[(byte)8],
                                                      (int)eventData.Parameters[(byte)9]);
                        break;
                    }
                case 16:
                    {
                        this.handleDockShipRecordUpdate((int)eventData.Parameters[(byte)1],
                                                      (int)eventData.Parameters[(byte)2],
                                                      (int)eventData.Parameters[(byte)3],
                                                      (int)eventData.Parameters[(byte)4],
                                                      (int)eventData.Parameters[(byte)5]);
                        break;
                    }
                case 17:
                    {
                            // Events 17 and 18 both pass eight ints in key order, with dock and
                            // ship first.
                            this.handleDockApplyArmorUpdate((int)eventData.Parameters[(byte)1],
                                                      (int)eventData.Parameters[(byte)2],
                                                      (int)eventData.Parameters[(byte)3],
                                                      (int)eventData.Parameters[(byte)4],
                                                      (int)eventData.Parameters[(byte)5],
                                                      (int)eventData.Parameters[(byte)6],
                                                      (int)eventData.Parameters[(byte)7],
                                                      (int)eventData.Parameters[(byte)8]);
                        break;
                    }
                case 18:
                    {
                        this.handleDockGunDataUpdate((int)eventData.Parameters[(byte)1],
                                                      (int)eventData.Parameters[(byte)2],
                                                      (int)eventData.Parameters[(byte)3],
                                                      (int)eventData.Parameters[(byte)4],
                                                      (int)eventData.Parameters[(byte)5],
                                                      (int)eventData.Parameters[(byte)6],
                                                      (int)eventData.Parameters[(byte)7],
                                                      (int)eventData.Parameters[(byte)8]);
                        break;
                    }
                case 19:
                    {
                        // Keys 3 to 10 are eight bools, which map in order to camo0 through camo7.
                        this.handlePlayerShipCamo((int)eventData.Parameters[(byte)1],
											   (int)eventData.Parameters[(byte)2],
                                               (bool)eventData.Parameters[(byte)3],
                                               (bool)eventData.Parameters[(byte)4],
                                               (bool)eventData.Parameters[(byte)5],
                                               (bool)eventData.Parameters[(byte)6],
                                               (bool)eventData.Parameters[(byte)7],
                                               (bool)eventData.Parameters[(byte)8],
                                               (bool)eventData.Parameters[(byte)9],
                                               (bool)eventData.Parameters[(byte)10]);
                        break;
                    }
                case 20:
                    {
                        this.handlePlayerCamoUpdate((int)eventData.Parameters[(byte)1],
                                               (int)eventData.Parameters[(byte)2],
                                               (int)eventData.Parameters[(byte)3]);
                        break;
                    }
               case 21:
                        {
                            // Key 1 and key 2 are the two ship ids whose places are swapped.
                            this.handleListSwapShip((int)eventData.Parameters[(byte)1],
                                                     (int)eventData.Parameters[(byte)2]);
                            break;
                        }
               case 22:
                        {
                            this.handleModifiedDisplacement((int)eventData.Parameters[(byte)1],
                                                     (int)eventData.Parameters[(byte)2],
                                                     (int)eventData.Parameters[(byte)3]);
                            break;
                        }
                case 25:
                        {
                            // Key 1 is the chat channel, key 2 the sender name and key 3 the text.
                            this.handlePlayerChatString((int)eventData.Parameters[(byte)1],
                                                     (string)eventData.Parameters[(byte)2],
                                                     (string)eventData.Parameters[(byte)3]);
                            break;
                        }
                case 30:
                    {
                        this.handleRequestMultiPlayID();
                        break;
                    }
				case 31:
                    {
						this.handlePlayerCancelBattle();
						break;
					}
				case 32:
                    {
                        // Key 5 is the single bool at the end, after four ints.
                        this.handlePlayerStartBattle((int)eventData.Parameters[(byte)1],
                                                     (int)eventData.Parameters[(byte)2],
                                                     (int)eventData.Parameters[(byte)3],
                                                     (int)eventData.Parameters[(byte)4],
                                                     (bool)eventData.Parameters[(byte)5]);
						break;
					}
					case 34:
                    {
						// Seven ints, then a bool at key 8.
						this.handlePlayerRoomUpdate(
                                               (int)eventData.Parameters[(byte)1],
                                               (int)eventData.Parameters[(byte)2],
                                               (int)eventData.Parameters[(byte)3],
                                               (int)eventData.Parameters[(byte)4],
                                               (int)eventData.Parameters[(byte)5],
                                               (int)eventData.Parameters[(byte)6],
                                               (int)eventData.Parameters[(byte)7],
											   (bool)eventData.Parameters[(byte)8]);
						break;
					}

                case 35:
                    {
                        // Key 1 is an int and keys 2 to 6 are floats. Sending a number in any
                        // other numeric type fails the cast.
                        this.handleSetGunStatus((int)eventData.Parameters[(byte)1],
                                               (float)eventData.Parameters[(byte)2],
                                               (float)eventData.Parameters[(byte)3],
                                               (float)eventData.Parameters[(byte)4],
                                               (float)eventData.Parameters[(byte)5],
                                               (float)eventData.Parameters[(byte)6]);
                        break;
                    }
                case 36:
                    {
                        // Key 1 is an int index and key 2 a float value.
                        this.handleReceiveRandomTable((int)eventData.Parameters[(byte)1],
                                               (float)eventData.Parameters[(byte)2]);
                        break;
                    }

                case 40:
                    {
                        this.handleRequestMissionData((int)eventData.Parameters[(byte)1],
                                                           (int)eventData.Parameters[(byte)2]);
                        break;
                    }
                case 41:
                    {
                        // Four ints, passed in the order PlayerStartMission declares.
                        this.handlePlayerStartMission((int)eventData.Parameters[(byte)1],
                                                           (int)eventData.Parameters[(byte)2],
                                                           (int)eventData.Parameters[(byte)3],
                                                           (int)eventData.Parameters[(byte)4]);
                        break;
                    }
                case 42:
                    {
                        this.handlePlayerStageClearNext();
                        break;
                    }
                case 43:
                    {
                        this.handleServerMessageToPlayer((int)eventData.Parameters[(byte)1]);
                        break;
                    }
                case 50:
                    {
                        // Key 4 is the player name and key 8 the tag name. Every other key is an
                        // int.
                        this.handleCreatePlayerWarship( (int)eventData.Parameters[(byte)1],
                                                        (int)eventData.Parameters[(byte)2],
                                                        (int)eventData.Parameters[(byte)3],
                                                        (string)eventData.Parameters[(byte)4],
                                                        (int)eventData.Parameters[(byte)5],
                                                        (int)eventData.Parameters[(byte)6],
                                                        (int)eventData.Parameters[(byte)7],
						 								(string)eventData.Parameters[(byte)8]);
                        break;
                    }
                case 51:
                    {
                        this.handleReceiveShipArmor((int)eventData.Parameters[(byte)1],
                                                        (int)eventData.Parameters[(byte)2],
                                                        (int)eventData.Parameters[(byte)3],
                                                        (int)eventData.Parameters[(byte)4],
                                                        (int)eventData.Parameters[(byte)5],
                                                        (int)eventData.Parameters[(byte)6],
                                                        (int)eventData.Parameters[(byte)7]);
                        break;
                    }
                //rotationY
                case 52:
                    {
                        // Keys 5 to 8 are the x, y and z position followed by the Y rotation. Keys
                        // 2 and 3 are two strings, a name and a squad name.
                        this.handleReceivePlayerPosition(   (int)eventData.Parameters[(byte)1],
                                                            (string)eventData.Parameters[(byte)2],
															(string)eventData.Parameters[(byte)3],
                                                            (int)eventData.Parameters[(byte)4],
                                                            (float)eventData.Parameters[(byte)5],
                                                            (float)eventData.Parameters[(byte)6],
                                                            (float)eventData.Parameters[(byte)7], 
                                                            (float)eventData.Parameters[(byte)8]);
                        break;
                    }
                case 53:
                    {
                        this.handleReceiveGunsSet((int)eventData.Parameters[(byte)1],
                                                        (int)eventData.Parameters[(byte)2],
                                                        (int)eventData.Parameters[(byte)3],
                                                        (int)eventData.Parameters[(byte)4],
                                                        (int)eventData.Parameters[(byte)5],
                                                        (int)eventData.Parameters[(byte)6],
                                                        (int)eventData.Parameters[(byte)7]);
                        break;
                    }
                case 55:
                    {
                        // Thirteen int keys, passed in order as the thirteen parameters
                        // PlayerBattleStatusUpdate declares.
                        this.handlePlayerBattleStatusUpdate(
                                                            (int)eventData.Parameters[(byte)1],
                                                            (int)eventData.Parameters[(byte)2],
                                                            (int)eventData.Parameters[(byte)3],
                                                            (int)eventData.Parameters[(byte)4],
                                                            (int)eventData.Parameters[(byte)5],
                                                            (int)eventData.Parameters[(byte)6],
                                                            (int)eventData.Parameters[(byte)7],
                                                            (int)eventData.Parameters[(byte)8],
                                                            (int)eventData.Parameters[(byte)9],
                                                            (int)eventData.Parameters[(byte)10],
                                                            (int)eventData.Parameters[(byte)11],
                                                            (int)eventData.Parameters[(byte)12],
                                                            (int)eventData.Parameters[(byte)13]);
                        break;
                    }
                case 56:
                    {
                        this.handlePlayerShipBattleSunk((int)eventData.Parameters[(byte)1]);
                        break;
                    }
                case 57:
                    {
                        // Fourteen keys. Keys 1 to 3, 10 and 14 are ints and all the others are
                        // floats: a fire position (4 to 6), a direction (7 to 9) and three more
                        // floats (11 to 13).
                        this.handlePlayerFireWeapon(
                                                            (int)eventData.Parameters[(byte)1],
                                                            (int)eventData.Parameters[(byte)2],
                                                            (int)eventData.Parameters[(byte)3],
                                                            (float)eventData.Parameters[(byte)4],
                                                            (float)eventData.Parameters[(byte)5],
                                                            (float)eventData.Parameters[(byte)6],
                                                            (float)eventData.Parameters[(byte)7],
                                                            (float)eventData.Parameters[(byte)8],
                                                            (float)eventData.Parameters[(byte)9],
                                                            (int)eventData.Parameters[(byte)10],
                                                            (float)eventData.Parameters[(byte)11],
                                                            (float)eventData.Parameters[(byte)12],
                                                            (float)eventData.Parameters[(byte)13],
                                                            (int)eventData.Parameters[(byte)14]);

                        break;
                    }
                case 58:
                    {
                        this.handlePlayerShipSmoking((int)eventData.Parameters[(byte)1]);
                        break;
                    }
				case 59:
                    {
                        // Key 1 is the ship doing the locking and key 2 the target.
                        this.handleCommanderLockTarget((int)eventData.Parameters[(byte)1],(int)eventData.Parameters[(byte)2]);
                        break;
                    }
                case 60:
                    {
                        // Key 2 is the squad name. The other keys are ints.
                        this.handleSquadDataUpdate( (int)eventData.Parameters[(byte)1],
                                                    (string)eventData.Parameters[(byte)2],
                                                    (int)eventData.Parameters[(byte)3],
                                                    (int)eventData.Parameters[(byte)4]);
                        break;
                    }
                case 61:
                    {
                        // Key 4 is the ready flag, a bool.
                        this.handleSquadPlayerChange((int)eventData.Parameters[(byte)1],
                                                    (string)eventData.Parameters[(byte)2],
                                                    (int)eventData.Parameters[(byte)3],
                                                    (bool)eventData.Parameters[(byte)4]);
                        break;
                    }
                case 62:
                    {
                        // Key 1 is the name of the player sending the invite and key 2 the squad
                        // number.
                        this.handleSquadInvitation((string)eventData.Parameters[(byte)1],
                                                    (int)eventData.Parameters[(byte)2]);
                        break;
                    }
                case 65:
                    {
                        this.handlePlayerReturnMenuWithResult((int)eventData.Parameters[(byte)1]);
                        break;
                    }
				case 66:
                    {
                        this.handlePlayerReturnMenu();
                        break;
                    }
				case 67:
                    {
                        this.handleReturnMenuNow();
                        break;
                    }
				case 68:
                    {
                        // Seven ints, then two bools: levelUp at key 8 and isPre at key 9.
                        this.handleReceivePlayerReward((int)eventData.Parameters[(byte)1],
                                                        (int)eventData.Parameters[(byte)2],
                                                        (int)eventData.Parameters[(byte)3],
                                                        (int)eventData.Parameters[(byte)4],
                                                        (int)eventData.Parameters[(byte)5],
                                                        (int)eventData.Parameters[(byte)6],
                                                        (int)eventData.Parameters[(byte)7],
                                                        (bool)eventData.Parameters[(byte)8],
                                                        (bool)eventData.Parameters[(byte)9]);
						break;
					}
                    //PlayerSyncPosA
                case 75:
                    {
                        // Position sync is split over two events. A carries px, pz and ry, B
                        // carries py, rx and rz, and in both the view id is at key 1 and pCode at
                        // key 5.
                        this.handleOnSynchronizationPosA(   (int)eventData.Parameters[(byte)1], 
                                                            (float)eventData.Parameters[(byte)2],
                                                            (float)eventData.Parameters[(byte)3],
                                                            (float)eventData.Parameters[(byte)4],                                                          
                                                            (int)eventData.Parameters[(byte)5]);
						break;
					}
                    //PlayerSyncPosB
                case 76:
                    {
                        this.handleOnSynchronizationPosB(   (int)eventData.Parameters[(byte)1], 
                                                            (float)eventData.Parameters[(byte)2],
                                                            (float)eventData.Parameters[(byte)3],                                                                         
                                                            (float)eventData.Parameters[(byte)4],
                                                            (int)eventData.Parameters[(byte)5]);
						break;
					}
                    //Con
                case 77:
                    {
                        // The view id is at key 1, five floats sit at keys 2 to 6, and pCode is at
                        // key 7.
                        this.handleOnSynchronizationCon(    (int)eventData.Parameters[(byte)1], 
															(float)eventData.Parameters[(byte)2],
															(float)eventData.Parameters[(byte)3],
															(float)eventData.Parameters[(byte)4],
															(float)eventData.Parameters[(byte)5],
                                                            (float)eventData.Parameters[(byte)6],
                                                            (int)eventData.Parameters[(byte)7]);
						break;
					}

                case 78:
                    {
                        // Three int keys: the point, the team and a value named cp.
                        this.handleSendCapturePointData((int)eventData.Parameters[(byte)1],
                                                        (int)eventData.Parameters[(byte)2],
                                                        (int)eventData.Parameters[(byte)3]);
                        break;
                    }
                #region Fleet Packets
                case 90:
                    {
                        // Keys 3 and 4 are the fleet name and tag, and key 9 is the public flag.
                        // The rest are ints.
                        this.handleGetFleetData((int)eventData.Parameters[(byte)1],
                                                        (int)eventData.Parameters[(byte)2],
                                                        (string)eventData.Parameters[(byte)3],
                                                        (string)eventData.Parameters[(byte)4],
                                                        (int)eventData.Parameters[(byte)5],
                                                        (int)eventData.Parameters[(byte)6],
                                                        (int)eventData.Parameters[(byte)7],
														(int)eventData.Parameters[(byte)8],
                                                        (bool)eventData.Parameters[(byte)9]);
                        break;
                    }
				case 91:
                    {
                        // Key 3 is the player name and key 6 the online flag.
                        this.handleFleetAddPlayer((int)eventData.Parameters[(byte)1],
                                                        (int)eventData.Parameters[(byte)2],
                                                        (string)eventData.Parameters[(byte)3],
                                                        (int)eventData.Parameters[(byte)4],
                                                        (int)eventData.Parameters[(byte)5],
                                                        (bool)eventData.Parameters[(byte)6], 
                                                        (int)eventData.Parameters[(byte)7]);
						break;
					}
                case 93:
                    {
                        // The first three keys are strings, the sending player, the fleet name and
                        // the tag, and key 4 is the fleet id.
                        this.handleFleetInvitation( (string)eventData.Parameters[(byte)1],
                                                    (string)eventData.Parameters[(byte)2],
                                                    (string)eventData.Parameters[(byte)3],
                                                    (int)eventData.Parameters[(byte)4]);
                        break;
                    }
                case 94:
                    {
                        // Event 94 carries ids only. Event 95 carries the occupying fleet's name
                        // and tag as strings instead.
                        this.handleFleetAddHarbourSimple((int)eventData.Parameters[(byte)1],
                                                         (int)eventData.Parameters[(byte)2]);
                        break;
                    }
                case 95:
                    {
                        this.handleFleetAddHarbour((int)eventData.Parameters[(byte)1],
                                                    (string)eventData.Parameters[(byte)2],
                                                    (string)eventData.Parameters[(byte)3]);
						break;
					}
                case 96:
                    {
                        // Three ints: the player id, the harbour and the time left.
                        this.handleServerHarbourMovementResponse((int)eventData.Parameters[(byte)1],
                                                    (int)eventData.Parameters[(byte)2],
                                                    (int)eventData.Parameters[(byte)3]);
                        break;
                    }
                case 97:
                    {
                        this.handleFleetCancelBattle();
						break;
					}
				case 98:
                    {
                        // Uses the same key layout as event 32, four ints then a bool, but raises
                        // the fleet handler.
                        this.handlefleetStartBattle((int)eventData.Parameters[(byte)1],
                                                     (int)eventData.Parameters[(byte)2],
													 (int)eventData.Parameters[(byte)3],
                                                     (int)eventData.Parameters[(byte)4],
                                                     (bool)eventData.Parameters[(byte)5]);
						break;
					}
				case 99:
                    {
						this.handleFleetBattleReadyUpdate();
						break;
					}		
				case 100:
                    {
						// Three ints: the harbour id, then start and end.
						this.handleUpdateHarbourTime((int)eventData.Parameters[(byte)1],
                                                     (int)eventData.Parameters[(byte)2],
													 (int)eventData.Parameters[(byte)3]);
						break;
					}
				#endregion
                #region Gold Packets
				// Event 200 has no parameters. In event 201, key 1 is a bool saying whether the
				// purchase may go ahead.
				case 200:
                    {
						this.handlePurchaseStateFinished();
						break;
					}
				case 201:
                    {
						this.handleServerPurchaseResponse((bool)eventData.Parameters[(byte)1]);
						break;
					}
                
                #endregion
                case 230:
                    {
                        // Key 1 is the link, a string.
                        this.handleUpdateGameWithLink((String)eventData.Parameters[(byte)1]);
                        break;
                    }
                case 235:
                    {
                        // Codes 235 and 236 share their numbers with
                        // ClientEventCode.GivePlayerStatus and SendEventStatus. Here 235 carries a
                        // float and 236 an int.
                        this.handleGivePlayerStatus((float)eventData.Parameters[(byte)1]);
                        break;
                    }
				case 236:
                    {
                        this.handleEventStatus((int)eventData.Parameters[(byte)1]);
                        break;
                    }
            }
        }
		catch(System.Exception e)
		{
			// The event code goes into the log, so a failed cast or a missing subscriber can be
			// traced to the case that threw. The event itself is dropped.
			UnityEngine.Debug.Log("ErrorCode : (" + eventData.Code + ")\n" + e.ToString());
		}
	}

    #endregion

    #region Receive Methods
    /// <summary>
    /// Each delegate fixes the parameter order that the matching OnEvent case fills from keys 1..n.
    /// Reordering parameters here without changing the casts there would pass values into the wrong
    /// slots.
    /// </summary>
    public delegate void LoginDataResquest(bool nextServer);
	public delegate void LoginedChangeScene(string playerName, string access, int playerNum, int porgress, bool test);
    public delegate void ReceiveShipArmor(int playerNum, int deckF, int deckM, int deeckR, int beltF, int beltM, int beltR);
    public delegate void ReceivePlayerPosition(int num, string name, string sqName, int level, float posX, float posY, float posZ, float rotY);
    public delegate void ReceiveGunsSet(int gun, int sets, int playerNum, int typeA, int bulletA, int typeB, int bulletB);
    public delegate void UpdateAndCheckTime(int serverTime);
    public delegate void ConnectionReconnected(string pass);
    public delegate void FailToConnect(int message);
    public delegate void DisconnectedFromServer(string statusCode);
    public delegate void ConnectionFailed(string statusCode);
    public delegate void PlayerDataUpdate(int normalM, int goldM, int dockOwned, string playName, int pTime);
    public delegate void PlayerReceiveNationREXPdata(int nation, int us, int ijn,int ru, int km, int sn, int mn, int rm);
    public delegate void UpdatePlayerProgress(int progress);
    public delegate void PlayerNameUsed();
    public delegate void DockShipDataUpdate(int dock, int ship, string shipName, int repairTime, bool repair, int level, int exp, int displacement, int camouflage);
    public delegate void DockShipRecordUpdate(int dock, int buildDate, int shipSunk, int win, int serviceTime);
    public delegate void DockApplyArmorUpdate(int dock, int ship, int deckf, int deckm, int deckr, int beltf, int beltm, int beltr);
    public delegate void DockGunDataUpdate(int dock, int ship, int sets, int gunID, int aType, int aBullets, int bType, int bBullets);
	/// <summary>
	/// Eight bools after dock and ship, filled from keys 3 to 10.
	/// </summary>
	public delegate void PlayerShipCamo(int dock, int ship, bool camo0, bool camo1, bool camo2, bool camo3, bool camo4, bool camo5, bool camo6, bool camo7);
    public delegate void PlayerCamoUpdate(int dock, int ship, int camouflage);
    public delegate void ListSwapShip(int shipAID, int shipBID);
    public delegate void ModifiedDisplacement(int dock, int dis, int moneyN);

    public delegate void PlayerChatString(int chan, string name, string text);
    public delegate void RequestMultiPlayID();
	public delegate void PlayerCancelBattle();
    public delegate void PlayerStartBattle(int scene, int group, int match, int condition, bool reli);
	public delegate void PlayerRoomUpdate(int room, int dd, int cl, int ca, int bc, int bb, int ss, bool babttleRate);
    public delegate void SetGunStatus(int gun, float shootForce, float reload, float sx, float sy, float rot);
    public delegate void ReceiveRandomTable(int num, float ran);
    public delegate void RequestMissionData(int room, int pos);
    public delegate void PlayerStartMission(int PlayerReceiveNationREXPdata, int missNum, int stages, int condition);
    public delegate void PlayerStageClearNext();
    public delegate void ServerMessageToPlayer(int message);
    public delegate void CreatePlayerWarship( int ship, int displacement, int team, string playerName, int playerNum, int camoflage, int id, string tagName);
	public delegate void PlayerBattleStatusUpdate(int deckf, int deckm, int deckr, int blf, int blm, int blr, int brf, int brm, int brr, int hp, int s, int p, int t);
    public delegate void PlayerShipBattleSunk(int playerNum);
    /// <summary>
    /// The types follow the 14 keys of event 57, with ints and floats interleaved exactly as cast
    /// there.
    /// </summary>
    public delegate void PlayerFireWeapon(int ammoSetUsing, int barrelUse, int gunNum, float firePosX, float firePosY, float flirePosZ, float fireDirX, float fireDirY, float fireDirZ, int hitID ,float numX, float numY, float numB, int viewID);
    public delegate void PlayerShipSmoking(int playerNum);
    public delegate void SquadDataUpdate(int sqID, string sqname, int playerPos, int sqNum);
    public delegate void SquadPlayerChange(int pos, string pname, int shipID, bool ready);
    public delegate void SquadInvitation(string pName, int sqNum);
	public delegate void PlayerReturnMenuWithResult(int win);
	public delegate void PlayerReturnMenu();
	public delegate void ReturnMenuNow();
    public delegate void ReceivePlayerReward(int dock, int shipDes, int hits, int money, int exp, int pmoney, int pexp, bool levelUp, bool isPre);
	/// <summary>
	/// Together, A and B split a full position and rotation between them. The viewID and pCode
	/// parameters come first and last in both.
	/// </summary>
	public delegate void OnSynchronizationPosA(int viewID, float px, float pz, float ry, int pCode);
    public delegate void OnSynchronizationPosB(int viewID, float py, float rx, float rz, int pCode);
	public delegate void OnSynchronizationCon(int viewID, float sp, float ta, float sa, float fa, float fc, int pCode);
    public delegate void GetFleetData(int fID, int num, string fName, string fTag, int fState, int fCreationDate, int level, int exp, bool fPublic);
    public delegate void FleetAddPlayer(int pID, int pNum, string pName, int pLoginTime, int pRole, bool online, int pLocation);
    public delegate void FleetInvitation(string sPlayerName, string fName, string fTag, int fID);
    public delegate void FleetAddHarbourSimple(int ID, int fleetID);
    public delegate void FleetAddHarbour(int ID, string fleetOccupied, string fleetOccupiedTag);
    public delegate void ServerHarbourMovementResponse(int pID, int harbour, int timeLeft);
    public delegate void FleetCancelBattle();
    public delegate void FleetStartBattle(int scene, int group, int match, int condition, bool reli);
	public delegate void FleetBattleReadyUpdate();
    public delegate void ReceiveCaptureData(int capturePointIndex, float capturePercentage);
    public delegate void PurchaseStateFinished();
	public delegate void ServerPurchaseResponse(bool canPurchase);
    public delegate void GivePlayerStatus(float t);
    public delegate void EventStatus(int t);
    /// <summary>
    /// The signature has 29 parameters, mixing ints, floats and bools.
    /// </summary>
    public delegate void ServerStatusBack(int fps, int ength, int loginK, int maxPlayer, int totalLogin, float redeemSIP, int addedShip, int spRoomPlayed, int mpRoomPlayed, int addedGun, int newReg, bool restart, bool maintenance, int missionLi, int pRoomPlaying, int roomLis, int mpRoomWaiting, int mpRoomPlaying, int mpPlayingPlayer, int iCreated, int aiPlayin, float diff, float diffd, bool kickop, bool kickod, int opTimes, int odTimes, int jam, int ommandCalled);
    public delegate void SendCapturePointData(int point, int team, int cp);
    public delegate void UpdateGameWithLink(string link);

    public delegate void CommanderLockTarget(int from, int target);
    public delegate void UpdateHarbourTime(int ID, int start, int end);
	#endregion
	
    #region Request Method
    /// <summary>
    /// Numbers for requests going from client to server, grouped roughly in blocks of ten by
    /// feature. Each alias line, such as LoadedBattleScene or FireGun, takes the same value as the
    /// entry before it, so the two names are one number. For such values, ToString may return
    /// either name.
    /// </summary>
    public enum ClientEventCode
    {
        LoginDataBack = 1,
        NewRegister = 2,
		ReconnectToServer = 3,
		CloseConnectionToServer = 4,
		
        MenuDataRequest = 11,
        PlayerDockPosChangeRequest = 12,
        RequestBattleSlot = 13,
        
        CancelBattleSlot = 15,
        PlayerApplyNewName = 16,
		
		MissionDataBack = 21,
		PlayerRequestMission = 22,

		PlayerRequestNewShip = 31,
		PlayerAskingPurchase = 32,
		PlayerRequestBuy = 33,

        PlayerResearchShip = 41,
		PlayerSellGun = 42,
		PlayerSellShip = 43,
		PlayerUpgradeShipRequest = 44,
		PlayerModifyArmorDeck = 45,
		PlayerModifyArmorBelt = 46,
		PlayerModifyGunData = 47,
		PlayerRequestShipName = 48,
		PlayerChangeCamoRequest = 49,
		
		RepairWithNormal = 55,
		RepairWithGold = 56,
		PlayerDockRepairFinish = 57,
		
		PlayerJoinChatRoom = 61,
		PlayerLeaveChatRoom = 62,
		PlayerSendChatString = 63,
		
		PlayerCreateSquadRequest = 71, 
		PlayerJoinSquad = 72,
        PlayerSetSquadReady = 73,
		InvitePlayerToSquad = 74,
		SquadKickPlayer = 75,
		PlayerLeaveSquad = 76,
        SquadInviteResponse = 77, 

        PlayerCreateFleetRequest = 81,
        PlayerModifyFleetRequest = 82,
        PlayerModifyFleetMemberRequest = 83,
        PlayerJoinFleetRequest = 84, 
        playerHarbourArrival = 85,
        PlayerHarbourMovementRequest = 86,
		JoinFleetBattle = 87,
		PlayerHarbourInfoRequest = 88,
		
		PlayerBattleSceneLoaded = 91,
		/// <summary>
		/// Equal to PlayerBattleSceneLoaded, 91.
		/// </summary>
		LoadedBattleScene = PlayerBattleSceneLoaded,
        PlayerBattleSceneReady = 92,
		PlayerMissionLoaded = 93,
		MissionLoaded = PlayerMissionLoaded,
		PlayerStatus = 94,
		BattleStatus = PlayerStatus,
		PlayerDataStatusBack = 95,
		DataStatus = PlayerDataStatusBack,

        PlayerChangeAmmoSet = 101,
        BattleRoomPlayerQuit = 102,
        BattleRoomPlayerQuitSP = 103,
		ReturnMenuReceived = 104,
		MissionHitTarget = 105,
		MultiPlayHitTarget = 106,
        PlayerUseSmoke = 107,
		PlayerMissionRespon = 108,
        PlayerFireGun = 109,
        /// <summary>
        /// Equal to PlayerFireGun, 109.
        /// </summary>
        FireGun = PlayerFireGun,

		PlayerSyncPosA = 110,
		PlayerSyncPosB = 111,
        playerSyncCon = 112,

        SendPlayerCapturing = 113,
        PlayerCapturing = SendPlayerCapturing,
        PlayerCommanderLock = 114,

        /// <summary>
        /// These two reuse the numbers of the incoming events 235 and 236 handled in OnEvent.
        /// </summary>
        GivePlayerStatus = 235,
        SendEventStatus = 236,
    }
    #endregion

    #region Events
    /// <summary>
    /// Every event is invoked without a null check. One raised with no subscriber throws
    /// NullReferenceException, which OnEvent and OnStatusChanged catch and log, so the message is
    /// lost. Subscribe before calling Connect.
    /// </summary>
    public event ConnectEventHandler ConnectEvent;
    /// <summary>
    /// Raised either straight from event 1 or later from the EncryptionEstablished replay, and
    /// always while encryptyKey is held.
    /// </summary>
    public event LoginDataResquest handleLoginDataResquest;
    public event LoginedChangeScene handleLoginedChangeScene;

    public event UpdateAndCheckTime handleUpdateAndCheckTime;
    public event ConnectionReconnected handleConnectionReconnected;
    public event FailToConnect handleFailToConnect;
    /// <summary>
    /// Raised by library statuses with their status name and by server event 6 with a
    /// server-supplied string.
    /// </summary>
    public event DisconnectedFromServer handleDisconnectedFromServer;
    /// <summary>
    /// Raised by ExceptionOnConnect, by DisconnectByServerUserLimit, by a timeout during
    /// connecting, and by server event 7.
    /// </summary>
    public event ConnectionFailed handleConnectionFailed;

    public event PlayerDataUpdate handlePlayerDataUpdate;
    public event PlayerReceiveNationREXPdata handlePlayerReceiveNationREXPdata;
    public event UpdatePlayerProgress handleUpdatePlayerProgress;
    public event PlayerNameUsed handlePlayerNameUsed;
    public event DockShipDataUpdate handleDockShipDataUpdate;
    public event DockShipRecordUpdate handleDockShipRecordUpdate;
    public event DockApplyArmorUpdate handleDockApplyArmorUpdate;
    public event DockGunDataUpdate handleDockGunDataUpdate;
    public event PlayerShipCamo handlePlayerShipCamo;
    public event PlayerCamoUpdate handlePlayerCamoUpdate;
    public event ListSwapShip handleListSwapShip;
    public event ModifiedDisplacement handleModifiedDisplacement;
    public event PlayerChatString handlePlayerChatString;
    public event RequestMultiPlayID handleRequestMultiPlayID;
	public event PlayerCancelBattle handlePlayerCancelBattle;
    public event PlayerStartBattle handlePlayerStartBattle;
	public event PlayerRoomUpdate handlePlayerRoomUpdate;
    public event SetGunStatus handleSetGunStatus;
    public event ReceiveRandomTable handleReceiveRandomTable;
    public event RequestMissionData handleRequestMissionData;
    public event PlayerStartMission handlePlayerStartMission;
    public event PlayerStageClearNext handlePlayerStageClearNext;
    public event ServerMessageToPlayer handleServerMessageToPlayer;

    public event CreatePlayerWarship handleCreatePlayerWarship;
    public event ReceiveShipArmor handleReceiveShipArmor;
    public event ReceivePlayerPosition handleReceivePlayerPosition;
    public event ReceiveGunsSet handleReceiveGunsSet;
    public event PlayerBattleStatusUpdate handlePlayerBattleStatusUpdate;
    public event PlayerShipBattleSunk handlePlayerShipBattleSunk;
    public event PlayerFireWeapon handlePlayerFireWeapon;
    public event PlayerShipSmoking handlePlayerShipSmoking;
    
    public event SquadDataUpdate handleSquadDataUpdate;
    public event SquadPlayerChange handleSquadPlayerChange;
    public event SquadInvitation handleSquadInvitation;

	public event PlayerReturnMenuWithResult handlePlayerReturnMenuWithResult;
	public event PlayerReturnMenu handlePlayerReturnMenu;
	public event ReturnMenuNow handleReturnMenuNow;
	public event ReceivePlayerReward handleReceivePlayerReward;
    
    public event OnSynchronizationPosA handleOnSynchronizationPosA;
    public event OnSynchronizationPosB handleOnSynchronizationPosB;
	public event OnSynchronizationCon handleOnSynchronizationCon;
    
    public event GetFleetData handleGetFleetData;
    public event FleetAddPlayer handleFleetAddPlayer;
    public event FleetInvitation handleFleetInvitation;
    public event FleetAddHarbourSimple handleFleetAddHarbourSimple;
    public event FleetAddHarbour handleFleetAddHarbour;
    public event ServerHarbourMovementResponse handleServerHarbourMovementResponse;
    public event FleetCancelBattle handleFleetCancelBattle;
    public event FleetStartBattle handlefleetStartBattle;
    public event FleetBattleReadyUpdate handleFleetBattleReadyUpdate;
    public event ReceiveCaptureData handleReceiveCaptureData;
    public event PurchaseStateFinished handlePurchaseStateFinished;
	public event ServerPurchaseResponse handleServerPurchaseResponse;
    public event GivePlayerStatus handleGivePlayerStatus;
    public event EventStatus handleEventStatus;
    public event ServerStatusBack handleServerStatusBack;
    public event SendCapturePointData handleSendCapturePointData;
    public event UpdateGameWithLink handleUpdateGameWithLink;
    public event CommanderLockTarget handleCommanderLockTarget;
    public event UpdateHarbourTime handleUpdateHarbourTime;
    #endregion

    /// <summary>
    /// Carries a connect result flag. Connect raises it only with false.
    /// </summary>
    public delegate void ConnectEventHandler(bool ConnectStatus);
    /// <summary>
    /// Static lock object shared by all instances. It guards encrypting, isLoginDataRequested and
    /// loginDataRequestedBool, which OnStatusChanged and OnEvent both read and write.
    /// </summary>
    private static Object encryptyKey = new Object();
}
