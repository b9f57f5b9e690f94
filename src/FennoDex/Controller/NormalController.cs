using FennoDex.Resource;
using FennoDex.Application;
using FennoDex.Loader;
using FennoDex.Cache;
namespace FennoDex.Controller{
	/**
	 * Common controller
	 */
	public class NormalController : AbstractController{
		
	}
}
