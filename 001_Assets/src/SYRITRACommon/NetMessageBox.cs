/*
 * Shows a persistent network-status popup driven by NetManager callbacks, separate from the
 * MessageBox queue. A signal loss shows its message with OK hidden and a signal recovery closes
 * it, while a server loss shows its message with OK, which closes it. There is one message slot,
 * so each new message overwrites the last.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class NetMessageBox : MonoBehaviour
{
	public delegate void InputValueChanged();

	public static NetMessageBox ins = null;

	public const int ServerLostMsg = 1048;

	public const int SignalLostMsg = 1179;

	public const int ConfirmMsg = 34;

	public GameObject RootObj;

	public GameObject OkBtn;

	public Transform ScaleTrans;

	public Text ContentText;

	public Text OkBtnText;

	/// <summary>
	/// Does the same as _close but is public.
	/// </summary>
	public void Close()
	{
		this.ContentText.text = string.Empty;
		this.RootObj.SetActive(false);
	}

	private void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		NetMessageBox.ins = this;
		UGUIListener.Get(this.OkBtn).onClick = new UGUIListener.VoidDelegate(this._onClickOk);
		NetManager.AddServerLostCallback(new NetManager.OnServerLostDel(this._onServerLost));
		NetManager.AddSignalLostCallback(new NetManager.OnSignalLostDel(this._onSignalLost));
		NetManager.AddSignalRecoverCallback(new NetManager.OnSignalRecoverDel(this._onSignalRecover));
	}

	private void OnDestroy()
	{
		UGUIListener.Get(this.OkBtn).onClick = null;
		NetManager.RemoveServerLostCallback(new NetManager.OnServerLostDel(this._onServerLost));
		NetManager.RemoveSignalLostCallback(new NetManager.OnSignalLostDel(this._onSignalLost));
		NetManager.RemoveSignalRecoverCallback(new NetManager.OnSignalRecoverDel(this._onSignalRecover));
	}

	/// <summary>
	/// Relabels OK from the string table when that entry exists; an unknown id, such as 5, shows
	/// "Net Error: 5".
	/// </summary>
	private void _show(int msgID)
	{
		string text;
		if (Wars_Values.stringsDic.TryGetValue(ConfirmMsg, out text))
		{
			this.OkBtnText.text = text;
		}
		if (Wars_Values.stringsDic.ContainsKey(msgID))
		{
			this._show(Wars_Values.stringsDic[msgID]);
		}
		else
		{
			this._show("Net Error: " + msgID);
		}
	}

	/// <summary>
	/// Replays the open tween on every call, even if the popup is already visible.
	/// </summary>
	private void _show(string msg)
	{
		this.RootObj.SetActive(true);
		UITween.ins.ScaleA(this.ScaleTrans, 0f, 1f, 0.1f);
		if (msg.Contains("\\n"))
		{
			msg = msg.Replace("\\n", "\n");
		}
		this.ContentText.text = msg;
	}

	private void _onClickOk(GameObject ob)
	{
		this._close();
	}

	private void _close()
	{
		this.ContentText.text = string.Empty;
		this.RootObj.SetActive(false);
	}

	/// <summary>
	/// With OK hidden this message cannot be dismissed by the user; it stays until a signal
	/// recovery closes it or a server loss replaces it.
	/// </summary>
	private void _onSignalLost()
	{
		this.OkBtn.SetActive(false);
		this._show(SignalLostMsg);
	}

	private void _onSignalRecover()
	{
		this._close();
	}

	private void _onServerLost()
	{
		this.OkBtn.SetActive(true);
		this._show(ServerLostMsg);
	}
}
