/*
 * Declares a contract that pairs component registration with its matching unregistration.
 */
using System;
using UnityEngine;
using Object = System.Object;

public interface ICompManagerRegister
{
	void RegistComp();
	void UnRegistComp();
}
