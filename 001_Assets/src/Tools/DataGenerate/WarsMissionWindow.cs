/*
 * Holds the editor-authored mission, PvP match, AI and random-number data on one MonoBehaviour,
 * keeps derived fields in step whenever the inspector changes, and writes everything out as
 * tab-separated text tables. OnValidate numbers missions from 1 across all nations. It rebuilds
 * each stage's aiUse list from that stage's friendly and enemy ships, copying those ships into the
 * shared AI array at the same running index. It also fills defaults for areas, origins and names.
 * WriteToFile reads the IDs and aiUse lists that OnValidate stored, walking the arrays in the same
 * nation, mission, stage order. Array fields are written in the bracketed, comma-separated form
 * built by _getArrayAsString.
 */
using System.Collections.Generic;
using UnityEngine;

public class Wars_MissionData : MonoBehaviour {
    /// <summary>
    /// 特殊符號
    /// : 成對符號 
    /// , 先後區分
    /// [] 陣列識別
    /// () 獨立識別
    /// 
    /// 
    /// </summary>

    [System.Serializable]
    public class NATIONMISSION
    {
        public string name;
        /// <summary>
        /// Missions of one nation; the nation's index in nationMission is what WriteToFile writes
        /// as NationID.
        /// </summary>
        public MISSIONDATA[] missions;
    }

    [System.Serializable]
    public class MISSIONDATA
    {
        /// <summary>
        /// Overwritten by OnValidate with a running number from 1 over all nations in order: two
        /// missions in nation 0 and three in nation 1 get 1, 2, then 3, 4, 5. Hand edits are
        /// replaced at the next validation.
        /// </summary>
        public int ID;
        public string name;
        /// <summary>
        /// Exported as one bracketed list: {0,2} becomes "[0,2]" and an empty array becomes "null".
        /// </summary>
        public int[] nationAllow;
        public int missionName;
        public int discription;
        public int maxTonAllow;
        public int missionTime;
        public string mapTexturePath;
        /// <summary>
        /// A stage's position in this array is the StageID written to the stage, spawn and AI
        /// tables, counted from 0.
        /// </summary>
        public MISSIONSTAGE[] stages;
    }

    [System.Serializable]
    public class MISSIONSTAGE
    {
        /// <summary>
        /// Set by OnValidate to "Stage 1", "Stage 2" and so on from the stage's position, and
        /// hidden in the inspector.
        /// </summary>
        [HideInInspector]
        public string name;

        public int mapUse;
        public int bgmUse;
        public int attBGM;
        /// <summary>
        /// Kept at exactly two values; any other length is replaced by 2000 by 2000 on validation.
        /// </summary>
        public int[] battleArea;
        /// <summary>
        /// Kept at two values; reset to 0,0 when null or of another length.
        /// </summary>
        public int[] origin;
        public int[] condition;
        public int[] nextStage;

        /// <summary>
        /// Reset on every validation to the single value 0.
        /// </summary>
        public int[] playerPos;

        /// <summary>
        /// Source for the first part of aiUse, all with team 0.
        /// </summary>
        public MISSIONSHIP[] friendly;
        /// <summary>
        /// Source for the rest of aiUse, all with team 1.
        /// </summary>
        public MISSIONSHIP[] enemy;
        public MISSIONSHIP helper;
        /// <summary>
        /// Rebuilt by OnValidate from friendly and then enemy, so values entered here directly are
        /// replaced.
        /// </summary>
        public MISSIONAI[] aiUse;

        /// <summary>
        /// Each Transform's world position and Euler rotation is exported as one row of the spawn
        /// table, indexed by its position in this array.
        /// </summary>
        public Transform[] spwanPos;
        public AISPAWNPOS[] AIPos;
        public int enemyPos;

        public bool sunkAll;
        public int requireSunk;
        public int requireHP;
        public int requireTime;
        public int rate;
    }

    [System.Serializable]
    public class MISSIONSHIP
    {
        public int ID;
        public int[] shipClass;
        public bool useDefault;
        public int[] guns;
        /// <summary>
        /// Truncated toward zero when copied into MISSIONAI.rate, so 2.9 becomes 2 and 0.7 becomes
        /// 0.
        /// </summary>
        public float rate;
        public int[] spwanPosUse;
        public int aiLevel;
        public int aiName;//Shipname in aiship
        public int aiShipName;//real name id
    }

    [System.Serializable]
    public class STAGECONDITIONS
    {
        public int nearFog;//天氣，水面用"近霧"
        public int farFog;//(船砲射程為960m)
        public Color fogColor;
        public Color sprayColor;
        public string seaLight;
        public string skyBoxUse;

