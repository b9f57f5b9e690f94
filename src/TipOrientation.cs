public enum TipOrientation{
	/// <summary>
	/// Starts at 0, so an unset value is TO_LT.
	/// </summary>
	TO_LT = 0,//左->上
	TO_LB = 1,//左->下
	TO_RT = 2,//右->上
	TO_RB = 3 //右->下
}
