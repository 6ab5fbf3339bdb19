using System;

/// <summary>
/// Plain data holder for one store entry. Icon, nation and description are numeric IDs. Normal and
/// VIP prices are kept as separate fields.
/// </summary>
public class Store
{
    public int Type;
    public bool NeedFlag;
    /// <summary>
    /// 商品ID
    /// </summary>
    public int ID;
    /// <summary>
    /// 道具ID
    /// </summary>
    public int ItemID;
    /// <summary>
    /// 图标ID
    /// </summary>
    public int IconID;
    /// <summary>
    /// 国家
    /// </summary>
    public int Nation;
    /// <summary>
    /// 介绍文本
    /// </summary>
    public int DescriptionID;
    /// <summary>
    /// 数量
    /// </summary>
    public int Amount;
    /// <summary>
    /// 银币价格
    /// </summary>
    public int CostN;
    /// <summary>
    /// 金币价格
    /// </summary>
    public int CostG;
    /// <summary>
    /// VIP指定银币价格
    /// </summary>
    public int VIPCostN;
    /// <summary>
    /// VIP指定金币价格
    /// </summary>
    public int VIPCostG;
}
