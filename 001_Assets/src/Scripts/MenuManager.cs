/*
 * A static registry that maps each SystemType to at most one Unity Object. Components register
 * themselves and later unregister, and other code fetches a component by its type. All callers
 * share the single static dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 主界面管理器
/// 保存所有组件是对照字典
/// 提供组件的注册和反注册
/// </summary>
public static class MenuManager {

    public enum SystemType
    {
        MainMenu,
        Squad,
        ShipSetting
    }
    public static Dictionary<SystemType, Object> AllCompDic = new Dictionary<SystemType, Object>();
    //注册组件
    public static void ComponentRegister(SystemType type,Object component)
    {
        // A second register for the same type logs an error and keeps the first component.
        if(AllCompDic.ContainsKey(type))
        {
            Debug.LogError("The Component "+ type+" is already exist!!");
            return;
        }
        AllCompDic[type] = component;
    }
    //反注册组件
    public static void ComponentUnRegister(SystemType type, Object component)
    {
        if (!AllCompDic.ContainsKey(type))
        {
            return;
        }
        // Only the type is checked, so the entry is removed whatever component is passed in.
        AllCompDic.Remove(type);
    }
    //获取系统的接口
    public static Object GetCompBySystemType(SystemType type)
    {
        if(AllCompDic.ContainsKey(type))
        {
            return AllCompDic[type];
        }
        // Returns null when nothing is registered for the type.
        return null;
    }
}
