public static class Wars_GunSetData
{
    // The gun kinds by WeaponControl's weapon sets. Set 2 (gunMortar, gunAAMount5, gunAAMount10) is the one the HUD aims and shows as
    // torpedoes (GunAimer, the torpedo ammo button, TutorialWeaponSwtich), so it takes the torpedo kinds (1, 4, 5 in Wars_SceneManage's
    // torpedo reloads); set 4 (gunTorpedo, gunDepthCharge) the other two.
    public static class GunType
    {
        public const int gunBig = (int)GunTypeShortForm.gun;
        public const int gunTorpedo = (int)GunTypeShortForm.aaa;
        public const int gunAAMount5 = (int)GunTypeShortForm.stpd;
        public const int gunDepthCharge = (int)GunTypeShortForm.asw;
        public const int gunMortar = (int)GunTypeShortForm.tpd;
        public const int gunAAMount10 = (int)GunTypeShortForm.wtpd;
    }
}