        public Color uwFlog;//Under water fog color
        public Color uwColor;//Under water fog color
        public int uwNearFog;//天氣，水面用"近霧"
        public int uwFarFog;//(船砲射程為960m)
        public float uwAmbientIntensity;
        /// <summary>
        /// A new instance starts with three default colors.
        /// </summary>
        public Color[] AmbientColor = new Color[3];
	}

    [System.Serializable]
    public class CAPTUREPOINTDATA
    {
        /// <summary>
        /// Filled by OnValidate as the match name plus " Point " and a letter from the index: index
        /// 0 gives "... Point A" and index 1 gives "... Point B".
        /// </summary>
        [HideInInspector]
        public string name;
        public int id;
        public bool hasHQ;
        public int hp;
        public int radius;
        public int captureTime;
        /// <summary>
        /// Exported as "[x,y]" in the capture point table.
        /// </summary>
        public Vector2 position;
    }

    /// <summary>
    /// 港出航點
    /// </summary>
    [System.Serializable]
    public class HarbourPoint
    {
        public string name;
        public int ID;
        public int[] neighbouring;
        public int[] startTime;//航路開放時間
        public int[] endTime;//航路關閉時間
        public int[] mapUse;
        public int br;
    }

    [System.Serializable]
    public class AISPAWNPOS
    {
        public int ID;
        public Transform spawnPos;
    }

    [System.Serializable]
    public class AIDATA
    {
        public int[] shipClass;
        public bool useDefault;
        public int[] guns;

        public int aiName;//Shipname in aiship
        public int aiShipName;//real name id
    }

    [System.Serializable]
    public class MISSIONAI
    {
        /// <summary>
        /// Running index across every stage of every mission. It is also the AI array slot that
        /// received this ship's data, when that slot exists.
        /// </summary>
        public int useAI;
        public int aiLevel;
        public int rate;
        public int[] spwanPosUse;
        /// <summary>
        /// Defaults to 1; OnValidate sets 0 for friendly ships and 1 for enemy ships.
        /// </summary>
        public int team = 1;
    }

    [System.Serializable]
    public class MATCHDATA
    {
        public string name;
        public int[] bgmUse;
        public int[] attBGM;
        public int[] condition;
        /// <summary>
        /// Kept at two values; any other length becomes 750 by 750.
        /// </summary>
        public int[] battleArea;
        public int[] origin;

        /// <summary>
        /// In the spawn table, each group is marked by a fixed negative value in the MissionID
        /// column: -2 for spwanPosA, -1 for spwanPosB, -4 for subPosA and -3 for subPosB. The match
        /// index goes in the StageID column.
        /// </summary>
        public Transform[] spwanPosA;
        public SHIPSPAWNPOS[] sSpwanPosA;
        public Transform[] spwanPosB;
        public SHIPSPAWNPOS[] sSpwanPosB;
        public Transform[] subPosA;
        public SHIPSPAWNPOS[] subSPosA;
        public Transform[] subPosB;
        public SHIPSPAWNPOS[] subSPosB;

        public int mapUse;//Use by Zone

        /// <summary>
        /// Only each point's index goes into the match table; the point details go to the capture
        /// point table.
        /// </summary>
        public CAPTUREPOINTDATA[] capturePoint;
    }

    [System.Serializable]
    public class SHIPSPAWNPOS
    {
        public int ID;
        public Transform spawnPos;
    }

    #region data

    /// <summary>
    /// Root of the mission data. OnValidate and WriteToFile walk it nation by nation, then mission,
    /// then stage.
    /// </summary>
    public NATIONMISSION[] nationMission;

    /// <summary>
    /// Indexed by MISSIONAI.useAI. OnValidate writes only slots below this array's length, so its
    /// size has to be set by hand to cover every friendly and enemy ship. Ships beyond it still get
    /// a useAI value but no AI entry.
    /// </summary>
    public AIDATA[] AI;
    public STAGECONDITIONS[] conditions;

    public string[] mapObjects;

    public MATCHDATA[] multiPlayMatch;

    public HarbourPoint[] harbourPoints;
    public int harbourPointTimeRequired;

    /// <summary>
    /// Regenerated with 10000 values whenever DoRandom is on during validation, and exported one
    /// row per value.
    /// </summary>
    public float[] RandomTable;

    public bool isExported = false;
    public bool isExportedPVPData = false;

    /// <summary>
    /// Not cleared after use, so every inspector change makes a new table until it is switched off.
    /// </summary>
    public bool DoRandom = false;
	public bool isExportedRandomData = false;

    [HideInInspector]
    public bool isInported = false;

