/// <summary>
/// Part property kinds, each equal to a PropertyName value, so a value can be cast directly between
/// the two enums.
/// </summary>
public enum Wars_PartPropertyType
{
    Speed = (int)PropertyName.MoveSpeed,
    TurnSpeed = (int)PropertyName.MaxTurn,
    HP = (int)PropertyName.MaxHP,
    Sight = (int)PropertyName.SightRange,
    GunRange = (int)PropertyName.RangeMainGun,
    TorpedoRange = (int)PropertyName.RangeTorp,
    GunDamage = (int)PropertyName.MainGunDmg,
    TorpedoDamage = (int)PropertyName.TorpDmg,
    AntisubDamage = (int)PropertyName.AntisubDmg,
    Displacement = (int)PropertyName.Displacement,
    Score = (int)PropertyName.ScoreRank,
}
