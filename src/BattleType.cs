public enum  BattleType {
	/// <summary>
	/// Explicit numbers; renumbering one changes the meaning of any stored integer.
	/// </summary>
	BT_PVE_WORLD = 1,	//世界副本
	BT_PVE_SKY = 2,		//天空竞技场
	BT_PVE_KING = 3,	//王者之路
	BT_PVP_ARENA = 4,	//PVP竞技场
	BT_PVE_NEWB = 5 //新手教程
}