    #endregion

    #region private

    /// <summary>
    /// Set in Start.
    /// </summary>
    private Wars_MissionData missionData;

    private bool ExportText = true;

    #endregion

    #region public

    ///mission task sync
    public bool[] needSync;

    #endregion

    // Use this for initialization
    void Start () {
        // GetComponent returns the first Wars_MissionData on this GameObject, which is this
        // component when only one is attached.
        missionData = this.gameObject.GetComponent<Wars_MissionData>();
	}

    /// <summary>
    /// Unity calls this in the editor when the component loads or an inspector value changes. All
    /// derived state is rebuilt from scratch each time, so apart from the random table, running it
    /// twice gives the same IDs and AI slots.
    /// </summary>
    void OnValidate()
    {

        // aiCtr counts every friendly and enemy ship across all stages and is never reset between
        // stages, so AI slots are global. ctr hands out mission IDs starting from 1.
        int aiCtr = 0;
        int ctr = 1;
            #region setAI
        // Same nation, mission, stage order as WriteToFile, so the exported IDs and AI slots
        // follow this order.
        for (int k = 0; k < nationMission.Length; k++)
        {
            for (int x = 0; x < nationMission[k].missions.Length; x++)
            {
                nationMission[k].missions[x].ID = ctr;

                ctr++;
                for (int y = 0; y < nationMission[k].missions[x].stages.Length; y++)
                {
                    // Any previously entered playerPos is replaced by {0}.
                    nationMission[k].missions[x].stages[y].playerPos = new int[1];
                    nationMission[k].missions[x].stages[y].playerPos[0] = 0;

                    // The length is friendly plus enemy. With 2 friendly and 3 enemy ships,
                    // entries 0 to 1 come from friendly and entries 2 to 4 from enemy.
                    nationMission[k].missions[x].stages[y].aiUse = new MISSIONAI[nationMission[k].missions[x].stages[y].friendly.Length
                        + nationMission[k].missions[x].stages[y].enemy.Length];

                    int temp = 0;
                    for (temp = 0; temp < nationMission[k].missions[x].stages[y].friendly.Length; temp++)
                    {
                        nationMission[k].missions[x].stages[y].aiUse[temp] = new MISSIONAI();
                        // If earlier stages used 5 ships, this stage's first friendly ship gets
                        // useAI 5 and its data goes into AI[5].
                        nationMission[k].missions[x].stages[y].aiUse[temp].useAI = aiCtr;
                        nationMission[k].missions[x].stages[y].aiUse[temp].aiLevel = nationMission[k].missions[x].stages[y].friendly[temp].aiLevel;
                        nationMission[k].missions[x].stages[y].aiUse[temp].team = 0;
                        // The array reference is assigned, not copied, so this entry and the ship
                        // share one spwanPosUse array.
                        nationMission[k].missions[x].stages[y].aiUse[temp].spwanPosUse = nationMission[k].missions[x].stages[y].friendly[temp].spwanPosUse;
                        // The cast truncates the float rate toward zero.
                        nationMission[k].missions[x].stages[y].aiUse[temp].rate = (int)nationMission[k].missions[x].stages[y].friendly[temp].rate;

                        // Ships past the end of AI, or every ship when AI is null, still advance
                        // aiCtr but leave no AI entry.
                        if (AI != null && aiCtr < AI.Length)
                        {
                            // Empty slots are created so the copy below has a target.
                            if (AI[aiCtr] == null)
                                AI[aiCtr] = new AIDATA();
                            AI[aiCtr].aiName = nationMission[k].missions[x].stages[y].friendly[temp].aiName;
                            AI[aiCtr].aiShipName = nationMission[k].missions[x].stages[y].friendly[temp].aiShipName;
                            // guns and shipClass are assigned by reference, so the AI entry and
                            // the ship refer to the same arrays.
                            AI[aiCtr].guns = nationMission[k].missions[x].stages[y].friendly[temp].guns;
                            AI[aiCtr].shipClass = nationMission[k].missions[x].stages[y].friendly[temp].shipClass;
                            AI[aiCtr].useDefault = nationMission[k].missions[x].stages[y].friendly[temp].useDefault;
                        }
                        aiCtr++;
                    }
                    // Continues from friendly.Length. Subtracting that length maps an aiUse index
                    // back to an enemy index: with 2 friendly ships, aiUse[3] reads enemy[1].
                    for (temp = nationMission[k].missions[x].stages[y].friendly.Length; temp < nationMission[k].missions[x].stages[y].aiUse.Length; temp++)
                    {
                        nationMission[k].missions[x].stages[y].aiUse[temp] = new MISSIONAI();
                        nationMission[k].missions[x].stages[y].aiUse[temp].useAI = aiCtr;
                        nationMission[k].missions[x].stages[y].aiUse[temp].aiLevel = nationMission[k].missions[x].stages[y].enemy[temp - nationMission[k].missions[x].stages[y].friendly.Length].aiLevel;
                        nationMission[k].missions[x].stages[y].aiUse[temp].team = 1;
                        nationMission[k].missions[x].stages[y].aiUse[temp].spwanPosUse = nationMission[k].missions[x].stages[y].enemy[temp - nationMission[k].missions[x].stages[y].friendly.Length].spwanPosUse;
                        nationMission[k].missions[x].stages[y].aiUse[temp].rate = (int)nationMission[k].missions[x].stages[y].enemy[temp - nationMission[k].missions[x].stages[y].friendly.Length].rate;

                        if (AI != null && aiCtr < AI.Length)
                        {
                            if (AI[aiCtr] == null)
                                AI[aiCtr] = new AIDATA();

                            AI[aiCtr].aiName = nationMission[k].missions[x].stages[y].enemy[temp - nationMission[k].missions[x].stages[y].friendly.Length].aiName;
                            AI[aiCtr].aiShipName = nationMission[k].missions[x].stages[y].enemy[temp - nationMission[k].missions[x].stages[y].friendly.Length].aiShipName;
                            AI[aiCtr].guns = nationMission[k].missions[x].stages[y].enemy[temp - nationMission[k].missions[x].stages[y].friendly.Length].guns;
                            AI[aiCtr].shipClass = nationMission[k].missions[x].stages[y].enemy[temp - nationMission[k].missions[x].stages[y].friendly.Length].shipClass;
                            AI[aiCtr].useDefault = nationMission[k].missions[x].stages[y].enemy[temp - nationMission[k].missions[x].stages[y].friendly.Length].useDefault;
                        }
                        aiCtr++;
                    }

                    if (nationMission[k].missions[x].stages[y].battleArea.Length != 2)
                    {
                        nationMission[k].missions[x].stages[y].battleArea = new int[2];
                        nationMission[k].missions[x].stages[y].battleArea[0] = 2000;
                        nationMission[k].missions[x].stages[y].battleArea[1] = 2000;
                    }

                    if (nationMission[k].missions[x].stages[y].origin == null || nationMission[k].missions[x].stages[y].origin.Length != 2)
                    {
                        nationMission[k].missions[x].stages[y].origin = new int[2];
                        nationMission[k].missions[x].stages[y].origin[0] = 0;
                        nationMission[k].missions[x].stages[y].origin[1] = 0;
                    }

                    // Names count from 1, while StageID in the exports counts from 0.
                    nationMission[k].missions[x].stages[y].name = "Stage " + (y+1);
                }
            }
        }
        #endregion

        #region set PVP
        // PvP matches get the same kind of defaults, but with a 750 by 750 area.
        for (int x = 0; x < multiPlayMatch.Length; x++)
        {
            if (multiPlayMatch[x].origin == null || multiPlayMatch[x].origin.Length != 2)
            {
                multiPlayMatch[x].origin = new int[2];
                multiPlayMatch[x].origin[0] = 0;
                multiPlayMatch[x].origin[1] = 0;
            }

            if (multiPlayMatch[x].battleArea.Length != 2)
            {
                multiPlayMatch[x].battleArea = new int[2];
                multiPlayMatch[x].battleArea[0] = 750;
                multiPlayMatch[x].battleArea[1] = 750;
            }

            // (char)(i + 65) maps index 0 to 'A', 1 to 'B' and so on. Names are set only when
            // capturePoint is not null.
            if (multiPlayMatch[x].capturePoint != null)
                for (int i = 0; i < multiPlayMatch[x].capturePoint.Length; i++)
                    multiPlayMatch[x].capturePoint[i].name = multiPlayMatch[x].name + " Point " + (char)(i + 65);
        }
        #endregion

        // Random.value lies between 0 and 1, so every table entry is in that range.
        if (DoRandom)
        {
            RandomTable = new float[10000];
            for (int i = 0; i < RandomTable.Length; i++)
                RandomTable[i] = Random.value;
        }
    }

