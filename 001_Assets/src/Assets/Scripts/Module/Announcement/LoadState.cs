/*
 * Loading phases with implicit values, running from the version check at zero to End at three.
 */
using UnityEngine;

public enum LoadState
{
	CheckGameVersion,
	GetNoticeContent,
	LoadBundles,
	End,
}
