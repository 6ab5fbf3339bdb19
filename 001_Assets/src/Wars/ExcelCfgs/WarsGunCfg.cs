/*
 * Builds a WarsGunCfg from one weapon row of forty-six cells. Most cells convert directly to ints,
 * floats or strings. Two cells are enum names turned into integer codes, and two are lists split
 * with GetItemsFromArray. The column order differs from the field declaration order, so edits must
 * follow string2Item's reads rather than the field list. A row of any other length is logged with
 * the file path.
 */
using System.Collections.Generic;
using System;
using UnityEngine;


namespace NorneDor
{
    public class WarsGunCfg : BaseCfg
    {
        public string Name;
        public string Desc;
        public int GunType;
        public int NationID;
        public float MaxShootAngle;
        public float Range;
        public float TorpSpeed;
        public int Damage;
        public float DebuffRate;
        public float Reload;
        public float ArmorPiercing;
        public float RotateSpeed;
        public float GunInch;
        public int BarrelCount;
        public float SpreadX;
        public float SpreadY;
        public int Space;
        public int Year;
        public int Weight;
        public float RecoilForce;
        public int Cost;
        public int Sell;
        public int Magazine;
        public List<int> BulletType = new List<int>();
        public int Bind;
        public int CostPerBind;
        public int SellPerBind;
        public int WeightPerBind;
        public string BulletModel;
        public string ParticleUse;
        public string SoundUse;
        public List<int> DefaultBulletCount = new List<int>();
        public int PathType1;
        public int PathType2;
        public float DroppingForce1;
        public float DroppingForce2;
        public string FileName;
        public string ModelName;
        public string IconName;
        public string HitWaterParticleID1;
        public string HitWaterParticleID2;
        public string HitShipParticleID1;
        public string HitShipParticleID2;
        public string HitMountainParticleID1;
        public string HitMountainParticleID2;

        public override void string2Item<T>(string path, T item, string[] str)
        {
            bool test = item is WarsGunCfg;
            if (!test)
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsGunCfg");
            }
            WarsGunCfg temp = item as WarsGunCfg;
            int index = 0;
            temp.ID = Convert.ToInt32(str[index++]);
            temp.Name = str[index++];
            temp.Desc = str[index++];
            // The cell must name a GunTypeShortForm member, matched ignoring case. Enum.Parse also
            // accepts a numeric string and throws ArgumentException on an unknown name. The enum
            // value is stored as its int.
            temp.GunType = (int)(GunTypeShortForm)(Enum.Parse(typeof(GunTypeShortForm), str[index++], true));
            // The same pattern for the nation column against NationShortForm; the text is
            // lowercased before the case-insensitive match.
            temp.NationID = (int)(NationShortForm)(Enum.Parse(typeof(NationShortForm), str[index++].ToLower(), true));
            temp.MaxShootAngle = Convert.ToSingle(str[index++]);
            temp.Range = Convert.ToSingle(str[index++]);
            temp.TorpSpeed = Convert.ToSingle(str[index++]);
            // Reload, RotateSpeed and GunInch come before Damage in the table, unlike their field
            // order. Float cells are parsed with the current culture's decimal separator.
            temp.Reload = Convert.ToSingle(str[index++]);
            temp.RotateSpeed = Convert.ToSingle(str[index++]);
            temp.GunInch = Convert.ToSingle(str[index++]);
            temp.BarrelCount = Convert.ToInt32(str[index++]);
            temp.Year = Convert.ToInt32(str[index++]);
            temp.Weight = Convert.ToInt32(str[index++]);
            // Damage follows Weight in the row, even though it is declared earlier.
            temp.Damage = Convert.ToInt32(str[index++]);
            temp.DebuffRate = Convert.ToSingle(str[index++]);
            temp.ArmorPiercing = Convert.ToSingle(str[index++]);
            temp.Space = Convert.ToInt32(str[index++]);
            temp.SpreadX = Convert.ToSingle(str[index++]);
            temp.SpreadY = Convert.ToSingle(str[index++]);
            temp.RecoilForce = Convert.ToSingle(str[index++]);
            temp.Cost = Convert.ToInt32(str[index++]);
            temp.Sell = Convert.ToInt32(str[index++]);
            temp.Magazine = Convert.ToInt32(str[index++]);
            // Blank items are dropped before conversion, so a blank cell leaves BulletType empty.
            string[] bulletTypes = GetItemsFromArray(str[index++]);

            for (int i = 0; i < bulletTypes.Length; i++)
            {
                if (!bulletTypes[i].Equals(string.Empty))
                {
                    int temp1 = Convert.ToInt32(bulletTypes[i]);
                    temp.BulletType.Add(temp1);
                }
            }
            // Parsed with the same blank-skipping rule as BulletType.
            string[] DefaultBulletCounts = GetItemsFromArray(str[index++]);

            for (int i = 0; i < DefaultBulletCounts.Length; i++)
            {
                if (!DefaultBulletCounts[i].Equals(string.Empty))
                {
                    int temp1 = Convert.ToInt32(DefaultBulletCounts[i]);
                    temp.DefaultBulletCount.Add(temp1);
                }
            }
            // Four integer cells follow the two lists: Bind and its per-bind cost, sell and weight
            // values.
            temp.Bind = Convert.ToInt32(str[index++]);
            temp.CostPerBind = Convert.ToInt32(str[index++]);
            temp.SellPerBind = Convert.ToInt32(str[index++]);
            temp.WeightPerBind = Convert.ToInt32(str[index++]);
            temp.BulletModel = str[index++];
            temp.ParticleUse = str[index++];
            temp.SoundUse = str[index++];
            temp.PathType1 = Convert.ToInt32(str[index++]);
            temp.PathType2 = Convert.ToInt32(str[index++]);
            temp.DroppingForce1 = Convert.ToSingle(str[index++]);
            temp.DroppingForce2 = Convert.ToSingle(str[index++]);
            // The remaining nine cells are strings stored as written, with no lookup or existence
            // check.
            temp.FileName = str[index++];
            temp.ModelName = str[index++];
            temp.IconName = str[index++];
            temp.HitWaterParticleID1 = str[index++];
            temp.HitWaterParticleID2 = str[index++];
            temp.HitShipParticleID1 = str[index++];
            temp.HitShipParticleID2 = str[index++];
            temp.HitMountainParticleID1 = str[index++];
            temp.HitMountainParticleID2 = str[index++];

            // Forty-six cells are expected: twenty-four scalars, two lists, then twenty more
            // scalars and strings.
            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
