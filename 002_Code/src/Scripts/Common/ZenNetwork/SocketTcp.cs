/*
 * Declares TCP connection event signatures; all but the disconnect callback receive the SocketTcp
 * involved.
 */
using UnityEngine;
using System;
using System.Net.Sockets;

/// <summary>
/// Unlike OnConnectedFail, this callback also receives the exception.
/// </summary>
public delegate void OnConnectError(SocketTcp socketTcp, Exception currentError);
public delegate void OnConnected(SocketTcp socketTcp);
public delegate void OnConnectedFail(SocketTcp socketTcp);
public delegate void OnDisConnected();
