    /// <summary>
    /// Implicit values 0 to 7; reordering members renumbers them.
    /// </summary>
    public enum StoreGroup
    {
        LimitTime, //时间限购
        Ship,   //军舰
        Officer,    //高级军官
        Dock,   //船位
        Consume, //消耗品
        VIP,  //VIP Monthly Card
        Recharge,  //充值
        Draw,
    }
