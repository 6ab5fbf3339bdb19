//大类型(排序)
public enum BASICHULLClASSIFICATION
{
    BB=1,//战列舰
    CR,//巡洋战列舰
    DD,//驱逐舰
    SS,//潜艇
    CV,//航母
    /// <summary>
    /// count is 6, one past the last member, because numbering starts at 1.
    /// </summary>
    count,
}
//细类型
public enum HULLClASSIFICATION
{
    //大类型
    DD=1,//驱逐舰
    CL,//轻巡洋舰
    CA,//重巡洋舰
    BC,//巡洋战列舰
    BB,//战列舰
    SS,//潜艇
    CV,//航母
    CG,//火箭炮舰
    SU,//护卫舰
    CN,//重山炮舰
    MC,//攻击艇
    UN,//无
}
