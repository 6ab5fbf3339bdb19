	/// <summary>
	/// Callback signature that receives one SessionData value and returns nothing.
	/// </summary>
	public delegate void DelegateSessionData(SessionData sd);
