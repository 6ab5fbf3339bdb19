/// <summary>
/// NormalMoney aliases None, so both equal zero and compare equal.
/// </summary>
public enum MoneyCfgID
{
	None = 0,
	NormalMoney = None,
	Silver = 1,
	Medal = 2,
	ShaoDangQuan = 3,
	Gold = 4,
	PartNormalExp = 5,
	PartGoldExp = 6,
}
