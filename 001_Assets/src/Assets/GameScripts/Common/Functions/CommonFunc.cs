/*
 * Shared helpers that UI and battle code call against the global player data in Wars_Values.p_data
 * and the config tables in CfgMgr. Most ship helpers index p_ships with GetDockSelected(), so they
 * assume a dock is selected and index p_ships without checking that it holds a ship. The weight,
 * distance and camera helpers read the selected ship's gun slots, armor and planes. The error
 * helpers turn a server error code into text through CommonErrCodeCfg and then call
 * MessageBox.GotoNext with the response's cmd. Other parts cover store prices and visibility, tech
 * parts and skills, property totals with clamps, battle entry checks and settlement, and small
 * geometry, input and UI-cloning routines.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.Purchasing;
using UnityEngine.EventSystems;
using MsgClass;
using NorneDor;
using static GamePlayUtility;

/// <summary>
/// 用于处理一些公用性处理的函数
/// </summary>
public class CommonFunc : Singleton<CommonFunc>
{
    /// <summary>
    /// 空炮管长度
    /// </summary>
    public const float EmptyGunLength = 2.5f;
    public const float UpOffsetRate = 1.25f;          //基于模型原有长度,上偏移的比例
    public const float DefaultNearPlane = 2.5f;      //默认最近裁剪面,单位:m
    public const float DistanceScale = 1.2f;      //计算合理距离的比例(大于炮的弹道最大瞄准距离)
    public const float DistanceScaleForCannon = 1.2f; //计算合理距离的比例(等于炮的弹道最大瞄准距离,否则会超出世界边界)
    /// <summary>
    /// Fallback nation and dock IDs. DealBattleResultSettleInfo uses them only when it receives -1
    /// for nationID or dockID, so they must hold the mission's values by the time a mission result
    /// is settled.
    /// </summary>
    public int MissionNationID;
    public int MissionDockID;
    /// <summary>
    /// The ship model comes from the "MainMenuPanel" panel found through UIManager. The camera
    /// helpers below reach the scene ship only through this method, so they depend on that panel
    /// holding a current ship value.
    /// </summary>
    public Wars_ShipLocalValue GetCurShipLocalValue()
    {
        Wars_ShipLocalValue shipLocalValue = UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").NowShipLocalValue;
        return shipLocalValue;
    }
    /// <summary>
    /// weaponSets is a gun slot index on the selected dock's ship. The returned gunID is -1 for an
    /// empty slot, which callers such as GetCurSetsWeaponData test for.
    /// </summary>
    public int GetWeaponIndexFromSets(int weaponSets)
    {
        return Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].guns[weaponSets].gunID; ;
    }
    /// <summary>
    /// Returns null for an empty slot (gunID -1). Otherwise it returns the global gun definition
    /// for the mounted gun, so callers must handle null before reading fields such as
    /// camLookPointY.
    /// </summary>
    public Wars_GlobalGunData GetCurSetsWeaponData(int sets)
    {
        Wars_ShipLocalValue shipLocalValue = Instance.GetCurShipLocalValue();
        int weaponID = Instance.GetWeaponIndexFromSets(sets);
        if (weaponID == -1)
        {
            return null;
        }

        return Wars_Values.GunInfo(weaponID);
    }
    /// <summary>
    /// 到武器界面后设置相机位置
    /// 根据模型当前位置进行一定偏移
    /// </summary>
    public void SetCamWhenLookWeapon(int weaponSets, Wars_GlobalGunData curChooseGunData)
    {
        // The camera is placed in two stages. Its parent goes to the ship position plus the gun
        // mount's local offset and is turned to a yaw of camParentAngleY minus the mount's world
        // yaw. For example, a configured 30° on a mount at 10° gives a parent yaw of 20°. The
        // camera is then offset inside that parent and aimed at the mount.
        Transform camTrans = Camera.main.transform;
        Wars_ShipLocalValue phantomPair = Instance.GetCurShipLocalValue();
        // With no parent this stage is skipped, and the localPosition set below then acts as a
        // world position.
        if (camTrans.parent != null)
        {
            camTrans.parent.transform.position = phantomPair.transform.position + phantomPair.shipElements.gunPos[weaponSets].localPosition;
            float _angle = phantomPair.shipData.gunSets[weaponSets].camParentAngleY - phantomPair.shipElements.gunPos[weaponSets].eulerAngles.y;
            camTrans.parent.transform.localEulerAngles = new Vector3(0, _angle, 0);
        }
        //注视点
        Vector3 camlockPos = phantomPair.transform.position + phantomPair.shipElements.gunPos[weaponSets].localPosition + new Vector3(0, (null == curChooseGunData ? 0.0f : curChooseGunData.camLookPointY), 0);
        // The camera sits at (0, camLocalPosY, camLocalPosZ) in the parent's space. It then looks
        // at the mount point raised by the gun's camLookPointY, or at mount height when the slot
        // is empty and curChooseGunData is null. _getTargetCameraPos computes the same pose
        // without moving anything.
        camTrans.localPosition = new Vector3(0, phantomPair.shipData.gunSets[weaponSets].camLocalPosY, phantomPair.shipData.gunSets[weaponSets].camLocalPosZ);
        camTrans.LookAt(camlockPos);
    }
    /// <summary>
    /// 弹出与服务器通讯的加载框
    /// </summary>
    public void ShowSendMsgBox(MessageBoxType msgType)
    {
        // A waiting box with no OK button and string 501. The type set here is the only link to
        // the error handlers below, which call MessageBox.GotoNext with the server response's cmd
        // cast to this same enum.
        MessageBox.Show(
            new MessageBoxInfo
            {
                isShowOk = false,
                contentStrId = 501,
                type = msgType
            });
    }
    /// <summary>
    /// 弹出与服务器通讯的加载框:和上面那个类似,但是无超时
    /// </summary>
    /// <param name="msgType"></param>
    public void ShowUnlimitSendMsgBox(MessageBoxType msgType)
    {
        // Same content as ShowSendMsgBox, but shown through MessageBox.ShowUnlimit instead of
        // MessageBox.Show.
        MessageBox.ShowUnlimit(
            new MessageBoxInfo
            {
                isShowOk = false,
                contentStrId = 501,
                type = msgType
            });
    }
    /// <summary>
    /// 计算武器的真实重量
    /// </summary>
    public int WeaponRealWeight(Wars_GlobalGunData globalData, int weaponSets)
    {
        // Only whole ammo bundles count: each line's bullet count is divided by bind with integer
        // division, then multiplied by weightPerBind. Example: weight 500, aBullets 25, bBullets
        // 9, bind 10, weightPerBind 40 gives 500 + 2*40 + 0*40 = 580. bind must not be 0, because
        // integer division by zero throws. GetCurrentShipDis uses float division for the same
        // terms, so with these numbers it would count 100 and 36 for the two lines.
        int _realWeight = 0;
        int _weaponWeight = globalData.weight;
        int aLineBulletBindCount = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].guns[weaponSets].aBullets / globalData.bind;
        int aLineBulletWeight = aLineBulletBindCount * globalData.weightPerBind;
        int bLineBulletBindCount = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].guns[weaponSets].bBullets / globalData.bind;
        int bLineBulletWeight = bLineBulletBindCount * globalData.weightPerBind;
        _realWeight = _weaponWeight + aLineBulletWeight + bLineBulletWeight;
        return _realWeight;
    }
    /// <summary>
    /// 计算该武器默认子弹配量下,在商船中的重量
    /// </summary>
    public int WeaponDefaultWeight(Wars_GlobalGunData globalData)
    {
        // Here defaultBulletCount already holds bundle counts and is not divided by bind; index 0
        // is line A and index 1 is line B, so the array needs at least two entries. Example:
        // weight 500, defaults [3, 2], weightPerBind 40 gives 500 + 120 + 80 = 700.
        int _realWeight = 0;
        int _weaponWeight = globalData.weight;
        int aLineBulletBindCount = globalData.defaultBulletCount[0];
        int aLineBulletWeight = aLineBulletBindCount * globalData.weightPerBind;
        int bLineBulletBindCount = globalData.defaultBulletCount[1];
        int bLineBulletWeight = bLineBulletBindCount * globalData.weightPerBind;
        _realWeight = _weaponWeight + aLineBulletWeight + bLineBulletWeight;
        return _realWeight;
    }
    /// <summary>
    /// 弹出一个带"关闭"按钮的信息提示框
    /// </summary>
    public void ShowMsgBox(string contentStr)
    {
        // Only the content text is set; every other field keeps the default of a new
        // MessageBoxInfo.
        MessageBox.Show(
               new MessageBoxInfo
               {
                   contentStr = contentStr
               });
    }
    /// <summary>
    /// 功能尚未开启的错误提示框
    /// </summary>
    public void ShowNotOpened()
    {
        // The text comes from stringsDic entry 733, so that key must exist in the loaded string
        // table or the indexer throws.
        MessageBox.Show(
               new MessageBoxInfo
               {
                   contentStr = Wars_Values.stringsDic[733]
               });
    }
    /// <summary>
    /// 根据制定错误编号弹出错误信息框
    /// </summary>
    public void ShowErrorMsgBox(int errorCode)
    {
        // The code is looked up in the CommonErrCode table. When found, the ID and text are logged
        // and a box with title string 502 shows the configured text. An unknown code shows nothing
        // and logs nothing.
        MessageBoxInfo errorBoxInfo = new MessageBoxInfo();
        CommonErrCodeCfg errorCfg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<CommonErrCodeCfg>(CfgType.CommonErrCode, errorCode);
        if (null != errorCfg)
        {
            Debug.LogError("错误编号:" + errorCfg.ID);
            Debug.LogError("错误信息:" + errorCfg.Value);
            errorBoxInfo.titleStrId = 502;
            errorBoxInfo.contentStr = errorCfg.Value;
            MessageBox.Show(errorBoxInfo);
        }
        errorCfg = null;
    }
    /// <summary>
    /// 服务器返回后处理错误信息
    /// </summary>
    public bool ShowErrorMsgBox(SessionData errorSd)
    {
        // A missing session or missing ErrorMes payload is logged and returns true. On that path
        // no box is shown and GotoNext is not called. Every other path returns false.
        if (null == errorSd || null == errorSd.getData<ErrorMes>())
        {
            DebugHandler.LogError("错误:服务器下发的cmd = " + (null == errorSd ? "null" : errorSd.cmd.ToString()) + "项的错误返回结果数据为空");
            return true;
        }
        ErrorMes errorMes = errorSd.getData<ErrorMes>();
        int errorCode = errorMes.errorCode;
        MessageBoxInfo errorBoxInfo = new MessageBoxInfo();
        CommonErrCodeCfg errorCfg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<CommonErrCodeCfg>(CfgType.CommonErrCode, errorCode);
        if (null != errorCfg)
        {
            DebugHandler.LogError("错误编号:" + errorCfg.ID);
            DebugHandler.LogError("错误信息:" + errorCfg.Value);
            errorBoxInfo.titleStrId = 502;
            errorBoxInfo.contentStr = errorCfg.Value;
            MessageBox.Show(errorBoxInfo);
        }
        else
        {
            DebugHandler.LogError("错误:从服务器错误Cfg文件中找不到对应ID的字符串! ID:" + errorMes.errorCode);
        }
        errorCfg = null;
        // GotoNext runs whether or not the code was found in the table, so the pending message box
        // flow advances even when no text could be shown.
        MessageBox.GotoNext((MessageBoxType)(errorSd.cmd));
        return false;
    }
    /// <summary>
    /// 服务器返回后处理错误信息
    /// </summary>
    /// <returns>true表示无错误 否则则有错误</returns>
    public bool ShowErrorTips(SessionData errorSd)
    {
        // Same flow as ShowErrorMsgBox(SessionData), but the text goes to ErrorMessage as a tip
        // instead of a modal box. Only the missing-payload path returns true; any ErrorMes that is
        // present returns false, whether or not its code is in the table.
        if (null == errorSd || null == errorSd.getData<ErrorMes>())
        {
            DebugHandler.LogError("错误:服务器下发的cmd = " + (null == errorSd ? "null" : errorSd.cmd.ToString()) + "项的错误返回结果数据为空");
            return true;
        }
        ErrorMes errorMes = errorSd.getData<ErrorMes>();
        int errorCode = errorMes.errorCode;
        MessageBoxInfo errorBoxInfo = new MessageBoxInfo();
        CommonErrCodeCfg errorCfg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<CommonErrCodeCfg>(CfgType.CommonErrCode, errorCode);
        if (null != errorCfg)
        {
            // The config text is shown through ErrorMessage.SetErrorMsg, and no title string is
            // used here.
            ErrorMessage.Instance.SetErrorMsg(errorCfg.Value);
        }
        else
        {
            DebugHandler.LogError("错误:从服务器错误Cfg文件中找不到对应ID的字符串! ID:" + errorMes.errorCode);
        }

        // As in the box variant, the cmd of the response is reused as the MessageBoxType passed to
        // GotoNext.
        MessageBox.GotoNext((MessageBoxType)(errorSd.cmd));

        return false;
    }
    /// <summary>
    /// 获取当前码头的码头自身数据
    /// </summary>
    public Wars_ObjectData GetCurShipObjectData()
    {
        // -1 from GetDockSelected means no dock is selected. This is the one case this method
        // guards, and it returns null.
        if (Wars_Values.p_data.GetDockSelected() == -1)
        {
            DebugHandler.LogError("错误:当前未选中任何码头");
            return null;
        }

        // The static ship definition is looked up by the ship class stored on the selected dock.
        int shipClassID = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].shipClass;
        return Wars_Values.ShipInfo(shipClassID);
    }
    /// <summary>
    /// 发送触屏事件
    /// </summary>
    /// <param name="OnTouchDown">传入用户自定义的按下事件</param>
    /// <param name="OnTouchUp">传入用户自定义的抬起事件</param>
    /// <param name="OnTouchMove">传入用户自定义的移动事件</param>
    public void SendTouchEvent(TouchDownReponse OnTouchDown, TouchUpReponse OnTouchUp, TouchMoveReponse OnTouchMove)
    {
        // Touch state is polled from Input directly, so the callbacks describe the frame in which
        // this method is called. With no touches it returns at once.
        if (Input.touchCount <= 0)
        {
            return;
        }
        // i is the touch's index in this frame. Callers that need to follow one finger across
        // frames should use the fingerId argument, because the index can change between frames.
        for (int i = 0; i < Input.touchCount; i++)
        {
            // Began goes to the down callback, and Ended or Canceled goes to the up callback.
            // Every other phase, Moved and Stationary, goes to the move callback, so a resting
            // finger keeps producing move calls with zero delta. Each callback is skipped when
            // null and also receives whether that finger is over a UI element.
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                if (null != OnTouchDown)
                {
                    OnTouchDown(i, Input.GetTouch(i).fingerId, new Vector3(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y, 0), EventSystem.current.IsPointerOverGameObject(Input.GetTouch(i).fingerId));
                }
            }
            else if (Input.GetTouch(i).phase == TouchPhase.Canceled || Input.GetTouch(i).phase == TouchPhase.Ended)
            {
                if (null != OnTouchUp)
                {
                    OnTouchUp(i, Input.GetTouch(i).fingerId, new Vector3(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y, 0), EventSystem.current.IsPointerOverGameObject(Input.GetTouch(i).fingerId));
                }
            }
            else
            {
                // Only the move callback receives deltaPosition, flattened to a Vector3 with z = 0
                // like the position.
                if (null != OnTouchMove)
                {
                    OnTouchMove(i, Input.GetTouch(i).fingerId, new Vector3(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y, 0), new Vector3(Input.GetTouch(i).deltaPosition.x, Input.GetTouch(i).deltaPosition.y, 0), EventSystem.current.IsPointerOverGameObject(Input.GetTouch(i).fingerId));
                }
            }
        }
    }
    /// <summary>
    /// 统计出船当前的续航距离
    /// </summary>
    public int GetCurrentShipDis(bool isIncludePlaneWeaponDis = true)
    {
        //是否开启调试输出
        bool isOpenWriteFile = false;
        // With the flag false, sw stays null and every SaveCountShipDisDebug call returns without
        // touching it. Turning the flag on opens the file with OpenOrCreate, which does not
        // truncate what is already there.
        StreamWriter sw = null;
        if (isOpenWriteFile)
        {
            FileStream fs = new FileStream(Application.streamingAssetsPath + "/ShipWeightDebugData.txt", FileMode.OpenOrCreate);
            sw = new StreamWriter(fs);
        }

        // All later lookups use the dock index read here. The ship class must not be -1, or
        // ShipInfo is asked for a class that does not exist.
        int nowSelectedShipIndex = Wars_Values.p_data.GetDockSelected();
        PlayerData.PLAYERSHIP playerShip = Wars_Values.p_data.p_ships[nowSelectedShipIndex];
        int shipClassID = Wars_Values.p_data.p_ships[nowSelectedShipIndex].shipClass;

        Wars_ObjectData shipObjectData = Wars_Values.ShipInfo(shipClassID);

        Wars_ShipLocalValue phantomPair = GetCurShipLocalValue();
        SaveCountShipDisDebug(isOpenWriteFile, ref sw, false, "船的类型索引:" + shipClassID);
        SaveCountShipDisDebug(isOpenWriteFile, ref sw, false, "算炮及子弹的重量");

        /////////////统计出炮及子弹的重量(无计算受损状况)
        int _weaponTotalWeight = 0;
        // The loop runs over the static gunSets count while reading playerShip.guns[i], so the
        // player's gun array needs at least that many entries. Slots with gunID -1 add nothing.
        for (int i = 0; i < shipObjectData.gunSets.Length; i++)
        {
            int _gunSetWeaponID = playerShip.guns[i].gunID;
            if (_gunSetWeaponID != -1)
            {
                Wars_GlobalGunData _gunSetWeaponData = Wars_Values.GunInfo(_gunSetWeaponID);
                _weaponTotalWeight += _gunSetWeaponData.weight;
                SaveCountShipDisDebug(isOpenWriteFile, ref sw, false, "船武器位" + i + "处的武器重量为:" + _gunSetWeaponData.weight);
                // Each ammo line is divided in float and truncated only after multiplying by
                // weightPerBind. Example: aBullets 25, bind 10, weightPerBind 40 gives 2.5 * 40 =
                // 100. bind 0 here yields infinity or NaN rather than an exception.
                _weaponTotalWeight += (int)((float)playerShip.guns[i].aBullets / (float)_gunSetWeaponData.bind * _gunSetWeaponData.weightPerBind);
                SaveCountShipDisDebug(isOpenWriteFile, ref sw, false, "aBullets:" + playerShip.guns[i].aBullets + ",bind:" + _gunSetWeaponData.bind + ",weightPerBind:" + _gunSetWeaponData.weightPerBind);
                SaveCountShipDisDebug(isOpenWriteFile, ref sw, false, "aBullets/bind*weightPerBind = " + ((int)((float)playerShip.guns[i].aBullets / (float)_gunSetWeaponData.bind * _gunSetWeaponData.weightPerBind)));
                _weaponTotalWeight += (int)((float)playerShip.guns[i].bBullets / (float)_gunSetWeaponData.bind * _gunSetWeaponData.weightPerBind);
                SaveCountShipDisDebug(isOpenWriteFile, ref sw, false, "bBullets:" + playerShip.guns[i].bBullets + ",bind:" + _gunSetWeaponData.bind + ",weightPerBind:" + _gunSetWeaponData.weightPerBind);
                SaveCountShipDisDebug(isOpenWriteFile, ref sw, false, "bBullets/bind*weightPerBind = " + ((int)((float)playerShip.guns[i].bBullets / (float)_gunSetWeaponData.bind * _gunSetWeaponData.weightPerBind)));
            }
        }
        SaveCountShipDisDebug(isOpenWriteFile, ref sw, false, "船的武器及子弹总重量:" + _weaponTotalWeight);
        ///////////////统计出装甲的重量（无计算受损状况）
        int _armorWeight = 0;
        // Armor weight is three belt sections (F, M, R) times armorWeightBelt plus three deck
        // sections times armorWeightDeck, all read from shipData[0]. Example: belt 2, 3, 2 at
        // weight 10 and deck 1, 1, 1 at weight 5 gives 70 + 15 = 85.
        PlayerData.PLAYERSHIP.ARMOR currentShipArmorInfo = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].armor;
        _armorWeight += currentShipArmorInfo.beltArmorF * shipObjectData.shipData[0].armorWeightBelt;
        SaveCountShipDisDebug(isOpenWriteFile, ref sw, false, "beltArmorF:" + currentShipArmorInfo.beltArmorF + " * armorWeightBelt:" + shipObjectData.shipData[0].armorWeightBelt + "= " + (currentShipArmorInfo.beltArmorF * shipObjectData.shipData[0].armorWeightBelt));
        _armorWeight += currentShipArmorInfo.beltArmorM * shipObjectData.shipData[0].armorWeightBelt;
        SaveCountShipDisDebug(isOpenWriteFile, ref sw, false, "beltArmorM:" + currentShipArmorInfo.beltArmorM + " * armorWeightBelt:" + shipObjectData.shipData[0].armorWeightBelt + "= " + (currentShipArmorInfo.beltArmorM * shipObjectData.shipData[0].armorWeightBelt));
        _armorWeight += currentShipArmorInfo.beltArmorR * shipObjectData.shipData[0].armorWeightBelt;
        SaveCountShipDisDebug(isOpenWriteFile, ref sw, false, "beltArmorR:" + currentShipArmorInfo.beltArmorR + " * armorWeightBelt:" + shipObjectData.shipData[0].armorWeightBelt + "= " + (currentShipArmorInfo.beltArmorR * shipObjectData.shipData[0].armorWeightBelt));
        _armorWeight += currentShipArmorInfo.deckArmorF * shipObjectData.shipData[0].armorWeightDeck;
        SaveCountShipDisDebug(isOpenWriteFile, ref sw, false, "deckArmorF:" + currentShipArmorInfo.deckArmorF + " * armorWeightDeck:" + shipObjectData.shipData[0].armorWeightDeck + "= " + (currentShipArmorInfo.deckArmorF * shipObjectData.shipData[0].armorWeightDeck));
        _armorWeight += currentShipArmorInfo.deckArmorM * shipObjectData.shipData[0].armorWeightDeck;
        SaveCountShipDisDebug(isOpenWriteFile, ref sw, false, "deckArmorM:" + currentShipArmorInfo.deckArmorM + " * armorWeightDeck:" + shipObjectData.shipData[0].armorWeightDeck + "= " + (currentShipArmorInfo.deckArmorM * shipObjectData.shipData[0].armorWeightDeck));
        _armorWeight += currentShipArmorInfo.deckArmorR * shipObjectData.shipData[0].armorWeightDeck;
        SaveCountShipDisDebug(isOpenWriteFile, ref sw, false, "deckArmorR:" + currentShipArmorInfo.deckArmorR + " * armorWeightDeck:" + shipObjectData.shipData[0].armorWeightDeck + "= " + (currentShipArmorInfo.deckArmorR * shipObjectData.shipData[0].armorWeightDeck));
        SaveCountShipDisDebug(isOpenWriteFile, ref sw, false, "船的装甲总重量为:" + _armorWeight);
        ///////////////算出实际的总重量
        SaveCountShipDisDebug(isOpenWriteFile, ref sw, false, "船的原始重量为:" + shipObjectData.shipData[0].minDisplace);
        // This is the last debug line, marked with isOverItem true, so the writer is closed here
        // before either return below.
        SaveCountShipDisDebug(isOpenWriteFile, ref sw, true, "船的实际总重量为:" + (shipObjectData.shipData[0].minDisplace + _weaponTotalWeight + _armorWeight));
        ////////////结果返回(这里不计算舰载机及该种舰载机相关武器的重量)
        if (!isIncludePlaneWeaponDis)
        {
            // Without planes the result is an exact integer sum of hull minDisplace, guns with
            // ammo, and armor.
            return shipObjectData.shipData[0].minDisplace + _weaponTotalWeight + _armorWeight;
        }

        //这里计算舰载机及该种舰载机相关武器的重量
        int _allPlaneWeight = 0;
        // Planes are read from the same dock index as above. Null entries and entries with a
        // negative planeID count as empty bays and add nothing.
        List<PlaneInfo> _playerPlaneInfoList = Wars_Values.p_data.p_ships[nowSelectedShipIndex].planeInfoList;
        for (int i = 0; i < _playerPlaneInfoList.Count; i++)
        {
            //统计平台已有的舰载机重量
            if (_playerPlaneInfoList[i] != null && _playerPlaneInfoList[i].planeID >= 0)
            {
                // Each bay adds the plane's unit Weight times planeCount. For example, 12 planes
                // of weight 150 add 1800.
                _allPlaneWeight += Wars_Values.PlaneInfo(_playerPlaneInfoList[i].planeID).Weight * _playerPlaneInfoList[i].planeCount;
            }
        }

        //统计平台已有的舰载机相关武器的重量
        List<int> _allPlaneWeaponTypeList = new List<int>(Wars_Values.p_data.p_ships[nowSelectedShipIndex].planeWeaponsDic.Keys);
        for (int i = 0; i < _allPlaneWeaponTypeList.Count; i++)
        {
            int _nowPlaneWeaponType = _allPlaneWeaponTypeList[i];
            int _nowPlaneWeaponTypeCount = Wars_Values.p_data.p_ships[nowSelectedShipIndex].planeWeaponsDic[_nowPlaneWeaponType];
            _allPlaneWeight += Wars_Values.PlaneWeaponInfo(_nowPlaneWeaponType).Weight * _nowPlaneWeaponTypeCount;
        }

        //显示剩余航程时候，原先是直接在这里显示的浮点数，但是策划改为显示为整数，这里向上取整
        int _finalReturnDistance = Mathf.CeilToInt(((shipObjectData.shipData[0].minDisplace + _weaponTotalWeight + (float)_armorWeight + (float)_allPlaneWeight / 1000f)));

        // The plane total is divided by 1000 before it joins the other terms, and the sum is
        // rounded up. For example, hull 3000, guns 580, armor 70 and planes 2500 give 3652.5,
        // which returns 3653.
        return _finalReturnDistance;
    }
    /// <summary>
    /// 保存并记录计算过程信息
    /// </summary>
    /// <param name="isOpenDebug">是否允许保存调试excel输出</param>
    /// <param name="sw">StreamWriter引用</param>
    /// <param name="isOverItem">是否为过程的最后一项</param>
    /// <param name="debugStr">调试字符串</param>
    private void SaveCountShipDisDebug(bool isOpenDebug, ref StreamWriter sw, bool isOverItem, string debugStr)
    {
        // Writes only when debugging is on. On the item marked as last, the writer is closed,
        // disposed and set to null through ref, so the caller's variable is cleared. isOverItem
        // must therefore be set only on the final write of a run.
        if (isOpenDebug)
        {
            sw.WriteLine(debugStr);
            if (isOverItem)
            {
                sw.Close();
                sw.Dispose();
                sw = null;
            }
        }
    }
    /// <summary>
    /// 获取当前的舰船操作类型
    /// </summary>
    public ShipOperateType GetCurShipOperateType()
    {
        // The operate type is stored as an int in PlayerPrefs under "NFLShipOperateType" and cast
        // back to the enum when read.
        if (PlayerPrefs.HasKey("NFLShipOperateType"))
        {
            return (ShipOperateType)PlayerPrefs.GetInt("NFLShipOperateType");
        }

        // On the first call, with no stored value, the default is written and saved at once, so
        // later calls take the PlayerPrefs branch and return the same value.
        int _int = (int)Wars_Values.defaultShipOperateType;
        PlayerPrefs.SetInt("NFLShipOperateType", _int);
        PlayerPrefs.Save();
        return Wars_Values.defaultShipOperateType;
    }
    /// <summary>
    /// 进入战场的条件检测
    /// </summary>
    public bool BattleConditionCheck(BattleModeSelectPanel.BattleMapInfo m_MapInfo, bool isCheckWeapon = true)
    {
        //监测是否有战舰，用于出击
        bool is_Ok = false;
        // The first gate passes if any dock, not only the selected one, holds a ship (shipClass
        // other than -1). Otherwise string 654 is shown and false is returned.
        for (int i = 0; i < Wars_Values.p_data.p_ships.Length; i++)
        {
            if (Wars_Values.p_data.p_ships[i].shipClass != -1)
            {
                is_Ok = true;
                break;
            }
        }
        // Checks run in a fixed order, and the first one that fails shows its message and returns
        // false without running the rest.
        if (!is_Ok)
        {
            string tip = Wars_Values.stringsDic[654];
            ErrorMessage.Instance.SetErrorMsg(tip);
            return false;
        }

        if (m_MapInfo.type == BattleMode.Mission)
        {
            // The mission is looked up by missionIdOrPvpBattleType. The config must exist, because
            // its prerequisite list is read without a null check.
            WarsMissionCfg cfg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsMissionCfg>(CfgType.WarsMission, m_MapInfo.missionIdOrPvpBattleType);
            //检测前置任务是否完成
            List<int> preMissionIDList = cfg.PreMissionIDList;
            // Every prerequisite mission ID must appear in CompletedMissionList; one missing ID is
            // enough to fail with string 655.
            for (int i = 0; i < preMissionIDList.Count; i++)
            {
                if (!Wars_Values.p_data.CompletedMissionList.Exists(t => t == preMissionIDList[i]))
                {
                    string str = Wars_Values.stringsDic[655];
                    ErrorMessage.Instance.SetErrorMsg(str);
                    return false;
                }
            }
            //检测玩家等级是否满足要求
            if (Wars_Values.p_data.p_level < cfg.RequiredPlayerLv)
            {
                // The level message is built by passing string ID 656 and the required level to
                // GamePlayUtility.StringReplaceDigit.
                string str = GamePlayUtility.StringReplaceDigit(656, cfg.RequiredPlayerLv.ToString());
                ErrorMessage.Instance.SetErrorMsg(str);
                return false;
            }
            //检测燃油是否满足要求
            if (Wars_Values.p_data.p_fuel < cfg.TipFuel)
            {
                string str = Wars_Values.stringsDic[657];
                ErrorMessage.Instance.SetErrorMsg(str);
                return false;
            }
            //检测资金是否满足要求
            if (Wars_Values.p_data.p_moneyN < cfg.CostSilver)
            {
                string str = Wars_Values.stringsDic[658];
                ErrorMessage.Instance.SetErrorMsg(str);
                return false;
            }
        }
        else if (m_MapInfo.type == BattleMode.PVP)
        {
            Dictionary<int, WarsBattleCfg> cfgDic = Singleton<CfgMgr>.Instance.GetUniqueDic<WarsBattleCfg>(CfgType.WarsBattle);

            // For PVP, missionIdOrPvpBattleType holds a battle type, resolved to a config by
            // scanning the WarsBattle table. The result is used without a null check, so the type
            // must exist there.
            WarsBattleCfg cfg = GetPvpWarsBattleCfg(m_MapInfo.missionIdOrPvpBattleType);
            //检测资金是否满足要求
            if (Wars_Values.p_data.p_moneyN < cfg.TipNormalMoney)
            {
                string str = Wars_Values.stringsDic[658];
                ErrorMessage.Instance.SetErrorMsg(str);
                return false;
            }
        }
        // The weapon check looks only at the selected dock's gun slots and shows its own message
        // (504) when it fails.
        if (isCheckWeapon)
        {
            //检查是否已经配置武器
            if (IsNotHasAWeapon())
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Items without BuyLimitParam always cost the original price. Limited items use a tiered price
    /// list only while the server's current time is inside the optional begin and end window.
    /// </summary>
    public int CountStorePropPrice(WarsStoreCfg propCfg)
    {
        int _payAmount = 0;
        if (propCfg.BuyLimitParam == null)
        {
            _payAmount = GetOriginalPrice(propCfg);
        }
        else
        {
            // The current time comes from the server clock and is converted through
            // GamePlayUtility.UnixTimeStampToLocalDateTimeWithOffset, the same conversion
            // IsShowProp uses.
            DateTime _nowTime = GamePlayUtility.UnixTimeStampToLocalDateTimeWithOffset(MonoSingleton<TimeSystem>.Instance.GetServerTime());
            bool _isInBuyLimitPriceTimePeriod = true;
            // A begin time still in the future, or an end time already past, switches back to the
            // original price. A missing bound never limits the window.
            if (propCfg.BuyLimitParam.isHasBeginTime == true && propCfg.BuyLimitParam.beginTime.CompareTo(_nowTime) > 0)
            {
                _isInBuyLimitPriceTimePeriod = false;
            }
            if (propCfg.BuyLimitParam.isHasEndTime == true && propCfg.BuyLimitParam.endTime.CompareTo(_nowTime) < 0)
            {
                _isInBuyLimitPriceTimePeriod = false;
            }
            /////////////////////////////////////////////////////////////////////////////////////////////////
            if (!_isInBuyLimitPriceTimePeriod)
            {
                _payAmount = GetOriginalPrice(propCfg);
            }
            else
            {
                // An empty priceArr inside the window also falls back to the original price.
                if (propCfg.BuyLimitParam.priceArr.Count > 0)
                {
                    // Past purchases are counted from the player's productBuyDataList record for
                    // this item; no record counts as 0 purchases.
                    ProductBuyData _propBuyData = Wars_Values.p_data.productBuyDataList.Find(t => t.productID == propCfg.ID);
                    int _haveBoughtAmount = 0;
                    if (_propBuyData != null)
                    {
                        _haveBoughtAmount = _propBuyData.buyNum;
                    }
                    int _limitBuyPriceAmount = propCfg.BuyLimitParam.priceArr.Count;
                    //这里如果超了就还是取最后个价格 
                    int _usedBuyLimitPriceIndex = _haveBoughtAmount >= _limitBuyPriceAmount ? _limitBuyPriceAmount - 1 : _haveBoughtAmount;
                    // The tier is the number of purchases so far, held at the last entry. With
                    // priceArr [100, 150, 200]: 0 bought gives 100, 1 gives 150, and 5 gives 200.
                    _payAmount = propCfg.BuyLimitParam.priceArr[_usedBuyLimitPriceIndex];
                }
                else
                {
                    _payAmount = GetOriginalPrice(propCfg);
                }
            }
        }
        return _payAmount;
    }
    private int GetOriginalPrice(WarsStoreCfg m_PropCfg)
    {
        // -1 marks a currency as unused. Setting all three of gold, medal and normal is rejected
        // with the fallback price 100; setting only two of them passes this check.
        if (m_PropCfg.goldPrice != -1
             && m_PropCfg.MedalPrice != -1
             && m_PropCfg.NormalPrice != -1
             )
        {
            DebugHandler.LogError("WarsStoreCfg配置中ID为" + m_PropCfg.ID + "的货币配置出错,可使用类型数量超过1");
            return 100;
        }
        // Any negative price other than -1 is a config error and also returns 100.
        if ((m_PropCfg.goldPrice < 0 && m_PropCfg.goldPrice != -1)
             || (m_PropCfg.MedalPrice < 0 && m_PropCfg.MedalPrice != -1)
             || (m_PropCfg.NormalPrice < 0 && m_PropCfg.NormalPrice != -1)
             || (m_PropCfg.RmbPrice < 0 && m_PropCfg.RmbPrice != -1))
        {
            DebugHandler.LogError("WarsStoreCfg配置中ID为" + m_PropCfg.ID + "的货币配置出错,货币价格为负数且不为-1");
            return 100;
        }
        // The first positive price wins in the order gold, medal, normal. Example: gold -1, medal
        // 20, normal 500 returns 20. RmbPrice is sign-checked above but never returned here, so an
        // item priced only in it, or priced 0 everywhere, reaches the log and 100.
        if (m_PropCfg.goldPrice > 0)
        {
            return m_PropCfg.goldPrice;
        }
        if (m_PropCfg.MedalPrice > 0)
        {
            return m_PropCfg.MedalPrice;
        }
        if (m_PropCfg.NormalPrice > 0)
        {
            return m_PropCfg.NormalPrice;
        }
        Debug.LogError("错误:商城暂未用到该货币");
        return 100;
    }
    /// <summary>
    /// Only the GameObject's active state is changed. propID must exist in the WarsStore table,
    /// because the config is used without a null check.
    /// </summary>
    public void IsShowProp(GameObject propObj, int propID)
    {
        WarsStoreCfg _propCfg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsStoreCfg>(CfgType.WarsStore, propID);
        //如果购买次数有限制就检测显示是否还能买,没有就检查新增锁定还是已经下架商品
        if (_propCfg.BuyLimitParam != null)
        {
            // The price label is refreshed through StoreProp before the visibility decision. A
            // StoreProp component must be on propObj.
            propObj.GetComponent<StoreProp>().UpdatePriceShow();
            bool _isInBuyLimitPriceTimePeriod = true;
            DateTime _nowTime = GamePlayUtility.UnixTimeStampToLocalDateTimeWithOffset(MonoSingleton<TimeSystem>.Instance.GetServerTime());
            // Only the end time hides the item here. Unlike CountStorePropPrice, a begin time in
            // the future does not hide it.
            if (_propCfg.BuyLimitParam.isHasEndTime == true && _propCfg.BuyLimitParam.endTime.CompareTo(_nowTime) < 0)
            {
                _isInBuyLimitPriceTimePeriod = false;
            }
            ////////////////////////////////////////////////////////////////////////////////////////
            if (!_isInBuyLimitPriceTimePeriod)
            {
                propObj.SetActive(false);
            }
            else
            {
                // With no purchase record the item is shown, whatever limits are configured.
                ProductBuyData _propBuyData = Wars_Values.p_data.productBuyDataList.Find(t => t.productID == propID);
                //有记录且有次数限制时则检查是否达到了次数限制
                if (_propBuyData != null)
                {
                    // A lifetime limit above 0 takes precedence over a daily limit. For example,
                    // buyCountOfSum 5 with buyNum 5 hides the item.
                    if (_propCfg.BuyLimitParam.buyCountOfSum > 0)
                        propObj.SetActive(_propBuyData.buyNum < _propCfg.BuyLimitParam.buyCountOfSum);
                    else if (_propCfg.BuyLimitParam.buyCountOfDay > 0)
                    {

                        // The last purchase time goes through the same offset conversion as now,
                        // so "today" means the same calendar day in both values.
                        DateTime _propLastBuyTime = GamePlayUtility.UnixTimeStampToLocalDateTimeWithOffset(_propBuyData.lastBuyTime);
                        //和最后一次记录不在今日,说明是刚穿越了0点,则需要刷新每日限购时间和购买次数
                        if (_nowTime.Year != _propLastBuyTime.Year
                            || _nowTime.Month != _propLastBuyTime.Month
                            || _nowTime.Day != _propLastBuyTime.Day)
                        {
                            propObj.SetActive(true);
                        }
                        else
                        {
                            // Same day: the item stays visible while buyNum is below the daily
                            // limit. For example, limit 3 and buyNum 3 hides it, and the next
                            // calendar day shows it again through the branch above.
                            propObj.SetActive(_propBuyData.buyNum < _propCfg.BuyLimitParam.buyCountOfDay);
                        }
                    }
                    else
                    {
                        propObj.SetActive(true);
                    }
                }
                else//没有记录则直接显示
                {
                    propObj.SetActive(true);
                }
            }
        }
        else//如果购买没限制就检测是否显示成Sold Out
        {
            // Items without BuyLimitParam are always active here.
            propObj.SetActive(true);
        }
    }

    /// <summary>
    /// 深拷贝接口
    /// </summary>
    public T DeepClone<T>(T sourceObj)
    {
        // A deep copy made by serializing the whole object graph into memory and reading it back.
        // Every type reachable from sourceObj must be marked [Serializable], otherwise
        // BinaryFormatter throws a SerializationException.
        using (Stream objectStream = new MemoryStream())
        {
            System.Runtime.Serialization.IFormatter formatter = new BinaryFormatter();
            formatter.Serialize(objectStream, sourceObj);
            // Serialize leaves the stream position at the end, so it must be rewound to the start
            // before Deserialize can read the bytes back.
            objectStream.Seek(0, SeekOrigin.Begin);
            return (T)formatter.Deserialize(objectStream);
        }
    }

    /// <summary>
    /// 归一化滚动项
    /// </summary>
    public void NormalizeTrans(RectTransform trans)
    {
        // Only rotation and scale are reset; position is left to the caller or its layout group.
        trans.localScale = Vector3.one;
        trans.localEulerAngles = Vector3.zero;
    }
    /// <summary>
    /// 科技放入手中的tacticsInstallType转为武器数值枚举值
    /// </summary>
    public Dictionary<int, float> TechInfoToPartProperty(PlayerTechInfo techInfo)
    {
        // Both overloads pass a ship class and its installPart list into the same conversion; only
        // the source type differs.
        return PartPropertyIntToBool(techInfo.shipClass, techInfo.installPart);
    }
    public Dictionary<int, float> TechInfoToPartProperty(PlayerData.TechInfo techInfo)
    {
        return PartPropertyIntToBool(techInfo.ShipClass, techInfo.installPart);
    }
    /// <summary>
    /// 转换方法
    /// </summary>
    private Dictionary<int, float> PartPropertyIntToBool(int shipClass, List<int> typeInstalledList)
    {
        // Result: property type mapped to the summed float value of every installed, non-skill
        // part of this ship class. Properties with no installed part are absent, not 0.
        Dictionary<int, float> shipPartPropertyDic = new Dictionary<int, float>();
        // Install flags are unpacked into a flat array at slot partType * 5 + set. The 20 slots
        // hold at most 4 part types with 5 sets each, and more installPart entries, or a config
        // with PartType * 5 + PartSet of 20 or more, would index past the end.
        bool[] installStatusArray = new bool[20];
        for (int i = 0; i < typeInstalledList.Count; i++)
        {
            // Entry i of installPart is the flag word for part type i. For example, if
            // BitFlagObject reports flags 0 and 2 for entry 1, slots 5 and 7 become true.
            BitFlagObject _partBitObj = new BitFlagObject(typeInstalledList[i]);
            for (int j = 0; j < 5; j++)
            {
                installStatusArray[i * 5 + j] = _partBitObj.GetBitStatus(j);
            }
        }
        List<WarsPartCfg> availableCfgList = Singleton<CfgMgr>.Instance.GetFromMultipleDic<WarsPartCfg>(CfgType.WarsPart, shipClass);
        if (null != availableCfgList)
        {
            for (int i = 0; i < availableCfgList.Count; i++)
            {
                // The slot is rebuilt from the config with the same formula. A config with
                // PartType 1 and PartSet 2 reads slot 7.
                int _totalIndex = availableCfgList[i].PartType * 5 + availableCfgList[i].PartSet;
                if (installStatusArray[_totalIndex] && !availableCfgList[i].IsSkill)
                {
                    try
                    {
                        // PropertyValue is text and is parsed with Convert.ToSingle. A value that
                        // fails to parse is logged and skipped instead of aborting the whole sum.
                        float _value = Convert.ToSingle(availableCfgList[i].PropertyValue);
                        if (!shipPartPropertyDic.ContainsKey(availableCfgList[i].PropertyType))
                        {
                            shipPartPropertyDic.Add(availableCfgList[i].PropertyType, _value);
                        }
                        else
                        {
                            // Several installed parts that share a PropertyType are added
                            // together, for example 0.5 + 1.5 gives 2.
                            shipPartPropertyDic[availableCfgList[i].PropertyType] += _value;
                        }
                    }
                    catch
                    {
                        Debug.LogError("错误:PropertyValue" + availableCfgList[i].PropertyValue + "转换成float出错!");
                    }
                }
            }
        }
        return shipPartPropertyDic;
    }
    /// <summary>
    /// 获取属性ID的量
    /// </summary>
    public static float GetShipPropertyValue(Dictionary<int, float> ship, int id)
    {
        // A null dictionary and a missing key both count as 0.
        if (null == ship)
        {
            return 0.0f;
        }
        if (!ship.ContainsKey(id))
        {
            return 0.0f;
        }
        return ship[id];
    }

    /// <summary>
    /// 获取总属性量
    /// </summary>
    public static float GetTotalPropertyValue(int id, int camouflage, int objectNum, Dictionary<int, float> ship, int dockID)
    {
        // A dockID from 0 to p_dockOwned - 1 adds that dock's officer properties. Any other value,
        // such as -1, totals without officers.
        if (dockID >= 0 && dockID < Wars_Values.p_data.p_dockOwned)
        {
            Dictionary<int, float> officersProp = Wars_Values.p_data.p_ships[dockID].OfficerPropertyDic;
            return GetTotalPropertyValue(id, camouflage, objectNum, ship, officersProp);
        }
        return GetTotalPropertyValue(id, camouflage, objectNum, ship, null);
    }


    /// <summary>
    /// 获取总属性量
    /// </summary>
    /// <param name="id">属性ID</param>
    /// <param name="camouflage">迷彩ID</param>
    /// <param name="objectNum">船类型ID</param>
    /// <param name="ship">舰船属性（科技或天赋）</param>
    /// <param name="officersProp">舍长属性</param>
    public static float GetTotalPropertyValue(int id, int camouflage, int objectNum, Dictionary<int, float> ship, Dictionary<int, float> officersProp)
    {
        // The total is built from three sources and then clamped: the camouflage bonus, the ship's
        // tech or talent value, and 10% of the officers' value. Each addition below is skipped
        // when its source is missing.
        float _result = 0.0f;
        //迷彩属性加成
        if (camouflage >= 0)
        {
            int targetID = id;
            // Only the appearance lookup maps property 45 to 6; the ship dictionary, officer
            // dictionary and limits below still use the original id.
            if (targetID == 45)
            {
                targetID = 6;
            }
            List<WarsAppearanceCfg> appearanceList = null;
            // Appearance configs are grouped by objectNum (the ship type). Only entries whose
            // AppearanceID equals camouflage contribute.
            appearanceList = Singleton<CfgMgr>.Instance.GetFromMultipleDic<WarsAppearanceCfg>(CfgType.WarsAppearance, objectNum);
            if (appearanceList != null)
            {
                for (int i = 0; i < appearanceList.Count; i++)
                {
                    if (appearanceList[i].AppearanceID == camouflage && appearanceList[i] != null)
                    {
                        // PropertyType and PropertyValue are parallel lists; the bonus is the
                        // value at the position where the target ID appears in PropertyType.
                        int targetIndex = appearanceList[i].PropertyType.FindIndex(x => x == targetID);
                        if (targetIndex > -1)
                        {
                            _result += appearanceList[i].PropertyValue[targetIndex];
                        }
                    }
                }
            }
        }

        if (null != ship && ship.ContainsKey(id))
        {
            _result += ship[id];
        }
        WarsPropertyCfg _cfg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsPropertyCfg>(CfgType.WarsProperty, id);
        if (null != officersProp && officersProp.ContainsKey(id))
        {
            // Officers contribute a tenth of their total, held to OfficerLimit by magnitude. For
            // example, officer value 300 gives 30, and with OfficerLimit 20 the result is 20. When
            // the limit applies, OfficerLimit is added with its own sign.
            _result += Mathf.Abs(_cfg.OfficerLimit) >= Mathf.Abs(officersProp[id] * 0.1f) ? officersProp[id] * 0.1f : _cfg.OfficerLimit;
        }

        if (_cfg != null)
        {
            // The final sum is held to Limit by magnitude. Example: camouflage 5 + ship 10 +
            // officers 20 = 35, and with Limit 30 the method returns 30. Without a property config
            // the sum is returned unclamped.
            return Mathf.Abs(_cfg.Limit) >= Mathf.Abs(_result) ? _result : _cfg.Limit;
        }
        else
        {
            return _result;
        }
    }

    /// <summary>
    /// 刷新舍长属性集合
    /// </summary>
    /// <param name="info">舍长的信息</param>
    /// <param name="propertyDic">属性集合</param>
    /// <param name="isAdd">是属性加还是减</param>
    public static void UpdateOfficerPropertyDic(WarsOfficerInfo info, ref Dictionary<int, float> propertyDic, bool isAdd)
    {
        // A null dictionary is replaced with a new one, and because it is passed by ref the
        // caller's field receives it.
        if (null == propertyDic)
        {
            propertyDic = new Dictionary<int, float>();
        }
        // PropertyID, Property and GrowUpRate are parallel lists read at the same index, so all
        // three must have at least PropertyID.Count entries.
        for (int i = 0; i < info.PropertyID.Count; i++)
        {
            float _value = 0.0f;
            float _tempValue = 0.0f;
            if (propertyDic.TryGetValue(info.PropertyID[i], out _value))
            {
                // The contribution is base + (Lv - 1) * growth, negated when removing. Example:
                // base 5, growth 2, Lv 4 gives 11. Removal must use the same Lv as the addition,
                // or a residue stays in the dictionary.
                _tempValue = (info.Property[i] + (info.Lv - 1) * info.GrowUpRate[i]) * (isAdd ? 1 : -1);
                _value += _tempValue;
                propertyDic[info.PropertyID[i]] = _value;
            }
            else
            {
                // For a new key the value starts from 0, so removing an officer whose key is
                // absent leaves a negative entry.
                _tempValue = (info.Property[i] + (info.Lv - 1) * info.GrowUpRate[i]) * (isAdd ? 1 : -1);
                _value += _tempValue;
                propertyDic.Add(info.PropertyID[i], _value);
            }
        }
    }
    /// <summary>
    /// 获得船装备的技能
    /// </summary>
    public List<int> GetShipPartSkill(int shipClass)
    {
        // Skill parts are the IsSkill entries that PartPropertyIntToBool leaves out. Each
        // installed one contributes its PropertyValue parsed as an int skill ID.
        List<WarsPartCfg> _cfgList = Singleton<CfgMgr>.Instance.GetFromMultipleDic<WarsPartCfg>(CfgType.WarsPart, shipClass);
        List<int> _skillList = new List<int>();
        for (int i = 0; i < _cfgList.Count; i++)
        {
            if (_cfgList[i].IsSkill)
            {
                int _totalIndex = _cfgList[i].PartType * 5 + _cfgList[i].PartSet;
                // Install state comes from the player's UnLockTechDic for this ship class, not
                // from a passed-in tech info object.
                if (IsShipPartInstalled(shipClass, _cfgList[i].PartType, _cfgList[i].PartSet))
                {
                    try
                    {
                        // A PropertyValue that is not an integer is logged and skipped, and the
                        // remaining skills are still collected.
                        int _value = int.Parse(_cfgList[i].PropertyValue);
                        _skillList.Add(_value);
                    }
                    catch
                    {
                        Debug.LogError("错误:PropertyValue" + _cfgList[i].PropertyValue + "转换成int出错");
                    }
                }
            }
        }
        return _skillList;
    }
    public bool IsShipPartInstalled(int shipClass, int partType, int partSet)
    {
        // This is the single-part check that the position overload and GetShipPartSkill build on.
        bool _isInstalled = false;
        // An empty UnLockTechDic returns false silently. An unknown ship class also returns false,
        // but logs an error.
        if (Wars_Values.p_data.UnLockTechDic.Count == 0)
        {
            return false;
        }

        if (Wars_Values.p_data.UnLockTechDic.ContainsKey(shipClass))
        {
            // installPart[partType] is the flag word for that part type, and partSet selects the
            // flag within it. partType must be a valid index into installPart.
            BitFlagObject _belongPartTypeBitObj = new BitFlagObject(Wars_Values.p_data.UnLockTechDic[shipClass].installPart[partType]);
            _isInstalled = _belongPartTypeBitObj.GetBitStatus(partSet);
        }
        else
        {
            Debug.LogError("错误:Wars_Values.p_data.UnLockTechDic中找不到key为" + shipClass + "这项");
        }
        return _isInstalled;
    }
    /// <summary>
    /// 根据Pos参数找到对应部件然后检测这部件是否已经安装
    /// </summary>
    public bool IsShipPartInstalled(int shipClass, int partPosID)
    {
        // PartPosID picks one config of this ship class, whose PartType and PartSet are then
        // checked. A missing class list or a missing position is logged and returns false.
        List<WarsPartCfg> _cfgList = Singleton<CfgMgr>.Instance.GetFromMultipleDic<WarsPartCfg>(CfgType.WarsPart, shipClass);
        if (_cfgList == null || _cfgList.Count == 0)
        {
            Debug.LogError("错误:WarsPartCfg配置表中,找不到shipClass为" + shipClass + "的相关信息");
        }
        else
        {
            WarsPartCfg _cfg = _cfgList.Find(t => t.PartPosID == partPosID);
            if (_cfg == null)
            {
                Debug.LogError("错误:WarsPartCfg配置表中,找不到shipClass为" + shipClass + ",PartPosID为" + partPosID + "这项配置");
            }
            else
            {
                return IsShipPartInstalled(shipClass, _cfg.PartType, _cfg.PartSet);
            }
        }
        return false;
    }
    /// <summary>
    /// 根据Pos参数找到对应部件
    /// </summary>
    public WarsPartCfg GetShipWarsPartInfo(int shipClass, int partPosID)
    {
        // Same lookup as the position overload of IsShipPartInstalled, returning the config
        // instead of its install state, or null after logging.
        List<WarsPartCfg> _cfgList = Singleton<CfgMgr>.Instance.GetFromMultipleDic<WarsPartCfg>(CfgType.WarsPart, shipClass);
        if (_cfgList == null || _cfgList.Count == 0)
        {
            Debug.LogError("错误:WarsPartCfg配置表中,找不到shipClass为" + shipClass + "的相关信息");
        }
        else
        {
            WarsPartCfg _cfg = _cfgList.Find(t => t.PartPosID == partPosID);
            if (_cfg == null)
            {
                Debug.LogError("错误:WarsPartCfg配置表中,找不到shipClass为" + shipClass + ",PartPosID为" + partPosID + "这项配置");
            }
            else
            {
                return _cfg;
            }
        }
        return null;
    }
    /// <summary>
    /// 检测经验固定情况下,是否有未开发的部位且开发费用够
    /// </summary>
    public bool IsCanDevelopAPart(int shipClass)
    {
        // Exp is taken from the shared gold-exp pool for Premium ships and from the ship's own
        // tech Exp otherwise. shipClass must be a key of UnLockTechDic, or the dictionary indexer
        // throws.
        Wars_ObjectData shipStaticData = Wars_Values.ShipInfo(shipClass);
        bool _isPremiumType = (shipStaticData.commonType == Wars_ObjectData.CommonType.Premium);
        int _playerAchieveExpAmount = _isPremiumType == true ? Wars_Values.p_data.p_goldExp : Wars_Values.p_data.UnLockTechDic[shipClass].Exp;
        //这里现将配置表中按部位整理为字典
        List<WarsPartCfg> tempCfgList = Singleton<CfgMgr>.Instance.GetFromMultipleDic<WarsPartCfg>(CfgType.WarsPart, shipClass);
        // Part sets are grouped by part type. Duplicate sets within a type are logged and dropped,
        // then each list is sorted ascending.
        Dictionary<int, List<int>> _arrangeCfgList = new Dictionary<int, List<int>>();
        for (int i = 0; i < tempCfgList.Count; i++)
        {
            if (_arrangeCfgList.ContainsKey(tempCfgList[i].PartType))
            {
                if (_arrangeCfgList[tempCfgList[i].PartType].Exists(t => t == tempCfgList[i].PartSet))
                {
                    Debug.LogError("错误:同一PartType中PartSet有重复");
                }
                else
                {
                    _arrangeCfgList[tempCfgList[i].PartType].Add(tempCfgList[i].PartSet);
                }
            }
            else
            {
                List<int> _partSetList = new List<int>();
                _partSetList.Add(tempCfgList[i].PartSet);
                _arrangeCfgList.Add(tempCfgList[i].PartType, _partSetList);
            }

        }
        foreach (KeyValuePair<int, List<int>> item in _arrangeCfgList)
        {
            item.Value.Sort();
        }
        // Each part type is scanned from its lowest set. Developed sets are skipped, and only the
        // first undeveloped set of a type is compared with the exp; higher sets of that type are
        // never examined.
        bool _isCanDevelop = false;
        //遍历整个字典,PartType这层不能Break(因为每个PartType下最高等级的零件可能均可开发)
        //但如果只要找到一个可以开发的零件(因为资源不够)就可以直接中断
        foreach (KeyValuePair<int, List<int>> item in _arrangeCfgList)
        {
            int belongPartType = item.Key;
            // developPart[partType] is the per-type flag word of developed sets, read the same way
            // as installPart.
            BitFlagObject _developPartBitObj = new BitFlagObject(Wars_Values.p_data.UnLockTechDic[shipClass].developPart[belongPartType]);
            for (int i = 0; i < item.Value.Count; i++)
            {
                int _partSet = item.Value[i];
                bool _hasDeveloped = _developPartBitObj.GetBitStatus(_partSet);
                if (!_hasDeveloped)
                {
                    WarsPartCfg partCfg = tempCfgList.Find(t => t.PartType == belongPartType && t.PartSet == _partSet);
                    if (partCfg != null)
                    {
                        // Example: type 0 has sets [0, 1, 2] with 0 developed, set 1 needs 800 exp
                        // and the player has 500. Type 0 stops there and the scan moves on to the
                        // next type.
                        if (_playerAchieveExpAmount >= partCfg.DevelopExp)
                        {
                            _isCanDevelop = true;
                            break;//要升级的已经是满足条件的所有部件里最高等级的了,中断这层
                        }
                        else//这里如果在本类型部位下有一个够升级需要的已经开发的零件已经够不到了,则下一级的零件就够不到了,剩下本类型的就可以停止遍历了
                        {
                            // Not enough exp for the lowest undeveloped set ends this part type
                            // only; other types are still checked.
                            break;
                        }
                    }
                    else
                    {
                        Debug.LogError("错误");
                    }

                }
            }
            if (_isCanDevelop)
            {
                break;
            }
        }
        _arrangeCfgList.Clear();
        _arrangeCfgList = null;
        return _isCanDevelop;
    }
    /// <summary>
    /// 布设的条件需要计算出两部分:
    /// 只要发现一个部分已开发且未安装且经费足够布设,则这种条件就成立
    /// 1.假设费用够且之前已开发的
    /// 2.之前已经安装的是该系列的高级并且费用足够布设
    /// </summary>
    public bool IsCanInstallAPart(int shipClass)
    {
        // Parts are grouped and sorted by type exactly as in IsCanDevelopAPart.
        Wars_ObjectData shipStaticData = Wars_Values.ShipInfo(shipClass);
        //这里现将配置表中按部位整理为字典
        List<WarsPartCfg> tempCfgList = Singleton<CfgMgr>.Instance.GetFromMultipleDic<WarsPartCfg>(CfgType.WarsPart, shipClass);
        Dictionary<int, List<int>> _arrangeCfgList = new Dictionary<int, List<int>>();
        for (int i = 0; i < tempCfgList.Count; i++)
        {
            if (_arrangeCfgList.ContainsKey(tempCfgList[i].PartType))
            {
                if (_arrangeCfgList[tempCfgList[i].PartType].Exists(t => t == tempCfgList[i].PartSet))
                {
                    Debug.LogError("错误:同一PartType中PartSet有重复");
                }
                else
                {
                    _arrangeCfgList[tempCfgList[i].PartType].Add(tempCfgList[i].PartSet);
                }
            }
            else
            {
                List<int> _partSetList = new List<int>();
                _partSetList.Add(tempCfgList[i].PartSet);
                _arrangeCfgList.Add(tempCfgList[i].PartType, _partSetList);
            }

        }
        foreach (KeyValuePair<int, List<int>> item in _arrangeCfgList)
        {
            item.Value.Sort();
        }
        bool _isCanInstall = false;
        // Per type, sets are walked in ascending order. Developed and installed sets are passed
        // over. The first developed but uninstalled set decides the type by comparing normal money
        // with InstallNormalPrice.
        foreach (KeyValuePair<int, List<int>> item in _arrangeCfgList)
        {
            int belongPartType = item.Key;
            // Both flag words are read per part type. shipClass must be a key of UnLockTechDic,
            // and installPart and developPart need an entry for each configured type.
            BitFlagObject _developPartBitObj = new BitFlagObject(Wars_Values.p_data.UnLockTechDic[shipClass].developPart[belongPartType]);
            BitFlagObject _installPartBitObj = new BitFlagObject(Wars_Values.p_data.UnLockTechDic[shipClass].installPart[belongPartType]);
            for (int i = 0; i < item.Value.Count; i++)
            {
                int _partSet = item.Value[i];
                bool _hasInstalled = _installPartBitObj.GetBitStatus(_partSet);
                bool _hasDeveloped = _developPartBitObj.GetBitStatus(_partSet);
                if (_hasDeveloped)
                {
                    if (!_hasInstalled)
                    {
                        WarsPartCfg partCfg = tempCfgList.Find(t => t.PartType == belongPartType && t.PartSet == _partSet);
                        if (partCfg != null)
                        {
                            // Example: set 0 developed and installed, set 1 developed but not
                            // installed costing 300, and money 500 gives true. Money 200 ends this
                            // type instead.
                            if (Wars_Values.p_data.p_moneyN >= partCfg.InstallNormalPrice)
                            {
                                _isCanInstall = true;
                                break;
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            Debug.LogError("错误");
                        }
                    }
                }
                else
                {
                    // The first undeveloped set ends the type, so developed sets configured after
                    // it are not considered.
                    break;
                }
            }
            if (_isCanInstall)
            {
                break;
            }
        }
        _arrangeCfgList.Clear();
        _arrangeCfgList = null;
        return _isCanInstall;
    }
    //检测是否未选择任何船出击
    public bool IsNotSelectAShip()
    {
        // The || short-circuits, so p_ships is never indexed with -1 when no dock is selected. On
        // true, message 503 is shown.
        bool isNot = (Wars_Values.p_data.GetDockSelected() == -1) ||
            (-1 == Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].shipClass);
        if (isNot)
        {
            ErrorMessage.Instance.SetErrorMsg(503);
        }
        return isNot;

    }
    //检测是否未配置任何武器
    public bool IsNotHasAWeapon()
    {
        // This reads the selected dock without checking for -1, so a dock must be selected before
        // calling. The result is true only when every slot's gunID is -1, and then message 504 is
        // shown.
        PlayerData.PLAYERSHIP.GUN[] gunSets = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].guns;
        bool isNot = true;
        for (int i = 0; i < gunSets.Length; i++)
        {
            if (gunSets[i].gunID != -1)
            {
                isNot = false;
                break;
            }
        }
        if (isNot)
        {
            ErrorMessage.Instance.SetErrorMsg(504);
        }
        return isNot;
    }
    public string GetWinConditionStr(WarsWinConditionCfg conCfg)
    {
        // Description is a format string. Type 1 is used as is, and types 2, 3, 4, 6 and 7 insert
        // Param0 unchanged. Unknown types log an error and return an empty string.
        string _winConStr = string.Empty;
        //目前暂时分为1~7种
        switch (conCfg.ConditionType)
        {
            case 1:
                _winConStr = conCfg.Description;
                break;
            case 2:
                _winConStr = string.Format(conCfg.Description, conCfg.Param0);
                break;
            case 3:
                _winConStr = string.Format(conCfg.Description, conCfg.Param0);
                break;
            case 4:
                _winConStr = string.Format(conCfg.Description, conCfg.Param0);
                break;
            case 5:
                // For type 5, Param0 is parsed as an int and divided by 60 with integer division,
                // so 150 becomes 2. A non-numeric Param0 makes int.Parse throw a FormatException.
                _winConStr = string.Format(conCfg.Description, int.Parse(conCfg.Param0) / 60);
                break;
            case 6:
                _winConStr = string.Format(conCfg.Description, conCfg.Param0);
                break;
            case 7:
                _winConStr = string.Format(conCfg.Description, conCfg.Param0);
                break;
            default:
                DebugHandler.LogError("错误:暂没有这种完成条件");
                break;
        }
        return _winConStr;
    }
    public WarsBattleCfg GetPvpWarsBattleCfg(int pvpBattleType)
    {
        // The WarsBattle table is keyed by config ID, not by battle type, so it is scanned for the
        // first entry with a matching BattleType. Dictionary enumeration order decides which one
        // is returned if several match, and null is returned if none do.
        Dictionary<int, WarsBattleCfg> cfgDic = Singleton<CfgMgr>.Instance.GetUniqueDic<WarsBattleCfg>(CfgType.WarsBattle);
        WarsBattleCfg _curCfg = null;
        foreach (KeyValuePair<int, WarsBattleCfg> item in cfgDic)
        {
            if (_curCfg == null && item.Value.BattleType == pvpBattleType)
            {
                _curCfg = item.Value;
                break;
            }
        }
        cfgDic = null;
        return _curCfg;
    }
    public void FastBuyEnergy()
    {
        // Store config 1301 is required. Without it the panel is never opened and only an error is
        // logged.
        WarsStoreCfg _cfg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsStoreCfg>(CfgType.WarsStore, 1301);
        if (_cfg == null)
        {
            Debug.LogError("错误:在WarsStoreCfg中找不到1301燃油罐配置信息");
            return;
        }
        // The panel is initialized with the store config and a null second argument.
        UIManager.ins.GetCompByName<FastBuyEnergyPanel>("FastBuyEnergyPanel").Init(_cfg, null);
    }
    /// <summary>
    /// 通过SystemLanguage 来转换成项目中需要的Language类型
    /// </summary>
    public Language GetUsedLanguage()
    {
        //游戏使用的语言
        SystemLanguage gameUsedLanguage = SystemLanguage.ChineseSimplified;
        // The source is either the device language or the language chosen in GameSetting,
        // depending on IsUseSystemLanguage. The ChineseSimplified starting value is always
        // overwritten.
        if (GameSetting.ins.IsUseSystemLanguage)
        {
            gameUsedLanguage = Application.systemLanguage;
        }
        else
        {
            gameUsedLanguage = GameSetting.ins.m_LanguageType;
        }
        // Simplified, traditional and generic Chinese all map to CH.
        switch (gameUsedLanguage)
        {
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
            case SystemLanguage.Chinese:
                return Language.CH;
            case SystemLanguage.English:
                return Language.EN;
            case SystemLanguage.Japanese:
                return Language.JP;
            default:
                // Unsupported languages fall back to EN when following the device, and to CH when
                // the setting picked the language.
                if (GameSetting.ins.IsUseSystemLanguage)
                {
                    DebugHandler.LogError("警告:暂没有此种语言的字符串配置表,默认使用英文");
                    return Language.EN;
                }
                DebugHandler.LogError("警告:暂没有此种语言的字符串配置表,默认使用中文简体");
                return Language.CH;
        }
    }
    /// <summary>
    /// 处理战斗结算信息
    /// </summary>
    public void DealBattleResultSettleInfo(SettleInfo settleInfo, int battleType, int curPlayerShipClass, int nationID, int dockID)
    {
        //如果是mission
        if (nationID == -1)
        {
            // A -1 for nation or dock is replaced with the mission fields of this instance.
            nationID = MissionNationID;
        }
        if (dockID == -1)
        {
            dockID = MissionDockID;
        }

        // The previous level is stored in playerOldLevel before the server level replaces it. The
        // SDK call below fires only when the level actually changed.
        int temp = Wars_Values.p_data.p_level;
        Wars_Values.p_data.playerOldLevel = temp;
        Wars_Values.p_data.p_level = settleInfo.playerLevel;
        if (temp != settleInfo.playerLevel)
        {
            // 为UCGame打点
            SDKHandler.ins.SendUCExtraData();
        }
        // Level, player exp and nation values are replaced with the server's totals. Money, gold,
        // medals, owned docks and the two exp pools further down are changed by the deltas in the
        // settlement.
        Wars_Values.p_data.p_exp = settleInfo.playerExp;
        Wars_Values.p_data.p_moneyN += settleInfo.chgNormalMoney;
        Wars_Values.p_data.p_moneyG += settleInfo.chgGoldMoney;
        Wars_Values.p_data.p_Medal += settleInfo.chgMedal;

        Wars_Values.p_data.p_dockOwned += settleInfo.chgActiveDocks;

        // Nation data is written only for a non-negative nationID; a -1 that is still -1 after the
        // mission fallback is logged instead.
        if (nationID >= 0)
        {
            Wars_Values.p_data.p_nationData[nationID].nationLevel = settleInfo.nationLevel;
            Wars_Values.p_data.p_nationData[nationID].nationREXP = settleInfo.nationExp;
        }
        else
        {
            Debug.LogError("No country for battle result!! dockID: " + dockID);
        }

        // Officers missing from OfficerDic are logged and skipped; the rest are updated in place.
        for (int i = 0; i < settleInfo.officers.Count; i++)
        {
            WarsOfficerInfo _tempInfo = null;
            //更新服务器下发的舍长的data
            if (Wars_Values.p_data.OfficerDic.TryGetValue(settleInfo.officers[i].dataID, out _tempInfo))
            {
                // The officer's old contribution is removed using its old level, the level, exp
                // and skill are updated, and then the contribution is added back. Example: base 5,
                // growth 2, going from Lv 3 to Lv 4 removes 9 and adds 11, a net +2 in the
                // selected dock's OfficerPropertyDic.
                UpdateOfficerPropertyDic(_tempInfo, ref Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].OfficerPropertyDic, false);
                _tempInfo.Lv = settleInfo.officers[i].level;
                _tempInfo.Exp = settleInfo.officers[i].exp;
                _tempInfo.Skillful = settleInfo.officers[i].skilful;
                UpdateOfficerPropertyDic(_tempInfo, ref Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].OfficerPropertyDic, true);
            }
            else
            {
                Debug.LogError("Can't find the officer when receive battle result!! serverID: " + settleInfo.officers[i].dataID);
            }
        }
        // Tech exp goes to the class passed in as curPlayerShipClass, which must be a key of
        // UnLockTechDic.
        Wars_Values.p_data.UnLockTechDic[curPlayerShipClass].Exp += settleInfo.chgTechExp;
        Wars_Values.p_data.p_goldExp += settleInfo.chgRexp;
    }
    /// <summary>
    /// 获取最大的主炮伤害
    /// </summary>
    private int GetMaxGunDamage()
    {
        PlayerData.PLAYERSHIP.GUN[] gunSets = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].guns;
        int maxGunDamage = 0;
        for (int i = 0; i < gunSets.Length; i++)
        {
            if (gunSets[i].gunID != 0)
                continue;
            int damage = Wars_Values.GunInfo(gunSets[i].gunID).damage;
            if (damage > maxGunDamage)
            {
                maxGunDamage = damage;
            }
        }
        return maxGunDamage;
    }
    /// <summary>
    /// 获得最大HP
    /// </summary>
    private int GetShipMaxHP()
    {
        int maxHp = 0;
        // maxHp is read from the selected dock's stored shipInfo, not from the static ship table.
        maxHp = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].shipInfo.maxHp;
        return maxHp;
    }
    /// <summary>
    /// 获取最大的鱼雷伤害
    /// </summary>
    private int GetMaxTorpedoDamage()
    {
        PlayerData.PLAYERSHIP.GUN[] gunSets = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].guns;

        int maxTorpedoDamage = 0;
        for (int i = 0; i < gunSets.Length; i++)
        {
            // Only slots holding gun IDs 1, 4 or 5 count here. The result is the highest damage
            // among them, or 0 when none are mounted.
            if (gunSets[i].gunID == 1 ||
                gunSets[i].gunID == 4 || gunSets[i].gunID == 5)
            {
                int damage = Wars_Values.GunInfo(gunSets[i].gunID).damage;
                if (damage > maxTorpedoDamage)
                {
                    maxTorpedoDamage = damage;
                }
            }
        }
        return maxTorpedoDamage;
    }
    /// <summary>
    /// 获取船的最大速度, 马力资料 
    /// </summary>
    private void GetShipSpeed()
    {

    }
    /// <summary>
    /// 获取船的最大
    /// </summary>
    private float GetShipTurnSpeed()
    {
        float TurnAngle = 0;
        // Turn angle is read from the first shipData entry of the selected ship's static data, the
        // same entry the weight calculation uses.
        TurnAngle = Wars_Values.ShipInfo(Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].shipClass).shipData[0].maxturnAngle;
        return TurnAngle;
    }
    /// <summary>
    /// 获取最大的主炮射程
    /// </summary>
    private float GetMaxGunRange()
    {
        PlayerData.PLAYERSHIP.GUN[] gunSets = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].guns;
        float maxGunRange = 0;
        for (int i = 0; i < gunSets.Length; i++)
        {
            if (gunSets[i].gunID != 0)
                continue;
            float range = Wars_Values.GunInfo(gunSets[i].gunID).Range;
            if (range > maxGunRange)
            {
                maxGunRange = range;
            }
        }
        return maxGunRange;
    }
    /// <summary>
    /// 获取最大的鱼雷射程
    /// </summary>
    private float GetMaxTorpedoRange()
    {
        PlayerData.PLAYERSHIP.GUN[] gunSets = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].guns;

        float maxTorpedoRange = 0;
        for (int i = 0; i < gunSets.Length; i++)
        {
            // Same gun ID filter as GetMaxTorpedoDamage, taking the highest Range instead, with 0
            // when none match.
            if (gunSets[i].gunID == 1 ||
                gunSets[i].gunID == 4 || gunSets[i].gunID == 5)
            {
                float range = Wars_Values.GunInfo(gunSets[i].gunID).Range;
                if (range > maxTorpedoRange)
                {
                    maxTorpedoRange = range;
                }
            }
        }
        return maxTorpedoRange;
    }
    /// <summary>
    /// 开启主场景的界面接口(开启是进行时间调整)
    /// </summary>
    public void CheckPvpTimeAtOpen()
    {
        // Paired with CheckPvpTimeAtClose: while a PVP wait is being shown, opening a main-scene
        // panel hides the countdown panel and closing one shows it again.
        if (Wars_Values.p_data.IsShowingPvpWaitTime)
        {
            GameObject _timePanel = UIManager.ins.GetCompByName<CountDownTimePanel>("CountDownTimePanel").gameObject;
            if (_timePanel.activeSelf == true)
            {
                _timePanel.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 关闭主场景的界面接口(关闭时进行时间调整)
    /// </summary>
    public void CheckPvpTimeAtClose(bool enableWaitingBattleMode)
    {
        // The countdown panel is reactivated unconditionally during a PVP wait. The main menu's
        // waiting mode is turned on only when the caller asks for it.
        if (Wars_Values.p_data.IsShowingPvpWaitTime)
        {
            GameObject _timePanel = UIManager.ins.GetCompByName<CountDownTimePanel>("CountDownTimePanel").gameObject;
            _timePanel.SetActive(true);
            if (enableWaitingBattleMode)
            {
                UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").EnableWaitingBattleMode(true);
            }
        }
    }
    //名字最多显示6个字
    public string GetShortName(string name)
    {
        // Names longer than 6 characters are cut to 6 and given "...", so "abcdefgh" becomes
        // "abcdef...". Length counts UTF-16 chars, and a null name throws.
        string _name = string.Empty;
        if (name.Length > 6)
        {
            _name = name.Substring(0, 6) + "...";
        }
        else
        {
            _name = name;
        }
        return _name;
    }
    //名字最多显示6个字
    public string GetShortName2(string name)
    {
        // Same cut as GetShortName but without the ellipsis, so "abcdefgh" becomes "abcdef".
        string _name = string.Empty;
        if (name.Length > 6)
        {
            _name = name.Substring(0, 6);
        }
        else
        {
            _name = name;
        }
        return _name;
    }
    /// <summary>
    /// 复制item类
    /// </summary>
    /// <param name="itemObjList">项所储存的变量</param>
    /// <param name="gridTrans">项所在的layout</param>
    /// <param name="nowItemAmount">当前要显示的项次数</param>
    /// <param name="itemPrefab">项的preifab文件赋值变量</param>
    public void CloneItem(List<GameObject> itemObjList, Transform gridTrans, int nowItemAmount, GameObject itemPrefab)
    {
        // The grid only ever grows: the gap between its current child count and nowItemAmount is
        // filled with new prefab instances. Extra children are never removed or hidden.
        int itemCountInGrid = gridTrans.childCount;

        // Example: 3 children and an amount of 5 create 2 items, appended to itemObjList. The list
        // lines up with the grid's children only if it already held one entry per existing child.
        if (nowItemAmount > itemCountInGrid)
        {
            for (int i = itemCountInGrid; i < nowItemAmount; i++)
            {
                GameObject _tempData = GameObject.Instantiate(itemPrefab);
                // SetParent keeps the world transform by default, so the local rotation and scale
                // are reset afterwards; the local position is left as it comes out.
                _tempData.transform.SetParent(gridTrans);
                _tempData.transform.localEulerAngles = Vector3.zero;
                _tempData.transform.localScale = Vector3.one;
                _tempData.transform.SetAsLastSibling();
                itemObjList.Add(_tempData);
            }
        }
    }
    /// <summary>
    /// 复制item类的重载:不用储存变量
    /// </summary>
    /// <param name="comList">项所储存的组件</param>
    /// <param name="gridTrans">项所在的layout</param>
    /// <param name="nowItemAmount">当前要显示的项次数</param>
    /// <param name="itemPrefab">项的preifab文件赋值变量</param>
    public void CloneItem<T>(List<T> comList, Transform gridTrans, int nowItemAmount, GameObject itemPrefab)
    {
        int itemCountInGrid = gridTrans.childCount;

        if (nowItemAmount > itemCountInGrid)
        {
            for (int i = itemCountInGrid; i < nowItemAmount; i++)
            {
                GameObject _tempData = GameObject.Instantiate(itemPrefab);
                _tempData.transform.SetParent(gridTrans);
                _tempData.transform.localEulerAngles = Vector3.zero;
                _tempData.transform.localScale = Vector3.one;
                _tempData.transform.SetAsLastSibling();
                // Same growth rule as the other overload, but it stores GetComponent<T>() of each
                // new item instead of the GameObject.
                comList.Add(_tempData.GetComponent<T>());
            }
        }
    }
    /// <summary>
    /// 获取鼠标点在海面上的3D坐标
    /// </summary>
    public bool GetClickedSea3DPos(Camera usedCamera, Vector2 inputPos, VectorXZ mapSize, VectorXZ mapCenterPos, ref Vector3 targetPos)
    {
        // The screen point is unprojected at the near and far clip distances, giving two world
        // points on the view ray. The ray is then cut by the horizontal plane at the current ocean
        // waveHeight.
        Vector3 mousePosFront = new Vector3(inputPos.x, inputPos.y, usedCamera.nearClipPlane);
        Vector3 mousePosBack = new Vector3(inputPos.x, inputPos.y, usedCamera.farClipPlane);
        Vector3 v3 = usedCamera.ScreenToWorldPoint(mousePosFront);
        Vector3 v4 = usedCamera.ScreenToWorldPoint(mousePosBack);
        float _waveHeight = OceanControlSystem.waveHeight;
        // A ray with almost no vertical change never reaches the sea plane. Like every rejection
        // below, it shows message 5765 and leaves targetPos unchanged.
        if (Mathf.Abs(v3.y - v4.y) < 0.001f)
        {
            ErrorMessage.Instance.SetErrorMsg(5765);
            return false;
        }
        // Linear interpolation to y = waveHeight. Example: v3 = (0, 10, 0), v4 = (100, -90, 0) and
        // height 0 give x = (0*90 - 100*(-10)) / 100 = 10, a tenth of the way from v3 to v4.
        float xValue = (v3.x * (_waveHeight - v4.y) - v4.x * (_waveHeight - v3.y)) / (v3.y - v4.y);
        float zValue = (v3.z * (_waveHeight - v4.y) - v4.z * (_waveHeight - v3.y)) / (v3.y - v4.y);
        Vector3 _targetPos = new Vector3(xValue, _waveHeight, zValue);
        // The hit must lie inside the axis-aligned map rectangle centered on mapCenterPos with
        // size mapSize on X and Z; the edges count as inside.
        if (xValue < mapCenterPos.x - mapSize.x / 2.0f ||
            xValue > mapCenterPos.x + mapSize.x / 2.0f ||
            zValue < mapCenterPos.z - mapSize.z / 2.0f ||
            zValue > mapCenterPos.z + mapSize.z / 2.0f)
        {
            ErrorMessage.Instance.SetErrorMsg(5765);
            return false;
        }
        // A point with screen-space z near or below 0 lies behind the camera, so the plane was hit
        // on the wrong side and the point is rejected.
        Vector3 tempScenmePos = usedCamera.WorldToScreenPoint(_targetPos);
        if (tempScenmePos.z < 0.00001f)
        {
            ErrorMessage.Instance.SetErrorMsg(5765);
            Debug.LogError(tempScenmePos);
            return false;
        }

        targetPos = _targetPos;
        return true;
    }
    /// <summary>
    /// 获得射线点击的物体
    /// </summary>
    public GameObject GetClickedObj()
    {
        // The UI raycast uses the mouse position on the Windows editor and player, and touch 0
        // everywhere else.
        PointerEventData pointerEventData = new PointerEventData(EventSystem.current);
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            pointerEventData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }
        else
        {
            // Off Windows at least one touch must be active, because GetTouch(0) throws when there
            // are none.
            pointerEventData.position = new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y);
        }

        //射线检测场景中的ui
        List<RaycastResult> uiRaycastResultCache = new List<RaycastResult>();
        EventSystem.current.RaycastAll(pointerEventData, uiRaycastResultCache);

        // The first entry of the EventSystem raycast results is returned; null means no UI element
        // was under the pointer.
        if (uiRaycastResultCache.Count > 0)
        {
            return uiRaycastResultCache[0].gameObject;
        }
        return null;
    }
    /// <summary>
    /// 销毁所有子对象
    /// </summary>
    public void DestroyAllChild(Transform parentTrans)
    {
        int childCount = parentTrans.childCount;
        // Children are removed from the last index down, because DestroyImmediate takes a child
        // out of the hierarchy at once and going forward would skip every second child.
        for (int i = childCount - 1; i >= 0; i--)
        {
            UnityEngine.Object.DestroyImmediate(parentTrans.GetChild(i).gameObject);
        }

    }
    /// <summary>
    /// 平面XZ坐标,欧拉距离是否在区域内
    /// </summary>
    public static bool CheckInRange2D(Vector3 posA, Vector3 posB, float r)
    {
        //比较的是距离的平方
        return (posB.x - posA.x) * (posB.x - posA.x) + (posB.z - posA.z) * (posB.z - posA.z)
            <= r * r;
    }
    /// <summary>
    /// 平面XZ坐标,欧拉距离是否在区域内
    /// </summary>
    public static float Range2DWithRate(Vector3 posA, Vector3 posB, float r)
    {
        //比较的是距离的平方
        return ((posB.x - posA.x) * (posB.x - posA.x) + (posB.z - posA.z) * (posB.z - posA.z)) / (r * r);
    }
    /// <summary>
    /// 进行视距计算
    /// </summary>
    public static float ConcealSightRangeCalculation(float o_sightRange, float o_absSight, float t_conceal)
    {
        // Concealment scales sight by clamp01(1.5 - conceal), floored at the absolute sight range,
        // and the result is multiplied by DistanceRate. Example: range 10, conceal 0.8 and
        // absSight 5 give max(7, 5) = 7 before the rate. Conceal of 0.5 or less keeps the full
        // range, and 1.5 or more leaves only absSight.
        return Mathf.Max(o_sightRange * Mathf.Clamp01(1.5f - t_conceal), o_absSight) * Wars_Values.DistanceRate;
    }
    /// <summary>
    /// 获取目标的偏向角（正为与自己船头方向偏右，负为与自己船头方向偏左）
    /// </summary>
    public static float GetTargetAnlge(Vector3 from, Vector3 to)
    {
        Vector3 dif = to - from;
        // Atan2(x, z) measures from world +Z toward +X in degrees within (-180, 180], so (1, 0, 1)
        // gives 45 and (-1, 0, 0) gives -90. The angle is taken against world +Z; the ship's own
        // heading is not part of it.
        return Mathf.Atan2(dif.x, dif.z) * Mathf.Rad2Deg; //射击目标的偏向角
    }
    public Dictionary<int, Vector3> GetPlayerNearbyPlanesPostion(float distance)
    {
        // Null means no player, no scene manager or no squads at all. An empty dictionary means
        // squads exist but none are near and audible.
        if (NFLSceneManager.player == null)
            return null;

        if (Wars_SceneManage._ins == null)
            return null;

        if (Wars_SceneManage._ins.AllPlaneSquadList.Count == 0)
        {
            return null;
        }
        // Keys are indexes into AllPlaneSquadList and values are the squad positions at the time
        // of the call.
        Dictionary<int, Vector3> planeIndexList = new Dictionary<int, Vector3>(0);
        for (int i = 0; i < Wars_SceneManage._ins.AllPlaneSquadList.Count; i++)
        {
            if (Wars_SceneManage._ins.AllPlaneSquadList[i] == null)
            {
                continue;
            }
            // Squads whose shipValue is sunk are skipped, as are null entries and squads whose
            // move type needs no flight audio.
            if (Wars_SceneManage._ins.AllPlaneSquadList[i].shipValue.sunk)
            {
                continue;
            }
            //正在移动中或传送中
            if (IsNeedPlayPlaneAudio(Wars_SceneManage._ins.AllPlaneSquadList[i].m_CurrentMoveType))
            {
                Vector3 posDif = Wars_SceneManage._ins.AllPlaneSquadList[i].transform.position - NFLSceneManager.player.transform.position;
                // Squared 3D distance is compared with distance squared, avoiding a square root.
                // Height counts, and a squad exactly at the distance is excluded.
                if (posDif.x * posDif.x + posDif.y * posDif.y + posDif.z * posDif.z < distance * distance)
                {
                    planeIndexList.Add(i, Wars_SceneManage._ins.AllPlaneSquadList[i].transform.position);
                }
            }
        }
        return planeIndexList;
    }
    /// <summary>
    /// 判断该行为下是否需要播放飞行音效
    /// </summary>
    private bool IsNeedPlayPlaneAudio(NFL_PlaneSquad.MoveType type)
    {
        // True for every state from waiting for takeoff through landing requests. FinishLanding,
        // Elimated, OutOfFuel, SyncObject and any value not listed return false.
        switch (type)
        {
            case NFL_PlaneSquad.MoveType.FinishLanding:
                return false;
            case NFL_PlaneSquad.MoveType.WaitForTakeOff:
            case NFL_PlaneSquad.MoveType.ReadyToTakeoff:
            case NFL_PlaneSquad.MoveType.MainPlaneTakeoff:
            case NFL_PlaneSquad.MoveType.Takeoff:
            case NFL_PlaneSquad.MoveType.Circling:
            case NFL_PlaneSquad.MoveType.MoveToPosition:
            case NFL_PlaneSquad.MoveType.EscortTarget:
            case NFL_PlaneSquad.MoveType.BombingPosition:
            case NFL_PlaneSquad.MoveType.BombingTarget:
            case NFL_PlaneSquad.MoveType.TorpedoPosition:
            case NFL_PlaneSquad.MoveType.TorpedoTarget:
            case NFL_PlaneSquad.MoveType.AirToAirAttack:
            case NFL_PlaneSquad.MoveType.ReturningToBase:
            case NFL_PlaneSquad.MoveType.Landing:
            case NFL_PlaneSquad.MoveType.MainPlaneLanding:
            case NFL_PlaneSquad.MoveType.RequestLanded:
                return true;
            case NFL_PlaneSquad.MoveType.Elimated:
            case NFL_PlaneSquad.MoveType.OutOfFuel:
            case NFL_PlaneSquad.MoveType.SyncObject:
                return false;
        }
        return false;
    }
    public void _getTargetCameraPos(int weaponSets, ref Vector3 pos, ref Vector3 euler, ref Transform parentTrans, ref Vector3 lookPos)
    {
        // This computes the same camera pose as SetCamWhenLookWeapon but only returns it through
        // the ref parameters, without moving any camera.
        Wars_ShipLocalValue phantomPair = Instance.GetCurShipLocalValue();
        Wars_GlobalGunData curChooseGunData = Instance.GetCurSetsWeaponData(weaponSets);
        Wars_ObjectData.GunPos gunSet = phantomPair.shipData.gunSets[weaponSets];
        // parentTrans receives the gun mount transform, while the parent position below is the
        // ship position plus the mount's localPosition.
        parentTrans = phantomPair.shipElements.gunPos[weaponSets];
        Vector3 camParentPos = phantomPair.transform.position + parentTrans.localPosition;
        // The parent yaw is camParentAngleY minus the mount's world yaw, the same angle
        // SetCamWhenLookWeapon assigns to the camera parent.
        Quaternion camParentRot = Quaternion.Euler(new Vector3(0, gunSet.camParentAngleY - parentTrans.eulerAngles.y, 0));
        // The camera offset is turned by the parent rotation as a child's local position would be,
        // with no scale applied. Example: yaw 90 turns (0, 5, -10) into (-10, 5, 0).
        pos = camParentPos + camParentRot * new Vector3(0, gunSet.camLocalPosY, gunSet.camLocalPosZ);
        // The look point is the parent position raised by camLookPointY, or not raised when the
        // slot is empty and the gun data is null.
        lookPos = camParentPos + new Vector3(0, (null == curChooseGunData ? 0.0f : curChooseGunData.camLookPointY), 0);
        // The Euler angles come from a LookRotation along the line from the camera position to the
        // look point, with world up.
        euler = Quaternion.LookRotation(lookPos - pos).eulerAngles;
    }
}
