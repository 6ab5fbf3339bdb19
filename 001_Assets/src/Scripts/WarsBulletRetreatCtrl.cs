/*
 * Hands a pooled Fabric sound object back once its sound has played. RecycleSoundObj records the
 * name and type and starts a coroutine that waits the component's length, then deactivates the
 * Fabric component. For Bullet, Gun and other it also returns the game object to the matching
 * SourceManager2 dictionary, while Music and Audio are only deactivated.
 */
using UnityEngine;
using System.Collections;

public class SoundObjReBackCtrl : MonoBehaviour {
	private SoundType curSoundType;  //当前管理的音效类型
	private string curSoundName = string.Empty; //当前播放的音效名称

	/// <summary>
	/// 音效类型管理预设结束后，将之回收至对应管理的字典
	/// </summary>
	public void RecycleSoundObj(string soundName, SoundType soundType){
		curSoundName = soundName;
		curSoundType = soundType;
		Fabric.Component com =  transform.GetComponent<Fabric.Component>();
		if (com != null)
		{
			if (curSoundType == SoundType.Music || curSoundType == SoundType.Audio)
			{
				// A looped Music or Audio sound never gets a coroutine, so it stays active until
				// something else stops it.
				if (com.IsLooped() == false)
				{
					StartCoroutine(InitSoundObj(0));
				}
			}
			else if (curSoundType == SoundType.Bullet)
			{
				StartCoroutine(InitSoundObj(1));
			}
			else if (curSoundType == SoundType.Gun)
			{
				StartCoroutine(InitSoundObj(2));
			}
			else if (curSoundType == SoundType.other)
			{
				StartCoroutine(InitSoundObj(3));
			}		
		}
	}
	
	IEnumerator InitSoundObj(int type)
	{
		Fabric.Component com = transform.GetComponent<Fabric.Component>();
		yield return new WaitForSeconds(com.GetLength());
		if (type == 0)
		{
			com.SetComponentActive(false);
			
		}
		else if (type == 1)
		{
			com.SetComponentActive(false);
			SourceManager2.ins.ReBackToBulletSoundDic(curSoundName, gameObject);
		}
		else if (type == 2)
		{
			com.SetComponentActive(false);
			SourceManager2.ins.ReBackToGunSoundDic(curSoundName, gameObject);
		}
		else if (type == 3)
		{
			com.SetComponentActive(false);
			SourceManager2.ins.ReBackToOther3DSoundDic(curSoundName, gameObject);
		}
		//执行完动作后结束协程
		StopCoroutine("InitSoundObj");
	}
}
