/*
 * Holds one crew officer's data and loads it from the officer table. WarsOfficerCfg.string2Item
 * fills an embedded WarsOfficerInfo from a 21-column row. WarsOfficerInfo.SetItem later looks that
 * config up by ID through the CfgMgr singleton and copies its static fields and list elements into
 * its own instance. It then adds the per-player values passed in: level, experience, skill
 * proficiency, dock, set, publish timestamp, last ship class and the new flag. The constructor and
 * Clear set the same defaults, so the two must be kept in step.
 */
using System;
using System.Collections.Generic;

namespace NorneDor
{
    /// <summary>
    /// 《战区海军》Item-船员信息
    /// </summary>
    public class WarsOfficerInfo
    {
	    /// <summary>
        /// 船员类型枚举
	    /// </summary>
	    public enum JobType
        {
		    Universal			,		    //通用（0）
		    Gunner				,		    //炮术（1）
		    Engineer			,		    //机电（2）
		    Observer			,		    //观察（3）
		    Signaller			,		    //信息（4）
		    Commander			,		    //指挥（5）
		    Medic				,		    //医生（6）
		    DamageControl		,		    //损管（7）
		    AirBoss				,		    //机库长（8）
		    Aviator				,		    //飞行员（9）

		    Count				,		    //枚举数量
	    }
	
	    public int ID;													//配置id
        public int ServerID;                                            //uid     

        /// <summary>
        /// string2Item fills this by a plain cast from an integer column, so a table value with no
        /// matching JobType member still loads without error.
        /// </summary>
        public JobType Job;    
        public string OfficerName;                                                                        //船员名称
        public string Code;                                                                        //编码
        public global::NationShortForm Nation;                                                                  //所属国家 国家枚举 
	    public int LvLimit;												//船员等级限制 默认为20级
	 
        public int Rank;                                    //军衔Id
        public int RankLimit;                               //军衔上限要求Id

        public List<Int32>				SkillID;										    //技能ID
	    public List<Int32>				PropertyID;										//属性类型Id
        public List<float> Property;                 //船员属性值
        public List<float> GrowUpRate;     //属性
	
	    public int TransferItem;										//转职道具Id
        public int TransferID;                                          //转职ID

        public int DismissalPackage;
	    public float DeathRate;

        public List<int> ConversationID;                 //船员联动ID

        public string MiniIconID;     //船员小头像标示符
        public string MaxIconID;     //船员大头像标示符
        public string Live2DObjID;   //船员动画小人标示符
        public string JobIconID;   //职业图片标示符
        public int Lv;                                                             //客户船员等级
        public int Exp;                                                             //客户船员经验
        public int Skillful;                                                             //客户船员技能孰练度
        public int PublishDate;//发布日期
        public int Dock;    //客户船员位置状态，-1为未分配 0-3为已分配，上阵船坞位置
        public int SetID;    //客户船员所属上阵船坞队伍ID  -1为未上阵
        public int LastShipClass;    //客户船员最后驱逐的船只的舰级
        public bool IsNew;    //客户船员是否是新发布的
        /// <summary>
        /// SetItem and Clear only clear these lists and never replace them, so list references
        /// taken from an instance stay the same objects across those calls.
        /// </summary>
        public WarsOfficerInfo()
	    {
		    ID = 0;
            ServerID = 0;
            Job = JobType.Universal;
            OfficerName = string.Empty;
            Code = string.Empty;
            Nation = global::NationShortForm.us;
		    LvLimit = 0;
            Rank = 0;
            RankLimit = 0;
            SkillID = new List<int>();
            PropertyID = new List<int>();
            Property = new List<float>();
            GrowUpRate = new List<float>();
            TransferItem = 0;
            TransferID = 0;
            DismissalPackage = 0;
            DeathRate = 0f;
            ConversationID = new List<int>();
            MiniIconID = string.Empty;
            MaxIconID = string.Empty;
            Live2DObjID = string.Empty;
            JobIconID = string.Empty;
            Lv = 0;
            Exp = 0;
            // Skillful defaults to 10 rather than 0, and Clear uses the same value.
            Skillful = 10;
            PublishDate = 0;
            Dock = -1;
            SetID = -1;
            LastShipClass = -1;
            IsNew = false;
        }

