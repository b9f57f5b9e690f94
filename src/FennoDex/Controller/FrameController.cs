namespace FennoDex.Controller{
	/*
	 * 窗口
	 */
	public class FrameController : AbstractController{
		
	}
}
