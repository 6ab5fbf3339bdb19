/// <summary>
/// Two delegate types with the same signature, each taking a SessionData.
/// </summary>
public delegate void SessionCallBack(SessionData sd);
public delegate void SessionError(SessionData sd);