        /// <summary>
        /// Forwards to the full overload with isNew set to false.
        /// </summary>
        public void SetItem(int id, int serverID,int lv,int exp,int skillful, int dock, int setID, int timeStamp, int lastShipClass)
        {
            SetItem(id, serverID, lv, exp, skillful, dock, setID, timeStamp, lastShipClass, false); 
        }

        public void SetItem(int id, int serverID, int lv, int exp, int skillful, int dock, int setID, int timeStamp, int lastShipClass, bool isNew)
        {
            // Looks up the static row by id. If no row is found, the else branch resets this
            // instance to its defaults, so a bad id yields an empty officer rather than data left
            // over from an earlier call.
            WarsOfficerCfg config = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsOfficerCfg>(CfgType.WarsOfficer, id);
            if (config != null)
            {
                // Clearing first lets a reused instance call SetItem again; without it, each call
                // would append another copy of the skill, property and conversation lists.
                SkillID.Clear();
                PropertyID.Clear();
                Property.Clear();
                GrowUpRate.Clear();
                ConversationID.Clear();

                // This ID comes from OfficerData, which string2Item sets equal to the row ID.
                ID = config.OfficerData.ID;
                ServerID = serverID;
                Job = config.OfficerData.Job;
                OfficerName = config.OfficerData.OfficerName;
                Code = config.OfficerData.Code;
                Nation = config.OfficerData.Nation;
                LvLimit = config.OfficerData.LvLimit;
                Rank = config.OfficerData.Rank;
                RankLimit = config.OfficerData.RankLimit;
                for (int i = 0; i < config.OfficerData.SkillID.Count; i++)
                {
                    SkillID.Add(config.OfficerData.SkillID[i]);
                }

                // PropertyID, Property and GrowUpRate are parallel lists read at the same index.
                // The loop runs to PropertyID.Count, so the other two must have at least as many
                // entries: for example, three property IDs need three values and three growth
                // rates.
                for (int i = 0; i < config.OfficerData.PropertyID.Count; i++)
                {
                    PropertyID.Add(config.OfficerData.PropertyID[i]);
                    Property.Add(config.OfficerData.Property[i]);            //船员属性值
                    GrowUpRate.Add(config.OfficerData.GrowUpRate[i]);          //属性
                }
                TransferItem = config.OfficerData.TransferItem;
                TransferID = config.OfficerData.TransferID;
                DismissalPackage = config.OfficerData.DismissalPackage;
                DeathRate = config.OfficerData.DeathRate;
                for (int i = 0; i < config.OfficerData.ConversationID.Count; i++)
                {
                    ConversationID.Add(config.OfficerData.ConversationID[i]);
                }
                MiniIconID = config.OfficerData.MiniIconID;
                MaxIconID = config.OfficerData.MaxIconID;
                Live2DObjID = config.OfficerData.Live2DObjID;
                JobIconID = config.OfficerData.JobIconID;
                // From here on the values come from the caller, not from the table.
                Lv = lv;
                Exp = exp;
                Skillful = skillful;
                PublishDate = timeStamp;
                Dock = dock;
                SetID = setID;
                LastShipClass = lastShipClass;
                IsNew = isNew;
            }
            else
            {
                Clear();
            }
        }
        /// <summary>
        /// Restores the constructor's defaults field by field but keeps the same list objects,
        /// emptying them in place.
        /// </summary>
        public void Clear()
        {
            ID = 0;
            ServerID = 0;
            Job = JobType.Universal;
            OfficerName = string.Empty;
            Code = string.Empty;
            Nation = global::NationShortForm.us;
            LvLimit = 0;
            Rank = 0;
            RankLimit = 0;
            SkillID.Clear();
            PropertyID.Clear();
            Property.Clear();
            GrowUpRate.Clear();
            TransferItem = 0;
            TransferID = 0;
            DismissalPackage = 0;
            DeathRate = 0f;
            ConversationID.Clear();
            MiniIconID = string.Empty;
            MaxIconID = string.Empty;
            Live2DObjID = string.Empty;
            JobIconID = string.Empty;
            Lv = 0;
            Exp = 0;
            Skillful = 10;
            PublishDate = 0;
            Dock = -1;
            SetID = -1;
            LastShipClass = -1;
            IsNew = false;
        }
    }

