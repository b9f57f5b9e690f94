namespace FennoDex.Event{
	/// <summary>
	/// Names for game events. These are plain static fields, not constants, so they can be
	/// reassigned at runtime.
	/// </summary>
	public class GameEventType{
		//start application
		public static string START_APPLICATION  = "Game.StartApplication";
		//start a scene
		public static string START_SCENE = "Game.StartScene";
		//change scene
		public static string SWITCH_SCENE = "Game.SwitchScene";
		//点击Cell
		public static string CLICK_CELL = "Game.ClickCell";
		//点击building
		public static string CLICK_BUILDING = "Game.ClickBuilding";
		//pop some ui
		public static string POP_UI = "Game.PopUI";
	}
}
