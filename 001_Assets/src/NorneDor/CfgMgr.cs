/*
 * Owns every loaded config table. Init clears the store, loads the plain tables, then the
 * per-language tables whose file names carry a language suffix. It finally copies several of those
 * tables into static lookups on Wars_Values and removes them from the store. Each table lives in
 * one of two maps keyed by CfgType, one for one-row-per-ID tables and one for list-per-ID tables,
 * picked by comparing the type with CfgType.Max_OneID. Game code reads tables through the generic
 * Get methods, naming both the CfgType and the row class.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace NorneDor
{
    public class  CfgMgr:Singleton<CfgMgr>
    {
        #region 字段 AllCfgDic
        /// <summary>
        /// Holds Dictionary&lt;int, T&gt; values for types below Max_OneID; the element type is
        /// erased to object, so readers must ask for the exact row class.
        /// </summary>
        Dictionary<CfgType, object> m_AllCfgUniqueDic = new Dictionary<CfgType, object>(); //Allcfg集合,key是枚举类型,value是node
        /// <summary>
        /// Holds Dictionary&lt;int, List&lt;T&gt;&gt; values for types at or above Max_OneID.
        /// </summary>
        Dictionary<CfgType, object> m_AllCfgMultipleDic = new Dictionary<CfgType, object>(); //Allcfg集合,key是枚举类型,value是node
        #endregion

        #region Init
        /// <summary>
        /// The order matters: LoadOldXmlFiles reads tables loaded by both earlier steps, and
        /// calling Clear first keeps Load's Dictionary.Add from throwing on a repeat call.
        /// </summary>
        public void Init()
        {
            Clear();

            LoadFunctionCfg();
            LoadLanguageCfg();
            LoadOldXmlFiles();
        }

        /// <summary>
        /// Same loading spread over three frames by yielding after each step; it does not call
        /// Clear, so both maps must be empty when it starts.
        /// </summary>
        public IEnumerator Init_Coroutine()
        {
            LoadFunctionCfg();
            yield return null;

            LoadLanguageCfg();
            yield return null;

            LoadOldXmlFiles();
            yield return null;
        }
        #endregion

        #region 对外的获得配置表数据的公共方法GetUniqueDic
        //外部方法 传入配置表类型 获得一份字典 
        public Dictionary<int, T> GetUniqueDic<T>(CfgType cType) where T:BaseCfg
        {
            // A missing type logs an error and returns null; asking with a T other than the class
            // the table was loaded with also yields null from the as cast, without a log.
            if (m_AllCfgUniqueDic.ContainsKey(cType))
            {
                Dictionary<int, T>AllLevel1Cfgdic = m_AllCfgUniqueDic[cType] as Dictionary<int, T>;
                return AllLevel1Cfgdic;
            }
            else
            {
                DebugHandler.LogError("The dictionary of type: " + cType + " doesn't exist!!");
                return null;
            }
        }

        /// <summary>
        /// Returns null with a logged error when the table or the id is absent; callers must check
        /// before use.
        /// </summary>
        public T GetFromUniqueDic<T>(CfgType cType, int id) where T : BaseCfg
        {
            Dictionary<int, T> dic = GetUniqueDic<T>(cType);
            if (dic != null)
            {
                if (GetUniqueDic<T>(cType).ContainsKey(id))
                {
                    return GetUniqueDic<T>(cType)[id];
                }
                else
                {
                    Debug.LogError(cType.ToString() + "Cfg not has id:" + id);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        //外部方法 传入配置表类型 获得一份字典 
        public Dictionary<int, List<T>> GetMultipleDic<T>(CfgType cType) where T : BaseCfg
        {
            // Works like GetUniqueDic for list tables; a wrong T again gives null without an error
            // log.
            if (m_AllCfgMultipleDic.ContainsKey(cType))
            {
                Dictionary<int, List<T>> AllLevel1Cfgdic = m_AllCfgMultipleDic[cType] as Dictionary<int, List<T>>;
                return AllLevel1Cfgdic;
            }
            else
            {
                DebugHandler.LogError("The dictionary of type: " + cType + " doesn't exist!!");
                return null;
            }
        }

        /// <summary>
        /// Returns the list of all rows sharing the id, in file order, or null when the id has no
        /// rows.
        /// </summary>
        public List<T> GetFromMultipleDic<T>(CfgType cType, int id) where T : BaseCfg
        {
            if (GetMultipleDic<T>(cType).ContainsKey(id))
            {
                return GetMultipleDic<T>(cType)[id];
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region LoadCfg
        /// <summary>
        /// Builds a per-platform file path, e.g. on Android streamingAssetsPath/Cfg/Dialogue_EN.txt
        /// for an English language table. Load uses it only in log and error messages; the text
        /// itself is loaded by file name.
        /// </summary>
        string GetCsvPath(string fileName, bool isLanCfg)
        {
            string csvPath = string.Empty;
            if (isLanCfg)
            {
                fileName = GetLanFilename(fileName);
            }

            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                csvPath = "file:///" + Application.dataPath + "/Raw/" + "Cfg/" + fileName + ".txt";
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                csvPath = Application.streamingAssetsPath + "/Cfg/" + fileName + ".txt";
            }
            else
            {
                csvPath = Application.dataPath + "/StreamingAssets//Cfg/" + fileName + ".txt";
            }
            DebugHandler.Log("filePath: " + csvPath);
            return csvPath;
        }

        /// <summary>
        /// Appends _EN, _CH or _JP for those three languages, e.g. Dialogue becomes Dialogue_CH;
        /// any other language leaves the name unchanged.
        /// </summary>
        string GetLanFilename(string fileName)
        {
            switch(CommonFunc.Instance.GetUsedLanguage())
            {
                case Language.EN:
                    fileName += "_EN";
                    break;
                case Language.CH:
                    fileName += "_CH";
                    break;
                case Language.JP:
                    fileName += "_JP";
                    break;
            }
            return fileName;
        }

        /// <summary>
        /// A throwaway T instance only runs Load; the stored rows are new T objects created there.
        /// The same Max_OneID test as ReadALine picks the target map, so the table lands where the
        /// Get methods look for it.
        /// </summary>
        public void LoadCfg<T>(string cfgName ,bool isLanCfg, CfgType whichType) where T:BaseCfg,new()
        {
            T cfg = new T();
            string path = GetCsvPath(cfgName, isLanCfg);
            // Recomputed here because GetCsvPath does not return the suffixed name; both calls use
            // the language in effect now, so the log path matches the loaded file.
            string fileName = (isLanCfg ? GetLanFilename(cfgName) : cfgName);
            cfg.Load<T>(fileName,path,whichType, whichType < CfgType.Max_OneID? m_AllCfgUniqueDic: m_AllCfgMultipleDic);
        }

        /// <summary>
        /// Tables whose file names are used as given; ClipName and AudioPath must be loaded here
        /// before LoadOldXmlFiles reads them.
        /// </summary>
        void LoadFunctionCfg()
        {
            LoadCfg<WarsAICfg>("WarsAICfg", false, CfgType.WarsAI);
            LoadCfg<WarsMissionAICfg>("WarsMissionAICfg", false, CfgType.WarsMissionAI);
            LoadCfg<WarsMissionStageCfg>("WarsMissionStageCfg", false, CfgType.WarsMissionStage);
            LoadCfg<ClipNameCfg>("ClipName", false, CfgType.ClipName);
            LoadCfg<AudioPathCfg>("AudioPathCfg", false, CfgType.AudioPath);
            LoadCfg<MoneyCfg>("MoneyCfg", false, CfgType.Money);
            LoadCfg<WarsMultiPvpCfg>("WarsMultiPvpCfg", false, CfgType.WarsMultiPvp);
            LoadCfg<WarsBattleRoomCfg>("WarsBattleRoomCfg", false, CfgType.WarsBattleRoom);
            LoadCfg<WarsOfficerTransferCfg>("WarsOfficerTransferCfg", false, CfgType.WarsOfficerTransfer);
            LoadCfg<WarsGradeCfg>("WarsGradeCfg", false, CfgType.WarsGrade);
            LoadCfg<WarsCapturePointCfg>("WarsCapturePointCfg", false, CfgType.WarsCapturePoint);
            LoadCfg<GlobalSettingCfg>("GlobalSettingCfg", false, CfgType.GlobalSetting);
            LoadCfg<WarsGunCfg>("WarsGunCfg", false, CfgType.WarsGun);
            LoadCfg<WarsRandomTableCfg>("WarsRandomTableCfg", false, CfgType.WarsRandomTable);
            LoadCfg<WarsStoreIDCfg>("WarsStoreIDCfg", false, CfgType.WarsStoreID);
            LoadCfg<WarsShipMaxValueCfg>("WarsShipMaxValueCfg", false, CfgType.WarsShipMaxValue);
            LoadCfg<TechTreeNationGridCfg>("TechTreeNationGridCfg", false, CfgType.TechTreeNationGrid);//科技树
            LoadCfg<TechTreeShipItemCfg>("TechTreeShipItemCfg", false, CfgType.TechTreeShipItem);//科技树
            LoadCfg<WarsAdsPicCfg>("WarsAdsPicCfg", false, CfgType.WarsAdsPic);//广告图 
            LoadCfg<WarsMapScaleCfg>("WarsMapScaleCfg", false, CfgType.WarsMapScale);//地图边缘比例 
            LoadCfg<WarsDrawCfg>("WarsDrawCfg", false, CfgType.WarsDraw);//Boss详情人物起画点
            LoadCfg<OfficerStorePicCfg>("OfficerStorePicCfg", false, CfgType.OfficerStorePic);//军官店人物起画点
            LoadCfg<WarsGunSoundCfg>("WarsgunsoundCfg", false, CfgType.WarsGunSound);
        }

        /// <summary>
        /// Tables whose file names get the current language suffix, which is fixed when this runs,
        /// so the loaded text follows the language in use at that moment.
        /// </summary>
        void LoadLanguageCfg()
        {
            LoadCfg<StoreGroupCfg>("StoreGroupCfg", true, CfgType.StoreGroup);
            LoadCfg<WarsStoreCfg>("WarsStoreCfg", true, CfgType.WarsStore);
            LoadCfg<WarsItemCfg>("WarsItemCfg", true, CfgType.WarsItem);
            LoadCfg<ServerRegionCfg>("ServerRegionCfg", true, CfgType.ServerRegion);
            LoadCfg<ServerCfg>("ServerCfg", true, CfgType.Server);
            LoadCfg<WarsPackageGoodsCfg>("WarsPackageGoodsCfg", true, CfgType.WarsPackageGoods);
            LoadCfg<WarsRandomPackageGoodsCfg>("WarsRandomPackageGoodsCfg", true, CfgType.WarsRandomPackageGoods);
            LoadCfg<RandomShipNameCfg>("RandomShipNameCfg", true, CfgType.RandomShipName);
            LoadCfg<WarsOfficerCfg>("WarsOfficerCfg", true, CfgType.WarsOfficer);
            LoadCfg<ClassShipNameCfg>("ClassShipName", true, CfgType.ClassShipName);
            LoadCfg<DialogueCfg>("Dialogue", true, CfgType.Dialogue);
            LoadCfg<HarbourNameCfg>("HarbourName", true, CfgType.HarbourName);
            LoadCfg<NPCNameCfg>("NPCName", true, CfgType.NPCName);
            LoadCfg<ShipNameCfg>("ShipName", true, CfgType.ShipName);
            LoadCfg<TypesShipDescCfg>("TypesShipDesc", true, CfgType.TypesShipDesc);
            LoadCfg<TypesShipNameCfg>("TypesShipName", true, CfgType.TypesShipName);
            LoadCfg<CommonErrCodeCfg>("CommonErrCode", true, CfgType.CommonErrCode);
            LoadCfg<WarsMissionCfg>("WarsMissionCfg", true, CfgType.WarsMission);
            LoadCfg<BattleDifficultyCfg>("BattleDifficultyCfg", true, CfgType.BattleDifficulty);
            LoadCfg<WarsWinConditionCfg>("WarsWinConditionCfg", true, CfgType.WarsWinCondition);
            LoadCfg<WarsBattleCfg>("WarsBattleCfg", true, CfgType.WarsBattle);
            LoadCfg<WarsPropertyCfg>("WarsPropertyCfg", true, CfgType.WarsProperty);
            LoadCfg<NationCfg>("NationCfg", true, CfgType.Nation);
            LoadCfg<FirstNameCfg>("FirstNameCfg", true, CfgType.FirstName);
            LoadCfg<SecondNameCfg>("SecondNameCfg", true, CfgType.SecondName);
            LoadCfg<BadWordsCfg>("BadWordsCfg",true, CfgType.BadWords);
            LoadCfg<WarsLvLimitCfg>("WarsLvLimitCfg",true, CfgType.WarsLvLimit);
            LoadCfg<WarsAchieveCfg>("WarsAchieveCfg", true, CfgType.WarsAchieve);
            LoadCfg<ShipKindsNameCfg>("ShipKindsName", true, CfgType.ShipKindsName);
            LoadCfg<WarsActivityCfg>("WarsActivityCfg", true, CfgType.WarsActivity);
            LoadCfg<WarsTipsCfg>("WarsTipsCfg", true, CfgType.WarsTips);
            LoadCfg<WarsPartCfg>("WarsPartCfg", true, CfgType.WarsPart);
            LoadCfg<WarsPartTypeCfg>("WarsPartTypeCfg", true, CfgType.WarsPartType);
            LoadCfg<WarsMailCfg>("WarsMailCfg", true, CfgType.WarsMail);
            LoadCfg<WarsGunNameCfg>("WarsGunNameCfg", true, CfgType.WarsGunName);
            LoadCfg<WarsAppearanceCfg>("WarsAppearanceCfg", true, CfgType.WarsAppearance);
            LoadCfg<WarsScrollBar>("WarsScrollBar", true, CfgType.WarsScrollBar);
            LoadCfg<WarsBattleEventCfg>("WarsBattleEventCfg", true, CfgType.WarsBattleEvent);//战斗事件
            LoadCfg<WarsSkillCfg>("WarsSkillCfg", true, CfgType.WarsSkill);//随机技能
            LoadCfg<PlaneNameCfg>("PlaneNameCfg", true, CfgType.PlaneName);//飞机名字
            LoadCfg<PlaneWeaponNameCfg>("PlaneWeaponNameCfg", true, CfgType.PlaneWeaponName);//飞机装备名字
            LoadCfg<GuideDialogCfg>("GuideDialogCfg", true, CfgType.GuideDialogCfg);//瓦蕾莉雅介绍语句
            LoadCfg<OfficerDialogCfg>("OfficerDialog", true, CfgType.OfficerDialog);
		}
        #endregion

        #region Clear
        /// <summary>
        /// Empties both maps; the Wars_Values lookups are not touched and are cleared only by their
        /// own loaders.
        /// </summary>
        public void Clear()
        {
            m_AllCfgUniqueDic.Clear();
            m_AllCfgMultipleDic.Clear();
        }
        #endregion

        #region 加载原来xml的数据字典,转移到cfg中

        /// <summary>
        /// Each loader clears one static Wars_Values dictionary, copies one table into it, and then
        /// removes the table from the unique map, so GetUniqueDic for these types logs an error and
        /// returns null afterwards. Each of these tables needs at least one data row, since an
        /// empty table is never stored and GetUniqueDic then returns null for it.
        /// </summary>
        void LoadOldXmlFiles()
        {
            LoadStringsDic();
            LoadClassShipNameDic();
            LoadHarbourNameDic();
            LoadNpcNameDic();
            LoadOfficerDialogDic();
            LoadShipNameDic();
            LoadTypesShipDescDic();
            LoadTypesShipNameDic();
            LoadClipNameDic();
            LoadAudioPathDic();
        }

        /// <summary>
        /// Clearing the table dictionary empties the same instance the store held; only the copied
        /// strings in Wars_Values.stringsDic remain.
        /// </summary>
        void LoadStringsDic()
        {
            Wars_Values.stringsDic.Clear();
            Dictionary<int, DialogueCfg> LoadStringsDic = GetUniqueDic<DialogueCfg>(CfgType.Dialogue);
            foreach (KeyValuePair<int, DialogueCfg> kvPair in LoadStringsDic)
            {
                // Indexer assignment rather than Add, so a key already present is overwritten
                // instead of throwing.
                Wars_Values.stringsDic[kvPair.Key] = kvPair.Value.Value;
            }
            LoadStringsDic.Clear();
            m_AllCfgUniqueDic.Remove(CfgType.Dialogue);
            LoadStringsDic = null;
        }
        
        /// <summary>
        /// Fills two lookups from one table, the class names and the descriptions, both keyed by
        /// the row ID.
        /// </summary>
        void LoadClassShipNameDic()
        {
            Wars_Values.ClassShipNameDic.Clear();
            Wars_Values.ClassShipDescDic.Clear();
            Dictionary<int, ClassShipNameCfg> LoadClassShipDic = GetUniqueDic<ClassShipNameCfg> (CfgType.ClassShipName);
            foreach (KeyValuePair<int, ClassShipNameCfg> kvPair in LoadClassShipDic)
            {
                Wars_Values.ClassShipNameDic[kvPair.Key] = kvPair.Value.ClassShipName;
                Wars_Values.ClassShipDescDic[kvPair.Key] = kvPair.Value.Describe;
            }
            // Any code still holding this dictionary from an earlier GetUniqueDic call sees it
            // empty after this.
            LoadClassShipDic.Clear();
            m_AllCfgUniqueDic.Remove(CfgType.ClassShipName);
            LoadClassShipDic = null;
        }
        
        void LoadHarbourNameDic()
        {
            Wars_Values.harbourNameDic.Clear();
            Dictionary<int, HarbourNameCfg> LoadHarbourName = GetUniqueDic<HarbourNameCfg>(CfgType.HarbourName);
            foreach (KeyValuePair<int, HarbourNameCfg> kvPair in LoadHarbourName)
            {
                Wars_Values.harbourNameDic[kvPair.Key] = kvPair.Value.Value;
            }
            LoadHarbourName.Clear();
            m_AllCfgUniqueDic.Remove(CfgType.HarbourName);
            LoadHarbourName = null;
        }

        void LoadNpcNameDic()
        {
            Wars_Values.npcNameDic.Clear();
            Dictionary<int, NPCNameCfg> LoadNpcName = GetUniqueDic<NPCNameCfg>(CfgType.NPCName);
            foreach (KeyValuePair<int, NPCNameCfg> kvPair in LoadNpcName)
            {
                Wars_Values.npcNameDic[kvPair.Key] = kvPair.Value.Value;
            }
            LoadNpcName.Clear();
            m_AllCfgUniqueDic.Remove(CfgType.NPCName);
            LoadNpcName = null;
        }
        
        /// <summary>
        /// Unlike the other loaders, this stores the row objects themselves and leaves the table
        /// dictionary uncleared, only removing it from the store.
        /// </summary>
        void LoadOfficerDialogDic()
        {
            Wars_Values.OfficerDialogDic.Clear();
            Dictionary<int, OfficerDialogCfg> LoadOfficerDialog = GetUniqueDic<OfficerDialogCfg>(CfgType.OfficerDialog);
            foreach (KeyValuePair<int, OfficerDialogCfg> kvPair in LoadOfficerDialog)
            {
                Wars_Values.OfficerDialogDic[kvPair.Key] = kvPair.Value;
            }
            m_AllCfgUniqueDic.Remove(CfgType.OfficerDialog);
            LoadOfficerDialog = null;
        }

        void LoadShipNameDic()
        {
            Wars_Values.shipNameDic.Clear();
            Dictionary<int, ShipNameCfg> LoadShipName = GetUniqueDic<ShipNameCfg>(CfgType.ShipName);
            foreach (KeyValuePair<int, ShipNameCfg> kvPair in LoadShipName)
            {
                Wars_Values.shipNameDic[kvPair.Key] = kvPair.Value.Value;
            }
            LoadShipName.Clear();
            m_AllCfgUniqueDic.Remove(CfgType.ShipName);
            LoadShipName = null;
        }
        
        void LoadTypesShipDescDic()
        {
            Wars_Values.typesShipDescDic.Clear();
            Dictionary<int, TypesShipDescCfg> LoadTypesShipDescName = GetUniqueDic<TypesShipDescCfg>(CfgType.TypesShipDesc);
            foreach (KeyValuePair<int, TypesShipDescCfg> kvPair in LoadTypesShipDescName)
            {
                Wars_Values.typesShipDescDic[kvPair.Key] = kvPair.Value.Value;
            }
            LoadTypesShipDescName.Clear();
            m_AllCfgUniqueDic.Remove(CfgType.TypesShipDesc);
            LoadTypesShipDescName = null;
        }

        /// <summary>
        /// Names and the GetPath values go into separate ID-keyed lookups.
        /// </summary>
        void LoadTypesShipNameDic()
        {
            Wars_Values.typesShipNameDic.Clear();
            Wars_Values.typesShipPathDic.Clear();
            Dictionary<int, TypesShipNameCfg> LoadTypesShipsName = GetUniqueDic<TypesShipNameCfg>(CfgType.TypesShipName);
            foreach (KeyValuePair<int, TypesShipNameCfg> kvPair in LoadTypesShipsName)
            {
                Wars_Values.typesShipNameDic[kvPair.Key] = kvPair.Value.ShipName;
                Wars_Values.typesShipPathDic[kvPair.Key] = kvPair.Value.GetPath;
            }
            LoadTypesShipsName.Clear();
            m_AllCfgUniqueDic.Remove(CfgType.TypesShipName);
            LoadTypesShipsName = null;
        }
        
        /// <summary>
        /// ClipName rows come from LoadFunctionCfg, so that step must have run first.
        /// </summary>
        void LoadClipNameDic()
        {
            Wars_Values.ClipNameDic.Clear();
            Dictionary<int, ClipNameCfg> LoadClipName = GetUniqueDic<ClipNameCfg>(CfgType.ClipName);
            foreach (KeyValuePair<int, ClipNameCfg> kvPair in LoadClipName)
            {
                Wars_Values.ClipNameDic[kvPair.Key] = kvPair.Value.Value;
            }
            LoadClipName.Clear();
            m_AllCfgUniqueDic.Remove(CfgType.ClipName);
            LoadClipName = null;
        }
                
        /// <summary>
        /// Keyed by Name rather than ID, so two rows with the same Name leave only one of their
        /// Paths.
        /// </summary>
        void LoadAudioPathDic()
        {
            Wars_Values.AudioPathDic.Clear();
            Dictionary<int, AudioPathCfg> LoadAudioPath = GetUniqueDic<AudioPathCfg>(CfgType.AudioPath);
            foreach (KeyValuePair<int, AudioPathCfg> kvPair in LoadAudioPath)
            {
                Wars_Values.AudioPathDic[kvPair.Value.Name] = kvPair.Value.Path;
            }
            LoadAudioPath.Clear();
            m_AllCfgUniqueDic.Remove(CfgType.AudioPath);
            LoadAudioPath = null;
        }
        #endregion
    }
}