    /// <summary>
    /// 《战区海军》配置-船员信息
    /// </summary>
    public class WarsOfficerCfg : BaseCfg
    {
        /// <summary>
        /// 船员基础信息
        /// </summary>
        public WarsOfficerInfo OfficerData = new WarsOfficerInfo();

	    public override void string2Item<T>( string path, T item, string[] str)
	    {
		    if (!(item is WarsOfficerCfg))
		    {
			    DebugHandler.LogError("错误:传的参数类型不是WarsOfficerCfg");
		    }
		    WarsOfficerCfg data = item as WarsOfficerCfg;
		
		    int i = 0;
		    data.ID = Convert.ToInt32(str[i++]);
		    // SetItem reads only OfficerData, so the row ID is mirrored here for it to pick up.
		    data.OfficerData.ID = data.ID;
            // The integer is cast to the enum without a range check; 0 to 9 are the named jobs,
            // and 10 is Count.
            data.OfficerData.Job = (WarsOfficerInfo.JobType)Convert.ToInt32(str[i++]);
		    data.OfficerData.OfficerName = str[i++];
            data.OfficerData.Code = str[i++];
            data.OfficerData.Nation = (global::NationShortForm)Convert.ToInt32(str[i++]);
		    data.OfficerData.LvLimit = Convert.ToInt32(str[i++]);
            data.OfficerData.Rank = Convert.ToInt32(str[i++]);
            data.OfficerData.RankLimit = Convert.ToInt32(str[i++]);

            // ConvertIntArrayFromStr reports failure through its bool result. A failure only logs
            // an error, and because the cursor has already advanced, the following columns still
            // line up.
            if (!ConvertIntArrayFromStr( str[i++], ref data.OfficerData.SkillID))
            {
                DebugHandler.LogError("The SkillID array arguments wrong!! file: WarsOfficerCfg");
            }
            if (!ConvertIntArrayFromStr(str[i++], ref data.OfficerData.PropertyID))
            {
                DebugHandler.LogError("The PropertyID array arguments wrong!! file: WarsOfficerCfg");
            }
            if (!ConvertFloatArrayFromStr(str[i++], ref data.OfficerData.Property))
            {
                DebugHandler.LogError("The Property array arguments wrong!! file: WarsOfficerCfg");
            }
            if (!ConvertFloatArrayFromStr(str[i++], ref data.OfficerData.GrowUpRate))
            {
                DebugHandler.LogError("The GrowUpRate array arguments wrong!! file: WarsOfficerCfg");
            }
            
		    data.OfficerData.TransferItem = Convert.ToInt32(str[i++]);
            data.OfficerData.TransferID = Convert.ToInt32(str[i++]);

            data.OfficerData.DismissalPackage = Convert.ToInt32(str[i++]);
            // This float is parsed with the current culture, because no culture argument is
            // passed.
            data.OfficerData.DeathRate = Convert.ToSingle(str[i++]);

            if (!ConvertIntArrayFromStr(str[i++], ref data.OfficerData.ConversationID))
            {
                DebugHandler.LogError("The ConversationID array arguments wrong!! file: WarsOfficerCfg");
            }

            data.OfficerData.MiniIconID = str[i++];
		    data.OfficerData.MaxIconID = str[i++];
		    data.OfficerData.Live2DObjID = str[i++];
            data.OfficerData.JobIconID = str[i++];

            // There are 21 reads in total, so any other column count logs the path.
            if (str.Length != i)
		    {
			    DebugHandler.LogError(path + "行列结构出错");
		    }
	    }
    }

    
}
