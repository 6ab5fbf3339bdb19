public static class Wars_GunSetData
{
    public static class GunType
    {
        public const int gunBig = (int)GunTypeShortForm.gun;
        public const int gunTorpedo = (int)GunTypeShortForm.tpd;
        public const int gunAAMount5 = (int)GunTypeShortForm.aaa;
        public const int gunDepthCharge = (int)GunTypeShortForm.asw;
        public const int gunMortar = (int)GunTypeShortForm.wtpd + 1;
        public const int gunAAMount10 = (int)GunTypeShortForm.wtpd + 2;
    }
}