    #region exportTextData

    /// <summary>
    /// 數據導出到TXT檔
    /// </summary>
    public void WriteToFile()
    {
        // hasData is true when the file does not exist yet, so this header is written only into a
        // new file. Eight tab-separated tables are written in turn. Each is opened in Append mode
        // relative to the process working directory, so each export adds rows after those of
        // earlier exports.
        bool hasData = !System.IO.File.Exists("WarsMissionCfg.txt");
        // The using block disposes the writer, which flushes and closes the file before the next
        // table is opened.
        using (System.IO.StreamWriter file = new System.IO.StreamWriter(System.IO.File.Open("WarsMissionCfg.txt", System.IO.FileMode.Append)))
        {
            if (hasData)
                file.WriteLine("MissionID\tNationID\tNationAllow\tMaxTonAllow\tMissionTime");

            for (int k = 0; k < nationMission.Length; k++)
            {
                for (int x = 0; x < nationMission[k].missions.Length; x++)
                {

                    string allow = _getArrayAsString(nationMission[k].missions[x].nationAllow);
                    // Row: mission ID, nation index k, allowed-nations list, tonnage limit and
                    // mission time.
                    file.WriteLine(nationMission[k].missions[x].ID + "\t"
                                        + k + "\t"
                                        + allow + "\t"
                                        + nationMission[k].missions[x].maxTonAllow + "\t"
                                        + nationMission[k].missions[x].missionTime);
                }
            }
        }

        hasData = !System.IO.File.Exists("WarsMissionStageCfg.txt");
        using (System.IO.StreamWriter file = new System.IO.StreamWriter(System.IO.File.Open("WarsMissionStageCfg.txt", System.IO.FileMode.Append)))
        {
            file.WriteLine("StageID\tMissionID\tCondition\tNextStage\tPlayerPos\t");

            for (int k = 0; k < nationMission.Length; k++)
            {
                for (int x = 0; x < nationMission[k].missions.Length; x++)
                {
                    for (int y = 0; y < nationMission[k].missions[x].stages.Length; y++)
                    {
                        // condition and nextStage become bracketed lists; empty arrays become
                        // "null".
                        string condition = _getArrayAsString(nationMission[k].missions[x].stages[y].condition);
                        string nextStage = _getArrayAsString(nationMission[k].missions[x].stages[y].nextStage);

                        string friendly;
                        if (nationMission[k].missions[x].stages[y].friendly.Length > 0)
                            friendly = "[";
                        else
                            friendly = "null";

                        for (int i = 0; i < nationMission[k].missions[x].stages[y].friendly.Length; i++)
                        {
                            friendly += nationMission[k].missions[x].stages[y].friendly[i].ID.ToString();

                            if (i == nationMission[k].missions[x].stages[y].friendly.Length - 1)
                                friendly += "]";
                            else
                                friendly += ",";
                        }

                        string enemy;
                        if (nationMission[k].missions[x].stages[y].enemy.Length > 0)
                            enemy = "[";
                        else
                            enemy = "null";


                        for (int i = 0; i < nationMission[k].missions[x].stages[y].enemy.Length; i++)
                        {
                            enemy += nationMission[k].missions[x].stages[y].enemy[i].ID.ToString();

                            if (i == nationMission[k].missions[x].stages[y].enemy.Length - 1)
                                enemy += "]";
                            else
                                enemy += ",";
                        }

                        string enemyPos;
                        if (nationMission[k].missions[x].stages[y].AIPos.Length - nationMission[k].missions[x].stages[y].enemyPos > 0)
                            enemyPos = "[";
                        else
                            enemyPos = "null";

                        for (int i = nationMission[k].missions[x].stages[y].enemyPos; i < nationMission[k].missions[x].stages[y].AIPos.Length; i++)
                        {
                            enemyPos += nationMission[k].missions[x].stages[y].AIPos[i].ID.ToString();

                            if (i == nationMission[k].missions[x].stages[y].AIPos.Length - 1)
                                enemyPos += "]";
                            else
                                enemyPos += ",";
                        }

                        string playerPos;
                        if (nationMission[k].missions[x].stages[y].enemyPos > 0)
                            playerPos = "[";
                        else
                            playerPos = "null";

                        for (int i = 0; i < nationMission[k].missions[x].stages[y].enemyPos; i++)
                        {
                            playerPos += nationMission[k].missions[x].stages[y].AIPos[i].ID.ToString();

                            if (i == nationMission[k].missions[x].stages[y].enemyPos - 1)
                                playerPos += "]";
                            else
                                playerPos += ",";
                        }

						// The row holds the 0-based stage index, the mission ID, condition,
						// nextStage and playerPos, which OnValidate resets to "[0]".
						string temp = _getArrayAsString(nationMission[k].missions[x].stages[y].playerPos);

                        file.WriteLine(y + "\t"
										+ nationMission[k].missions[x].ID + "\t"
										+ condition + "\t"
										+ nextStage + "\t"
										+ temp);
                    }
                }
            }
        }

        hasData = !System.IO.File.Exists("WarsSpawnPosCfg.txt");
        using (System.IO.StreamWriter file = new System.IO.StreamWriter(System.IO.File.Open("WarsSpawnPosCfg.txt", System.IO.FileMode.Append)))
        {
            // One Transform variable is reused for every row.
            Transform temp = null;
            file.WriteLine("MissionID\tStageID\tPosID\tPosX\tPosY\tPosZ\tRotX\tRotY\tRotZ");

            // x2 counts every spawn row written, mission and PvP alike, for the log at the end.
            int x2 = 0;
            
            for (int k = 0; k < nationMission.Length; k++)
            {
                for (int x = 0; x < nationMission[k].missions.Length; x++)
                {
                    for (int y = 0; y < nationMission[k].missions[x].stages.Length; y++)
                    {
                        // Each mission spawn row holds the mission ID, the 0-based stage index and
                        // the index in spwanPos. It then holds the world position and the rotation
                        // as Euler angles in degrees.
                        for (int i = 0; i < nationMission[k].missions[x].stages[y].spwanPos.Length; i++)
                        {
                            int AIid = i;
                            temp = nationMission[k].missions[x].stages[y].spwanPos[i];

                            file.WriteLine(nationMission[k].missions[x].ID + "\t"
                                        + y + "\t"
                                        + AIid + "\t"
                                        + temp.position.x + "\t"
                                        + temp.position.y + "\t"
                                        + temp.position.z + "\t"
                                        + temp.rotation.eulerAngles.x + "\t"
                                        + temp.rotation.eulerAngles.y + "\t"
                                        + temp.rotation.eulerAngles.z);
                            x2++;
                        }
                    }
                }
            }

            // PvP rows reuse the same columns, with a group marker in the MissionID column and the
            // match index in the StageID column.
            for (int x = 0; x < multiPlayMatch.Length; x++)
            {
                for (int i = 0; i < multiPlayMatch[x].spwanPosA.Length; i++)
                {

                    temp = multiPlayMatch[x].spwanPosA[i];

                    file.WriteLine("-2" + "\t"
                                + x + "\t"
                                + i + "\t"
                                + temp.position.x + "\t"
                                + temp.position.y + "\t"
                                + temp.position.z + "\t"
                                + temp.rotation.eulerAngles.x + "\t"
                                + temp.rotation.eulerAngles.y + "\t"
                                + temp.rotation.eulerAngles.z);
                    x2++;
                }
                for (int i = 0; i < multiPlayMatch[x].spwanPosB.Length; i++)
                {

                    temp = multiPlayMatch[x].spwanPosB[i];

                    file.WriteLine("-1" + "\t"
                                + x + "\t"
                                + i + "\t"
                                + temp.position.x + "\t"
                                + temp.position.y + "\t"
                                + temp.position.z + "\t"
                                + temp.rotation.eulerAngles.x + "\t"
                                + temp.rotation.eulerAngles.y + "\t"
                                + temp.rotation.eulerAngles.z);
                    x2++;
                }

                for (int i = 0; i < multiPlayMatch[x].subPosA.Length; i++)
                {
                    temp = multiPlayMatch[x].subPosA[i];

                    file.WriteLine("-4" + "\t"
                                + x + "\t"
                                + i + "\t"
                                + temp.position.x + "\t"
                                + temp.position.y + "\t"
                                + temp.position.z + "\t"
                                + temp.rotation.eulerAngles.x + "\t"
                                + temp.rotation.eulerAngles.y + "\t"
                                + temp.rotation.eulerAngles.z);
                    x2++;
                }
                for (int i = 0; i < multiPlayMatch[x].subPosB.Length; i++)
                {
                    temp = multiPlayMatch[x].subPosB[i];

                    file.WriteLine("-3" + "\t"
                                + x + "\t"
                                + i + "\t"
                                + temp.position.x + "\t"
                                + temp.position.y + "\t"
                                + temp.position.z + "\t"
                                + temp.rotation.eulerAngles.x + "\t"
                                + temp.rotation.eulerAngles.y + "\t"
                                + temp.rotation.eulerAngles.z);
                    x2++;
                }
            }

            // Two stages with three spawns each, plus one match with four positions in each of its
            // four groups, logs 22.
            Debug.Log("totalSpawn : " + x2);
        }

        using (System.IO.StreamWriter file = new System.IO.StreamWriter(System.IO.File.Open("WarsMissionAICfg.txt", System.IO.FileMode.Append)))
        {
            file.WriteLine("MissionID\tStageID\tMissionAIID\tUseAINumber\tAiLevel\tTeam\tSpawnPosUse\tRate\t");

            for (int k = 0; k < nationMission.Length; k++)
            {
                for (int x = 0; x < nationMission[k].missions.Length; x++)
                {
                    for (int y = 0; y < nationMission[k].missions[x].stages.Length; y++)
                    {
                        for (int i = 0; i < nationMission[k].missions[x].stages[y].aiUse.Length; i++)
                        {
                            // The MissionAIID column receives the aiUse index i.
                            int spawnPosUse = i;

                            string spawPosUse;
                            if (nationMission[k].missions[x].stages[y].aiUse[i].spwanPosUse.Length > 0)
                                spawPosUse = "[";
                            else
                                spawPosUse = "null";

                            for (int i2 = 0; i2 < nationMission[k].missions[x].stages[y].aiUse[i].spwanPosUse.Length; i2++)
                            {
                                spawPosUse += nationMission[k].missions[x].stages[y].aiUse[i].spwanPosUse[i2].ToString();

                                if (i2 == nationMission[k].missions[x].stages[y].aiUse[i].spwanPosUse.Length - 1)
                                    spawPosUse += "]";
                                else
                                    spawPosUse += ",";
                            }

                            // Row: mission ID, stage index, aiUse index, AI slot, AI level, team
                            // (0 friendly, 1 enemy), spawn list and integer rate.
                            file.WriteLine(nationMission[k].missions[x].ID + "\t"
                                        + y + "\t"
                                        + spawnPosUse + "\t"
                                        + nationMission[k].missions[x].stages[y].aiUse[i].useAI + "\t"
                                        + nationMission[k].missions[x].stages[y].aiUse[i].aiLevel + "\t"
                                        + nationMission[k].missions[x].stages[y].aiUse[i].team + "\t"
                                        + spawPosUse + "\t"
                                        + nationMission[k].missions[x].stages[y].aiUse[i].rate);
                        }
                    }
                }
            }
        }

        using (System.IO.StreamWriter file = new System.IO.StreamWriter(System.IO.File.Open("WarsAICfg.txt", System.IO.FileMode.Append)))
        {
            file.WriteLine("AIID\tShipClass\tUseDefault\tGuns\tAIName\tAIShipName");

            // The row index x is the AI slot referred to by useAI in the mission AI table.
            for (int x = 0; x < AI.Length; x++)
            {
                string shipClass;
                // shipClass and guns use the same bracketed form as _getArrayAsString, with "null"
                // for empty arrays.
                if (AI[x].shipClass.Length > 0)
                    shipClass = "[";
                else
                    shipClass = "null";

                for (int i2 = 0; i2 < AI[x].shipClass.Length; i2++)
                {
                    shipClass += AI[x].shipClass[i2].ToString();

                    if (i2 == AI[x].shipClass.Length - 1)
                        shipClass += "]";
                    else
                        shipClass += ",";
                }

                // bool.ToString writes this as True or False.
                bool useDefault = AI[x].useDefault;

                string guns;
                if (AI[x].guns.Length > 0)
                    guns = "[";
                else
                    guns = "null";

                for (int i2 = 0; i2 < AI[x].guns.Length; i2++)
                {
                    guns += AI[x].guns[i2].ToString();

                    if (i2 == AI[x].guns.Length - 1)
                        guns += "]";
                    else
                        guns += ",";
                }

                int aiName = AI[x].aiName;
                int aiShipName = AI[x].aiShipName;

                file.WriteLine(x + "\t" + shipClass + "\t" + useDefault + "\t" + guns + "\t" + aiName + "\t" + aiShipName);
            }
        }

        // This table and the next two write their header only when creating a new file.
        hasData = !System.IO.File.Exists("WarsMultiPvpCfg.txt");
        using (System.IO.StreamWriter file = new System.IO.StreamWriter(System.IO.File.Open("WarsMultiPvpCfg.txt", System.IO.FileMode.Append)))
        {
            if (hasData)
                file.WriteLine("PvpID\tCondition\tBattleArea\tOrigin\tMapUse\tCapturePoint");

            for (int x = 0; x < multiPlayMatch.Length; x++)
            {
                string condition = _getArrayAsString(multiPlayMatch[x].condition);
                string battleArea = _getArrayAsString(multiPlayMatch[x].battleArea);
                string origin = _getArrayAsString(multiPlayMatch[x].origin);

                string capturePoint;
                // Only indices are written, so three points give "[0,1,2]".
                if (multiPlayMatch[x].capturePoint.Length > 0)
                    capturePoint = "[";
                else
                    capturePoint = "null";

                for (int i2 = 0; i2 < multiPlayMatch[x].capturePoint.Length; i2++)
                {
                    capturePoint += i2;

                    if (i2 == multiPlayMatch[x].capturePoint.Length - 1)
                        capturePoint += "]";
                    else
                        capturePoint += ",";
                }

                file.WriteLine(x + "\t"
							+ condition + "\t"
							+ battleArea + "\t"
							+ origin + "\t"
							+ multiPlayMatch[x].mapUse + "\t"
							+ capturePoint);
            }
        }

        hasData = !System.IO.File.Exists("WarsRandomTable.txt");
        using (System.IO.StreamWriter file = new System.IO.StreamWriter(System.IO.File.Open("WarsRandomTable.txt", System.IO.FileMode.Append)))
        {
            if (hasData)
                file.WriteLine("RandomID\tRandomValue\t");
            // One row per entry; the table changes only when DoRandom regenerates it in
            // OnValidate.
            for (int x = 0; x < RandomTable.Length; x++)
            {
                file.WriteLine(x + "\t" + RandomTable[x]);
            }
        }

        hasData = !System.IO.File.Exists("WarsCapturePointCfg.txt");
        using (System.IO.StreamWriter file = new System.IO.StreamWriter(System.IO.File.Open("WarsCapturePointCfg.txt", System.IO.FileMode.Append)))
        {
            if (hasData)
                file.WriteLine("PvpID\tPointID\tHasHQ\tHP\tRadius\tCaptureTime\tPosition");
            for (int x = 0; x < multiPlayMatch.Length; x++)
            {
                // PointID restarts at 0 for each match, so a point is identified by PvpID plus
                // PointID.
                for (int i = 0; i < multiPlayMatch[x].capturePoint.Length; i++)
                {
                    int pointID = i;
                    bool hasHQ = multiPlayMatch[x].capturePoint[i].hasHQ;
                    int hp = multiPlayMatch[x].capturePoint[i].hp;
                    int radius = multiPlayMatch[x].capturePoint[i].radius;
                    int captureTime = multiPlayMatch[x].capturePoint[i].captureTime;
                    string position = "[" + multiPlayMatch[x].capturePoint[i].position.x + "," + multiPlayMatch[x].capturePoint[i].position.y + "]";
                    file.WriteLine(x + "\t" + pointID + "\t" + hasHQ + "\t" + hp + "\t" + radius + "\t" + captureTime + "\t" + position);
                }
            }
        }

        // Reached only when every table was written without an exception.
        Debug.LogWarning(this.gameObject.name + " export completed");
    }
	
