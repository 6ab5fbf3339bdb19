/*
 * Stores the checked state only as EnablePic's own active flag.
 */
using UnityEngine;

public class CheckBox : MonoBehaviour
{
	public GameObject EnablePic;

	public void SetEnable(bool enable)
	{
		EnablePic.SetActive(enable);
	}
	
	public bool GetEnable()
	{
		return EnablePic.activeSelf;
	}
}
