/*
 * Loader contract: framework loading reports completion through a callback given a name, while
 * file loading takes no callback.
 */
namespace FennoDex.Loader
{
    /**
     * @brief Loader回调接口
     * Loader加载完成回调接口
     */
    public delegate void Callback(string name); 

    /**
     * @brief 资源加载接口
     * 根据不同的资源加载方式产生不同的Loader
     */
    public interface ILoader
    {
        void loadByFramework(string path, string fileName, Callback callback);
		
        void loadFromFile(string path, string file);
    }
}