    /// <summary>
    /// Turns an int array into the bracketed form: {4} gives "[4]", {1,2,3} gives "[1,2,3]" and an
    /// empty array gives "null". The last element closes the bracket instead of adding a comma.
    /// </summary>
    private string _getArrayAsString(int[] targetArray)
    {
        string targetString;
        if (targetArray.Length > 0)
            targetString = "[";
        else
            targetString = "null";

        for (int j = 0; j < targetArray.Length; j++)
        {
            targetString += targetArray[j].ToString();

            if (j == targetArray.Length - 1)
                targetString += "]";
            else
                targetString += ",";
        }

        return targetString;
    }

    /// <summary>
    /// Reads the bracketed form back for single-digit values. Brackets and commas are skipped, and
    /// every other character is parsed on its own as one digit, so "[1,2]" gives {1,2}. Any other
    /// character, such as a space or a letter, makes int.Parse throw.
    /// </summary>
    private int[] _getStringAsArray(string str)
    {
        List<int> tempList = new List<int>();
        for (int i = 0; i < str.Length; i++)
        {
            if(str[i] == '[' || str[i] == ',' || str[i] == ']')
            {
                continue;
            }

            int temp = int.Parse(str[i].ToString());
            tempList.Add(temp);
        }

        int[] returnArray = new int[tempList.Count];
        for (int i = 0; i < returnArray.Length; i++)
            returnArray[i] = tempList[i];
        return returnArray;
    }

    /// <summary>
    /// Float version of the same format; each value goes through float.ToString, so {0.5} becomes
    /// "[0.5]".
    /// </summary>
    private string _getArrayAsString(float[] targetArray)
    {
        string targetString;
        if (targetArray.Length > 0)
            targetString = "[";
        else
            targetString = "null";

        for (int j = 0; j < targetArray.Length; j++)
        {
            targetString += targetArray[j].ToString();

            if (j == targetArray.Length - 1)
                targetString += "]";
            else
                targetString += ",";
        }

        return targetString;
    }
    #endregion
}
