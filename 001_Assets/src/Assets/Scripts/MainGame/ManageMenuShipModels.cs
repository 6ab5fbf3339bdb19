/*
 * Loads, caches and shows 3D ship models for menu screens, using two separate caches that share
 * the single "currently shown" object in lastDisplayShip. DisplayDockShip works per dock slot. It
 * reads the player's ship and gun IDs, keeps at most five loaded models in _ships, and evicts them
 * in load order through _loadedDock. It mounts guns through LoadGunModelOnShip and paints the
 * model through Call_SetCoating. DisplayShipClass builds class previews with default guns, keeps
 * at most three in displayedShipClass, and evicts the least recently shown through _displayOrder.
 * Both paths record a model's original materials into the Wars_Values default-coating dictionaries
 * on first load, and the restore methods (SetDefaultCoating, SetDefaultGunCoating,
 * SetOneGunCoating) read them back, so a class must have been loaded once before its defaults can
 * be restored.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class ManageMenuShipModels {
  /// <summary>
  /// The object most recently shown by either display method. Each method hides it before showing
  /// another, and AnyShipDisplaying reads it.
  /// </summary>
  private GameObject lastDisplayShip;
  [SerializeField]
  private SHIPMODELDATA[] _ships = new SHIPMODELDATA[100];
  [SerializeField]
  private List<int> _loadedDock = new List<int>();
  /// <summary>
  /// Cap on loaded dock models. Loading a new model when five are already loaded destroys the
  /// earliest-loaded one first.
  /// </summary>
  private int MaxShowShipsAmount = 5;
  /// <summary>
  /// Cap on cached class previews. Adding a fourth destroys the least recently shown one.
  /// </summary>
  private int MaxTechtreeShowShipsAmount = 3;
  /// <summary>
  /// Dock ID of the dock ship shown last, or -1 before any dock ship was shown. DisplayShipClass
  /// does not change it.
  /// </summary>
  private int _lastDisplay = -1;
  

  /// <summary>
  /// Cached preview models keyed by ship class. These are kept apart from the dock cache in _ships.
  /// </summary>
  Dictionary<int, Wars_ShipLocalValue> displayedShipClass = new Dictionary<int, Wars_ShipLocalValue>();
  /// <summary>
  /// Ship classes in the order they were last shown. Index 0 is the least recent and the next to be
  /// evicted.
  /// </summary>
  List<int> _displayOrder = new List<int>();
  


  /// <summary>
  /// Pre-creates every slot, so each starts with shipClass -1 and gun arrays filled with -1.
  /// </summary>
  public ManageMenuShipModels() {
    for (int i = 0; i < _ships.Length; ++i) {
      _ships[i] = new SHIPMODELDATA();
    }
  }

  /// <summary>
  /// Shows the ship in a dock slot and returns its Wars_ShipLocalValue. It returns null when the
  /// class or dock is out of range, or when the dock holds no ship (class -1). A cached model is
  /// reused only while the dock's class stays the same. Otherwise the model is reloaded, its guns
  /// are mounted and it is set floating. Either way the coating is applied again, so a changed
  /// ShipCoatingID takes effect even on a reused model.
  /// </summary>
  public Wars_ShipLocalValue DisplayDockShip(int dockID, Vector3 position, int ShipCoatingID = 0,  int ShipFlagID = 0) {
    // Class and gun IDs come from the player's ship data for this dock. Guns are copied in slot
    // order, so _guns[i] belongs to gun set i.
    int shipClass = Wars_Values.p_data.p_ships[dockID].shipClass;    
    int[] _guns = new int[Wars_Values.p_data.p_ships[dockID].guns.Length];
    for(int i = 0; i < Wars_Values.p_data.p_ships[dockID].guns.Length; i++){
      _guns[i] = Wars_Values.p_data.p_ships[dockID].guns[i].gunID;
    }

    // -1 passes this check on purpose. It marks an empty dock, handled further down by clearing
    // the slot and returning null.
    if(shipClass < -1 || shipClass >= Wars_Values.CheckShipInfoLength()) {
      Debug.Log("ShipClass index out of range , given ShipClass : " + shipClass);
      return null;
    }

    if(dockID < 0 || dockID >= _ships.LongLength) {
      Debug.Log("dockID  index out of range , given dockID  : " + dockID);
      return null;
    }
    // These stay at zero when nothing was shown before. A newly shown inactive model then appears
    // at the origin.
    Vector3 lastPos = Vector3.zero;
    Vector3 lastAngle = Vector3.zero;

    if (lastDisplayShip != null) {
      lastPos = lastDisplayShip.transform.position;
      lastAngle = lastDisplayShip.transform.eulerAngles;
      lastDisplayShip.SetActive(false);
    }
    // Hides the previous dock model by its slot as well. This covers the case where
    // lastDisplayShip was later pointed at a class preview.
    if (_lastDisplay != -1 && _ships[_lastDisplay].shipModel != null) {
      _ships[_lastDisplay].shipModel.SetActive(false);
    }

    // Drops the cached model when the slot was empty but still held a model, or when the dock's
    // class changed. For example, a slot cached as class 4 and now showing class 7 is destroyed
    // and reloaded, while class 4 again keeps its model.
    if ((_ships[dockID].shipClass == -1 && _ships[dockID].shipModel != null) ||
      (_ships[dockID].shipClass != -1 && _ships[dockID].shipClass != shipClass && _ships[dockID].shipModel != null)) {
      GameObject.Destroy(_ships[dockID].shipModel);
      _ships[dockID].shipModel = null;
      Resources.UnloadUnusedAssets();
    }

    // A dock that became empty leaves the eviction list, so it no longer counts toward the
    // five-model cap.
    if (_ships[dockID].shipClass != -1 && shipClass == -1 && _loadedDock.Contains(dockID)) {
      _loadedDock.Remove(dockID);
    }
    // The class is recorded before the empty-dock return, so a later call sees the slot as empty.
    _ships[dockID].shipClass = shipClass;
    

    // For an empty dock the previous ship has already been hidden, so nothing is shown.
    if (shipClass == -1) {
      return null;
    }
    Wars_ShipLocalValue _lv = null;
    if (_ships[dockID].shipModel == null) {
      // Eviction example: with docks 3, 8, 1, 6, 9 loaded, loading dock 2 destroys dock 3's model
      // and leaves 8, 1, 6, 9, 2. The evicted slot keeps its shipClass but has a null model, so
      // showing it again takes this load branch.
      if (_loadedDock.Count >= MaxShowShipsAmount) {
        GameObject.Destroy(_ships[_loadedDock[0]].shipModel);
        _ships[_loadedDock[0]].shipModel = null;
        Resources.UnloadUnusedAssets();
        _loadedDock.RemoveAt(0);
      }
      _ships[dockID].shipModel = Wars_Values.ab_handler.LoadObject(LoadAssetType.objects, Wars_Values.ShipInfo(shipClass).objectPath) as GameObject;
      // The three material groups are recorded per class only on the first load. They are captured
      // before Call_SetCoating repaints the model at the end of this branch, so SetDefaultCoating
      // can later restore the prefab's own materials.
      ShipElements p_ShipElements = _ships[dockID].shipModel.GetComponent<ShipElements>();
      if (p_ShipElements != null) {
        if (p_ShipElements.ShipRenderers != null && p_ShipElements.ShipRenderers.Length > 0 && !Wars_Values.DefaultCoating.ContainsKey(shipClass)) {
          Material _DefaultCoating = p_ShipElements.ShipRenderers[0].sharedMaterial;
          Wars_Values.DefaultCoating.Add(shipClass, _DefaultCoating);
        }
        if (p_ShipElements.FSC_Renderers != null && p_ShipElements.FSC_Renderers.Length > 0 && !Wars_Values.DefaultCoatingFSC.ContainsKey(shipClass)) {
          Material _DefaultCoating = p_ShipElements.FSC_Renderers[0].sharedMaterial;
          Wars_Values.DefaultCoatingFSC.Add(shipClass, _DefaultCoating);
        }
        if (p_ShipElements.Details_Renderers != null && p_ShipElements.Details_Renderers.Length > 0 && !Wars_Values.DefaultCoatingDetail.ContainsKey(shipClass)) {
          Material _DefaultCoating = p_ShipElements.Details_Renderers[0].sharedMaterial;
          Wars_Values.DefaultCoatingDetail.Add(shipClass, _DefaultCoating);
        }
      }

      // A prefab without a Wars_ShipLocalValue gets one added here and linked to its ShipElements.
      // The lines below rely on shipElements being set.
      _lv = _ships[dockID].shipModel.GetComponent<Wars_ShipLocalValue>();
      if (_lv == null) {
        _lv = _ships[dockID].shipModel.AddComponent<Wars_ShipLocalValue>();
        _lv.shipElements = _ships[dockID].shipModel.GetComponent<ShipElements>();


      }
      _lv.shipElements.clickBox.enabled = false;

      _lv.ApplyLocalValue(Wars_Values.ShipInfo(shipClass), 0, 0, null, false);

      // Steam and surface parts are hidden on menu models.
      if(_lv.shipElements.shipSteam != null)
      {
        for(int i = 0; i < _lv.shipElements.shipSteam.Length;i++)
        {
          _lv.shipElements.shipSteam[i].gameObject.SetActive(false);
        }
      }
      if(_lv.shipElements.surfacePartS!=null)
      {
        for(int i = 0; i < _lv.shipElements.surfacePartS.Length;i++)
        {
          _lv.shipElements.surfacePartS[i].gameObject.SetActive(false);
        }
      }
      // Mounts one gun per gun set of the class, using the player's gun ID at the same index. The
      // player's gun array therefore needs at least as many entries as the class has gun sets.
      if (_guns != null) {
        for (int i = 0; i < Wars_Values.ShipInfo(_ships[dockID].shipClass).gunSets.Length; ++i) {
          LoadGunModelOnShip(dockID, _guns[i], i);
        }
      }

      // The floating component is added only on a fresh load, so a reused model is never given a
      // second one.
      var _SelfFloatingShips = _lv.gameObject.AddComponent<SelfFloatingShips>();
      _SelfFloatingShips.StartShipFloating(_lv);
      _loadedDock.Add(dockID);
      Call_SetCoating(p_ShipElements, _lv, ShipCoatingID, dockID);
     
     
                
    }else{
      // Reused model: only the coating is reapplied. Guns and floating stay as they were.
      _lv = _ships[dockID].shipModel.GetComponent<Wars_ShipLocalValue>();
      ShipElements _ShipElements = _ships[dockID].shipModel.GetComponent<ShipElements>();
      Call_SetCoating(_ShipElements, _lv, ShipCoatingID, dockID);
    }

    lastDisplayShip = _lv.gameObject;
    _lastDisplay = dockID;
    // A model hidden by an earlier call comes back at the previous ship's position and rotation,
    // so switching docks keeps the ship in the same place. A model that is already active keeps
    // its own transform.
    if (_ships[_lastDisplay].shipModel.activeSelf == false) {
      _ships[_lastDisplay].shipModel.transform.position = lastPos;
      _ships[_lastDisplay].shipModel.transform.eulerAngles = lastAngle;
      _ships[_lastDisplay].shipModel.SetActive(true);

    }

    return _lv;
  }
  /// <summary>
  /// Paints a dock ship using the WarsAppearance config entries for the ship's objectNum. ID -1
  /// restores the default coating. ID 0 uses the dock's saved camouflage, or the default coating
  /// when that camouflage is -1. Any other ID is looked up directly. Only the first config entry
  /// with a matching AppearanceID is used. Nothing changes when the config list is null, when no
  /// entry matches, or when the ship has no hull renderers.
  /// </summary>
  private void Call_SetCoating(ShipElements m_ShipElements, Wars_ShipLocalValue shipValue, int ShipCoatingID, int dockID){
    int _shipClass = shipValue.shipData.objectNum;
    if (m_ShipElements != null && m_ShipElements.ShipRenderers != null && m_ShipElements.ShipRenderers.Length > 0) {
      int _shipcoatingid = ShipCoatingID;
      List<NorneDor.WarsAppearanceCfg> _tempWarsAppearanceCfg = null;
      _tempWarsAppearanceCfg = NorneDor.CfgMgr.Instance.GetFromMultipleDic<NorneDor.WarsAppearanceCfg>(NorneDor.CfgType.WarsAppearance, _shipClass);
      
      if (_tempWarsAppearanceCfg != null) {
        if(_shipcoatingid != -1){
          if(_shipcoatingid == 0){
            if (Wars_Values.p_data.p_ships[dockID].camouflage != -1) {
              for (int i = 0; i < _tempWarsAppearanceCfg.Count; i++) {
                if (_tempWarsAppearanceCfg[i].AppearanceID == Wars_Values.p_data.p_ships[dockID].camouflage) {
                  // The hull material goes onto every hull renderer. Detail and FCS materials are
                  // applied only when their path is not the literal string "null" and the ship has
                  // renderers in that group, so otherwise those groups keep their current
                  // material.
                  Material _coatingMaterial = Wars_Values.ab_handler.LoadObject(LoadAssetType.effects, _tempWarsAppearanceCfg[i].AppearancePath) as Material;
                  for (int j = 0; j < m_ShipElements.ShipRenderers.Length; j++) {
                    if (m_ShipElements.ShipRenderers[j] != null) {
                      m_ShipElements.ShipRenderers[j].sharedMaterial = _coatingMaterial;
                    }
                  }
                  if (!_tempWarsAppearanceCfg[i].DetailsPath.Equals("null") && m_ShipElements.Details_Renderers != null && m_ShipElements.Details_Renderers.Length > 0) {
                    _coatingMaterial = Wars_Values.ab_handler.LoadObject(LoadAssetType.effects, _tempWarsAppearanceCfg[i].DetailsPath) as Material;
                    for (int j = 0; j < m_ShipElements.Details_Renderers.Length; j++) {
                      if (m_ShipElements.Details_Renderers[j] != null) {
                        m_ShipElements.Details_Renderers[j].sharedMaterial = _coatingMaterial;
                      }
                    }
                  }
                  if (!_tempWarsAppearanceCfg[i].FCSpath.Equals("null") && m_ShipElements.FSC_Renderers != null && m_ShipElements.FSC_Renderers.Length > 0) {
                    _coatingMaterial = Wars_Values.ab_handler.LoadObject(LoadAssetType.effects, _tempWarsAppearanceCfg[i].FCSpath) as Material;
                    for (int j = 0; j < m_ShipElements.FSC_Renderers.Length; j++) {
                      if (m_ShipElements.FSC_Renderers[j] != null) {
                        m_ShipElements.FSC_Renderers[j].sharedMaterial = _coatingMaterial;
                      }
                    }
                  }
                  // Guns are painted with the same camouflage ID, so hull and guns match.
                  Call_SetCoatingGunLocal(shipValue, Wars_Values.p_data.p_ships[dockID].camouflage);
                  break;
                }
              }
            }else{
              SetDefaultCoating(m_ShipElements, shipValue);
            }
          }else{
            // An explicit coating ID bypasses the saved camouflage. The same hull, detail and FCS
            // steps follow.
            for (int i = 0; i < _tempWarsAppearanceCfg.Count; i++) {
              if (_tempWarsAppearanceCfg[i].AppearanceID == _shipcoatingid) {
                Material _coatingMaterial = Wars_Values.ab_handler.LoadObject(LoadAssetType.effects, _tempWarsAppearanceCfg[i].AppearancePath) as Material;
                for (int j = 0; j < m_ShipElements.ShipRenderers.Length; j++) {
                  if (m_ShipElements.ShipRenderers[j] != null) {
                    m_ShipElements.ShipRenderers[j].sharedMaterial = _coatingMaterial;
                  }
                }
                if (!_tempWarsAppearanceCfg[i].DetailsPath.Equals("null") && m_ShipElements.Details_Renderers != null && m_ShipElements.Details_Renderers.Length > 0) {
                  _coatingMaterial = Wars_Values.ab_handler.LoadObject(LoadAssetType.effects, _tempWarsAppearanceCfg[i].DetailsPath) as Material;
                  for (int j = 0; j < m_ShipElements.Details_Renderers.Length; j++) {
                    if (m_ShipElements.Details_Renderers[j] != null) {
                      m_ShipElements.Details_Renderers[j].sharedMaterial = _coatingMaterial;
                    }
                  }
                }
                if (!_tempWarsAppearanceCfg[i].FCSpath.Equals("null") && m_ShipElements.FSC_Renderers != null && m_ShipElements.FSC_Renderers.Length > 0) {
                  _coatingMaterial = Wars_Values.ab_handler.LoadObject(LoadAssetType.effects, _tempWarsAppearanceCfg[i].FCSpath) as Material;
                  for (int j = 0; j < m_ShipElements.FSC_Renderers.Length; j++) {
                    if (m_ShipElements.FSC_Renderers[j] != null) {
                      m_ShipElements.FSC_Renderers[j].sharedMaterial = _coatingMaterial;
                    }
                  }
                }
                Call_SetCoatingGunLocal(shipValue, _shipcoatingid);
                break;
              }
            }
          }
        }else{
          SetDefaultCoating(m_ShipElements, shipValue);
        }
      }
    }
  }
  /// <summary>
  /// Restores the materials recorded on first load, keyed by the ship's objectNum. The hull lookup
  /// has no ContainsKey guard, so it requires the DefaultCoating entry that the load paths add
  /// whenever the model has hull renderers. Detail and FCS groups are skipped when no default was
  /// recorded.
  /// </summary>
  private void SetDefaultCoating(ShipElements m_ShipElements,Wars_ShipLocalValue shipValue){
    if (m_ShipElements.ShipRenderers != null && m_ShipElements.ShipRenderers.Length > 0) {
      for (int j = 0; j < m_ShipElements.ShipRenderers.Length; j++) {
        if (m_ShipElements.ShipRenderers[j] != null) {
          m_ShipElements.ShipRenderers[j].sharedMaterial = Wars_Values.DefaultCoating[shipValue.shipData.objectNum];
        }
      }
    }
    if(m_ShipElements.Details_Renderers != null && m_ShipElements.Details_Renderers.Length > 0 && Wars_Values.DefaultCoatingDetail.ContainsKey(shipValue.shipData.objectNum)){
      for (int j = 0; j < m_ShipElements.Details_Renderers.Length; j++) {
        if (m_ShipElements.Details_Renderers[j] != null) {
          m_ShipElements.Details_Renderers[j].sharedMaterial = Wars_Values.DefaultCoatingDetail[shipValue.shipData.objectNum];
        }
      }
    }

    if (m_ShipElements.FSC_Renderers != null && m_ShipElements.FSC_Renderers.Length > 0 && Wars_Values.DefaultCoatingFSC.ContainsKey(shipValue.shipData.objectNum)) {
      for (int j = 0; j < m_ShipElements.FSC_Renderers.Length; j++) {
        if (m_ShipElements.FSC_Renderers[j] != null) {
          m_ShipElements.FSC_Renderers[j].sharedMaterial = Wars_Values.DefaultCoatingFSC[shipValue.shipData.objectNum];
        }
      }
    }
    // Guns are restored as well, so a default-coated ship never keeps camouflaged guns.
    SetDefaultGunCoating(shipValue);
  }
  /// <summary>
  /// Mounts gun gunID on gun set setID of a loaded dock ship. gunID -1 removes the gun, and setID
  /// -1 or any out-of-range set returns without changes. A mount that already holds a model of the
  /// same gun ID is left as it is, including its coating.
  /// </summary>
  public void LoadGunModelOnShip(int dockID, int gunID, int setID) {


    if (_ships[dockID].shipModel == null) {
      Debug.Log("Ship Object has not been Instantiated , Error");
      return;
    }
    if (dockID < 0 || dockID >= _ships.LongLength) {
      Debug.Log("dockID  index out of range , given dockID  : " + dockID);
      return;
    }
    // The upper bound comes from the class's gun-set count, not the 35-entry slot arrays.
    if(setID < -1 || setID >= Wars_Values.ShipInfo(_ships[dockID].shipClass).gunSets.Length){
      return;
    }
    if(setID == -1)
    {
      return;
    }
    if (gunID < -1 || gunID >= Wars_Values.CheckGunInfoLength()) {
      Debug.Log("GunType  index out of range , given GunType  : " + gunID);
      return;
    }
    
    
    // Same replacement rule as the ship model. An empty or changed gun type destroys the old gun
    // model and clears the ship's gunMounted entry for that set.
    if ((_ships[dockID].gunType[setID] == -1 && _ships[dockID].gunModels[setID] != null) ||
      (_ships[dockID].gunType[setID] != -1 && _ships[dockID].gunType[setID] != gunID && _ships[dockID].gunModels[setID] != null)) {
      _ships[dockID].shipModel.GetComponent<Wars_ShipLocalValue>().gunMounted[setID] = null;
      GameObject.Destroy(_ships[dockID].gunModels[setID]);
      _ships[dockID].gunModels[setID] = null;
      Resources.UnloadUnusedAssets();
    }
    // Recorded before the -1 return, so a removed gun leaves the set marked empty.
    _ships[dockID].gunType[setID] = gunID;
    if (gunID == -1) {
      return;
    }
    if (_ships[dockID].gunModels[setID] == null) {
      _ships[dockID].gunModels[setID] = Wars_Values.ab_handler.LoadObject(LoadAssetType.objects, Wars_Values.GunInfo(gunID).objectPath) as GameObject;
      Wars_ShipLocalValue p_shipLocalValue = _ships[dockID].shipModel.GetComponent<Wars_ShipLocalValue>();
      // The gun is attached to the ship's mount point for this set at zero local offset. It is
      // rotated about the Y axis by the set's default angle only after ApplyGunData has run.
      _ships[dockID].gunModels[setID].transform.parent = p_shipLocalValue.shipElements.gunPos[setID];
      _ships[dockID].gunModels[setID].transform.localPosition = Vector3.zero;



      _ships[dockID].shipModel.GetComponent<Wars_ShipLocalValue>().gunMounted[setID] = _ships[dockID].gunModels[setID].AddComponent<Wars_LocalGunData>();
      _ships[dockID].shipModel.GetComponent<Wars_ShipLocalValue>().gunMounted[setID].gunData = Wars_Values.GunInfo(gunID);
      _ships[dockID].gunModels[setID].GetComponent<Wars_ApplyData>().ApplyGunData(_ships[dockID].gunModels[setID].transform);
      
      _ships[dockID].gunModels[setID].transform.localEulerAngles = new Vector3(0,  Wars_Values.ShipInfo(_ships[dockID].shipClass).gunSets[setID].defaultAngle  , 0);
      // Sets whose config has no ear remove the gun's ear object.
      if (!Wars_Values.ShipInfo(_ships[dockID].shipClass).gunSets[setID].hasEar && _ships[dockID].gunModels[setID].GetComponent<Wars_LocalGunData>().data.gunEar != null) {
        GameObject.Destroy(_ships[dockID].gunModels[setID].GetComponent<Wars_LocalGunData>().data.gunEar.gameObject);
      }

      // Records the gun's first renderer material as the default for this class and set. Unlike
      // the ship defaults, an existing entry is overwritten on every load, so the last mounted
      // gun's material wins.
      if(!Wars_Values.DefaultGunCoating.ContainsKey(_ships[dockID].shipClass)){
        Dictionary<int, Material> _gunCoatings = new Dictionary<int, Material>();
        Wars_LocalGunData _LocalGunData = _ships[dockID].gunModels[setID].GetComponent<Wars_LocalGunData>();
        if (_LocalGunData != null && _LocalGunData.data.GunRenders.Length > 0) {
          _gunCoatings.Add(setID, _LocalGunData.data.GunRenders[0].sharedMaterial);
        }
        Wars_Values.DefaultGunCoating.Add(_ships[dockID].shipClass,_gunCoatings);
      }else{
        Dictionary<int, Material> _gunCoatings = Wars_Values.DefaultGunCoating[_ships[dockID].shipClass];
         Wars_LocalGunData _LocalGunData = _ships[dockID].gunModels[setID].GetComponent<Wars_LocalGunData>();
        if (_LocalGunData != null && _LocalGunData.data.GunRenders.Length > 0) {
          if(_gunCoatings.ContainsKey(setID)){
            _gunCoatings[setID] = _LocalGunData.data.GunRenders[0].sharedMaterial;
          }else{
            _gunCoatings.Add(setID, _LocalGunData.data.GunRenders[0].sharedMaterial);
          }
          
        }
      }
      // A new gun immediately takes the dock's saved camouflage, resolved per set by
      // SetOneGunCoating.
      SetOneGunCoating(_ships[dockID].gunModels[setID].GetComponent<Wars_LocalGunData>(), _ships[dockID].shipClass, Wars_Values.p_data.p_ships[dockID].camouflage, setID);

    
    }

  }
  /// <summary>
  /// Shows a class preview at the world origin.
  /// </summary>
  public Wars_ShipLocalValue DisplayShipClass(int shipClass, int ShipCoatingID) {
    return DisplayShipClass(shipClass, Vector3.zero, ShipCoatingID);
  }
  /// <summary>
  /// Destroys every cached preview at once and empties both the cache and its order list, so the
  /// next DisplayShipClass call reloads from assets. If lastDisplayShip was a preview, Unity then
  /// treats it as null.
  /// </summary>
  public void DestroyShipClass()
  {
    List<Wars_ShipLocalValue> shipsLocalToDestroy = new List<Wars_ShipLocalValue>();
    foreach(var key in displayedShipClass.Keys)
    {
      shipsLocalToDestroy.Add(displayedShipClass[key]);
    }
    for(int i = 0 ; i < shipsLocalToDestroy.Count;i++)
    {
      if(shipsLocalToDestroy[i]!=null)
      GameObject.DestroyImmediate(shipsLocalToDestroy[i].gameObject);
    }
    displayedShipClass.Clear();
    _displayOrder.Clear();

  }
  /// <summary>
  /// Shows a preview of a ship class with its default guns and returns its local value, or null for
  /// an out-of-range class. On a cache miss the model is built, cached and may evict the least
  /// recently shown preview. On a hit it is moved to the back of the order, reactivated and
  /// recoated. A cached model keeps its old position and ignores the position argument.
  /// </summary>
  public Wars_ShipLocalValue DisplayShipClass(int shipClass, Vector3 position, int ShipCoatingID) {
    if (shipClass < -1 || shipClass >= Wars_Values.CheckShipInfoLength()) {
      Debug.Log("ShipClass index out of range , given ShipClass : " + shipClass);
      return null;
    }
    if (lastDisplayShip != null) {
      lastDisplayShip.SetActive(false);
    }
    if (!displayedShipClass.ContainsKey(shipClass)) {
      GameObject shipObj = Wars_Values.ab_handler.LoadObject(LoadAssetType.objects, Wars_Values.ShipInfo(shipClass).objectPath) as GameObject;
      // Kept inactive while guns and components are set up, then activated once the build is
      // complete.
      shipObj.SetActive(false);
      shipObj.transform.position = position;
      Wars_ShipLocalValue _lv = shipObj.GetComponent<Wars_ShipLocalValue>();
      if (_lv == null) {
        _lv = shipObj.AddComponent<Wars_ShipLocalValue>();
        _lv.shipElements = shipObj.GetComponent<ShipElements>();
      }
      _lv.shipElements.clickBox.enabled = false;
      _lv.ApplyLocalValue(Wars_Values.ShipInfo(shipClass), 0, 0, null, false);
      var _SelfFloatingShips = _lv.gameObject.AddComponent<SelfFloatingShips>();
      _SelfFloatingShips.StartShipFloating(_lv);

      if(_lv.shipElements.shipSteam != null)
      {
        for(int i = 0; i < _lv.shipElements.shipSteam.Length;i++)
        {
          _lv.shipElements.shipSteam[i].gameObject.SetActive(false);
        }
      }
      if(_lv.shipElements.surfacePartS!=null)
      {
        for(int i = 0; i < _lv.shipElements.surfacePartS.Length;i++)
        {
          _lv.shipElements.surfacePartS[i].gameObject.SetActive(false);
        }
      }
      for (int i = 0; i < Wars_Values.ShipInfo(shipClass).gunSets.Length; ++i) {
        // Default guns come from the class's first shipData entry, one per gun set. -1 leaves that
        // mount empty.
        int gun = Wars_Values.ShipInfo(shipClass).shipData[0].defaultGunMounted[i];
        if (gun != -1) {
          GameObject gunObj = Wars_Values.ab_handler.LoadObject(LoadAssetType.objects, Wars_Values.GunInfo(gun).objectPath) as GameObject;
          gunObj.transform.parent = _lv.shipElements.gunPos[i];
          gunObj.transform.localPosition = Vector3.zero;
          gunObj.transform.localEulerAngles = new Vector3(0, Wars_Values.ShipInfo(shipClass).gunSets[i].defaultAngle, 0);


          var gunData = gunObj.AddComponent<Wars_LocalGunData>();
          gunData.gunData = Wars_Values.GunInfo(gun);
          gunObj.GetComponent<Wars_ApplyData>().ApplyGunData(gunObj.transform);
          _lv.gunMounted[i] = gunData;
          // Records each gun's first renderer material as the class default for that set. An
          // existing entry is overwritten, in the same way as LoadGunModelOnShip.
          if(!Wars_Values.DefaultGunCoating.ContainsKey(shipClass)){
            Dictionary<int, Material> _gunCoatings = new Dictionary<int, Material>();
            Wars_LocalGunData _LocalGunData = gunData.GetComponent<Wars_LocalGunData>();
            if (_LocalGunData != null && _LocalGunData.data.GunRenders.Length > 0) {
              _gunCoatings.Add(i, _LocalGunData.data.GunRenders[0].sharedMaterial);
            }
            Wars_Values.DefaultGunCoating.Add(shipClass,_gunCoatings);
          }else{
            Dictionary<int, Material> _gunCoatings = Wars_Values.DefaultGunCoating[shipClass];
            Wars_LocalGunData _LocalGunData = gunData.GetComponent<Wars_LocalGunData>();
            if (_LocalGunData != null && _LocalGunData.data.GunRenders.Length > 0) {
              if(_gunCoatings.ContainsKey(i)){
                _gunCoatings[i] = _LocalGunData.data.GunRenders[0].sharedMaterial;
              }else{
                _gunCoatings.Add(i, _LocalGunData.data.GunRenders[0].sharedMaterial);
              }
            }
          }
          if(!Wars_Values.ShipInfo(shipClass).gunSets[i].hasEar && gunObj.GetComponent<Wars_LocalGunData>().data.gunEar != null){
            GameObject.Destroy(gunObj.GetComponent<Wars_LocalGunData>().data.gunEar.gameObject);
          }
        }
      }
      shipObj.SetActive(true);
      // Ship default materials are recorded only for the first load of a class. This happens
      // before Call_SetCoatingLocal below repaints the model.
      if (_lv.shipElements.ShipRenderers != null && _lv.shipElements.ShipRenderers.Length > 0 && !Wars_Values.DefaultCoating.ContainsKey(shipClass)) {
        Material _DefaultCoating = _lv.shipElements.ShipRenderers[0].sharedMaterial;
        Wars_Values.DefaultCoating.Add(shipClass, _DefaultCoating);
      }
      if (_lv.shipElements.FSC_Renderers != null && _lv.shipElements.FSC_Renderers.Length > 0 && !Wars_Values.DefaultCoatingFSC.ContainsKey(shipClass)) {
        Material _DefaultCoating = _lv.shipElements.FSC_Renderers[0].sharedMaterial;
        Wars_Values.DefaultCoatingFSC.Add(shipClass, _DefaultCoating);
      }
      if (_lv.shipElements.Details_Renderers != null && _lv.shipElements.Details_Renderers.Length > 0 && !Wars_Values.DefaultCoatingDetail.ContainsKey(shipClass)) {
        Material _DefaultCoating = _lv.shipElements.Details_Renderers[0].sharedMaterial;
        Wars_Values.DefaultCoatingDetail.Add(shipClass, _DefaultCoating);
      }
      displayedShipClass.Add(shipClass, _lv);
      _displayOrder.Add(shipClass);
      // Eviction example: with classes 5, 9, 2 cached, showing 7 makes the count 4, which is more
      // than 3. Class 5 is destroyed and the order becomes 9, 2, 7.
      if (_displayOrder.Count > MaxTechtreeShowShipsAmount) {
        GameObject _removedShip = displayedShipClass[_displayOrder[0]].gameObject;
        displayedShipClass.Remove(_displayOrder[0]);
        _displayOrder.RemoveAt(0);
        GameObject.Destroy(_removedShip);
        Resources.UnloadUnusedAssets();
      }
      lastDisplayShip = _lv.gameObject;
      Call_SetCoatingLocal(_lv.shipElements, _lv, ShipCoatingID);
      return _lv;
    }
    // Moving the class to the back makes it the last to be evicted.
    _displayOrder.Remove(shipClass);
    _displayOrder.Add(shipClass);
    displayedShipClass[shipClass].gameObject.SetActive(true);
    var _lastLV = displayedShipClass[shipClass].GetComponent<Wars_ShipLocalValue>();
    Call_SetCoatingLocal(_lastLV.shipElements, _lastLV, ShipCoatingID);
    lastDisplayShip = displayedShipClass[shipClass].gameObject;
    return displayedShipClass[shipClass];
  }
  /// <summary>
  /// Paints a class preview. Unlike Call_SetCoating, 0 has no camouflage meaning: any ID other than
  /// -1 is looked up as an AppearanceID. -1 restores the default coating even when no config list
  /// exists. An unmatched ID or a null list leaves the materials as they were.
  /// </summary>
  private void Call_SetCoatingLocal(ShipElements m_ShipElements, Wars_ShipLocalValue shipValue, int ShipCoatingID){
    int _shipClass = shipValue.shipData.objectNum;
    if (m_ShipElements != null && m_ShipElements.ShipRenderers != null && m_ShipElements.ShipRenderers.Length > 0) {
      int _shipcoatingid = ShipCoatingID;
      List<NorneDor.WarsAppearanceCfg> _tempWarsAppearanceCfg = null;
      _tempWarsAppearanceCfg = NorneDor.CfgMgr.Instance.GetFromMultipleDic<NorneDor.WarsAppearanceCfg>(NorneDor.CfgType.WarsAppearance, _shipClass);
      if(_shipcoatingid != -1){
        if (_tempWarsAppearanceCfg != null) {
          for (int i = 0; i < _tempWarsAppearanceCfg.Count; i++) {
            if (_tempWarsAppearanceCfg[i].AppearanceID == _shipcoatingid) {
              Material _coatingMaterial = Wars_Values.ab_handler.LoadObject(LoadAssetType.effects, _tempWarsAppearanceCfg[i].AppearancePath) as Material;
              for (int j = 0; j < m_ShipElements.ShipRenderers.Length; j++) {
                if (m_ShipElements.ShipRenderers[j] != null) {
                  m_ShipElements.ShipRenderers[j].sharedMaterial = _coatingMaterial;
                }
              }
              if (!_tempWarsAppearanceCfg[i].DetailsPath.Equals("null") && m_ShipElements.Details_Renderers != null && m_ShipElements.Details_Renderers.Length > 0) {
                _coatingMaterial = Wars_Values.ab_handler.LoadObject(LoadAssetType.effects, _tempWarsAppearanceCfg[i].DetailsPath) as Material;
                for (int j = 0; j < m_ShipElements.Details_Renderers.Length; j++) {
                  if (m_ShipElements.Details_Renderers[j] != null) {
                    m_ShipElements.Details_Renderers[j].sharedMaterial = _coatingMaterial;
                  }
                }
              }
              if (!_tempWarsAppearanceCfg[i].FCSpath.Equals("null") && m_ShipElements.FSC_Renderers != null && m_ShipElements.FSC_Renderers.Length > 0) {
                _coatingMaterial = Wars_Values.ab_handler.LoadObject(LoadAssetType.effects, _tempWarsAppearanceCfg[i].FCSpath) as Material;
                for (int j = 0; j < m_ShipElements.FSC_Renderers.Length; j++) {
                  if (m_ShipElements.FSC_Renderers[j] != null) {
                    m_ShipElements.FSC_Renderers[j].sharedMaterial = _coatingMaterial;
                  }
                }
              }
              Call_SetCoatingGunLocal(shipValue, _shipcoatingid);
              break;
            }
          }
        }
      }else{
        SetDefaultCoating(m_ShipElements, shipValue);
      }
    }
  }
  /// <summary>
  /// Puts every mounted gun back to the default material recorded for its class and set. This needs
  /// an entry for each mounted set, and those entries are written when the gun is loaded.
  /// </summary>
  private void SetDefaultGunCoating(Wars_ShipLocalValue shipValue){
    for (int i = 0; i < shipValue.gunMounted.Length; ++i) {
      if (shipValue.gunMounted[i] != null) {
        Wars_LocalGunData _LocalGunData = shipValue.gunMounted[i].GetComponent<Wars_LocalGunData>();
        if (_LocalGunData != null) {
          for (int j = 0; j < _LocalGunData.data.GunRenders.Length; j++) {
            if (_LocalGunData.data.GunRenders[j] != null) {
              _LocalGunData.data.GunRenders[j].sharedMaterial = Wars_Values.DefaultGunCoating[shipValue.shipData.objectNum][i];
            }
          }
        }
      }
    }
  }
  /// <summary>
  /// Applies one camouflage ID to every gun set. Empty sets are skipped inside SetOneGunCoating.
  /// </summary>
  private void Call_SetCoatingGunLocal(Wars_ShipLocalValue shipValue, int ShipCoatingID) {
    int _shipClass = shipValue.shipData.objectNum;
    int _shipcoatingid = ShipCoatingID;
    for (int i = 0; i < shipValue.gunMounted.Length; ++i) {
      SetOneGunCoating(shipValue.gunMounted[i], _shipClass, _shipcoatingid, i);
    }
  }
  /// <summary>
  /// Chooses a gun material for seat seatid under camouflage id. Only the gun's camo entries with
  /// that CamoID count. An entry whose SpecGunSet equals the seat wins. Otherwise an entry with
  /// SpecGunSet -1 applies to any seat. Otherwise, and whenever the chosen path is "null", the
  /// recorded default for the class and seat is used. Example: entries {-1, pathA} and {2, pathB}
  /// for CamoID 3 give seat 2 pathB and seat 0 pathA, and CamoID 5 with no entries gives the
  /// default.
  /// </summary>
  private void SetOneGunCoating(Wars_LocalGunData m_Wars_LocalGunData, int shipClass, int id, int seatid) {
    if (m_Wars_LocalGunData != null) {
      List<Wars_GlobalGunData.GunCamoData> _CamoPath = new List<Wars_GlobalGunData.GunCamoData>();
      for (int j = 0; j < m_Wars_LocalGunData.gunData.GunCamo.Length; j++) {
        if (id == m_Wars_LocalGunData.gunData.GunCamo[j].CamoID) {
          _CamoPath.Add(m_Wars_LocalGunData.gunData.GunCamo[j]);
        }
      }

      bool SpecGunSetFlag = false;
      Wars_GlobalGunData.GunCamoData _noset = null;
      // Counts SpecGunSet -1 entries seen before any seat match, and logs an error when there is
      // more than one. The last one seen becomes the fallback.
      int fuckOffFlag = 0;
      for (int j = 0; j < _CamoPath.Count; j++) {
        if (_CamoPath[j].SpecGunSet == -1) {
          fuckOffFlag++;
          _noset = _CamoPath[j];
          if (fuckOffFlag > 1) {
            Debug.LogError("船炮的SpecGunSet的为-1的个数不唯一个");
          }
        }
        if (_CamoPath[j].SpecGunSet == seatid) {
          SpecGunSetFlag = true;
          if (!_CamoPath[j].CamoPath.Equals("null")) {
            for (int t = 0; t < m_Wars_LocalGunData.data.GunRenders.Length; t++) {
              if (m_Wars_LocalGunData.data.GunRenders[t] != null) {
                m_Wars_LocalGunData.data.GunRenders[t].sharedMaterial = Wars_Values.ab_handler.LoadObject(LoadAssetType.effects, _CamoPath[j].CamoPath) as Material;
              }
            }
          } else {
            for (int t = 0; t < m_Wars_LocalGunData.data.GunRenders.Length; t++) {
              if (m_Wars_LocalGunData.data.GunRenders[t] != null) {
                m_Wars_LocalGunData.data.GunRenders[t].sharedMaterial = Wars_Values.DefaultGunCoating[shipClass][seatid];
              }
            }
          }
          // The first seat-specific match ends the scan, so any later entries are not examined.
          break;
        }
      }

      bool NonesetFlag = false;
      if (!SpecGunSetFlag && _noset != null) {
        NonesetFlag = true;
        if (!_noset.CamoPath.Equals("null")) {
          for (int t = 0; t < m_Wars_LocalGunData.data.GunRenders.Length; t++) {
            if (m_Wars_LocalGunData.data.GunRenders[t] != null) {
              m_Wars_LocalGunData.data.GunRenders[t].sharedMaterial = Wars_Values.ab_handler.LoadObject(LoadAssetType.effects, _noset.CamoPath) as Material;
            }
          }
        } else {
          for (int t = 0; t < m_Wars_LocalGunData.data.GunRenders.Length; t++) {
            if (m_Wars_LocalGunData.data.GunRenders[t] != null) {
              m_Wars_LocalGunData.data.GunRenders[t].sharedMaterial = Wars_Values.DefaultGunCoating[shipClass][seatid];
            }
          }
        }
      }

      // No matching entry at all: the gun falls back to its recorded default.
      if (!NonesetFlag && !SpecGunSetFlag) {
        for (int t = 0; t < m_Wars_LocalGunData.data.GunRenders.Length; t++) {
          if (m_Wars_LocalGunData.data.GunRenders[t] != null) {
            m_Wars_LocalGunData.data.GunRenders[t].sharedMaterial = Wars_Values.DefaultGunCoating[shipClass][seatid];
          }
        }
      }
    }
  }
  /// <summary>
  /// True only while the last shown object still exists and is active in the hierarchy. A destroyed
  /// object compares equal to null in Unity, so this returns false after it has been destroyed.
  /// </summary>
  public bool AnyShipDisplaying() {
    if (lastDisplayShip == null)
      return false;
    else
      return lastDisplayShip.activeInHierarchy;
  }
  /// <summary>
  /// Cache entry for one dock. shipClass -1 means the dock is empty. The gun arrays hold 35 sets,
  /// each starting as -1 with no model, so a gun-set index must stay below 35.
  /// </summary>
  public class SHIPMODELDATA {
    public int shipClass;
    public int[] gunType;
    public GameObject shipModel;
    public GameObject[] gunModels;
    public SHIPMODELDATA() {
      shipClass = -1;
      gunType = new int[35];
      gunModels = new GameObject[35];
      for (int i = 0; i < gunType.Length; ++i) {
        gunType[i] = -1;
      }
    }
  }
}
