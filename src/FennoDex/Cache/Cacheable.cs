using UnityEngine;
using FennoDex.Lua;
namespace FennoDex.Cache{
	//所有具备cache能力的类的基类
	//控制GameObject的创建，销毁
	public class Cacheable : LuaWrapper {
		//将类重置为类似于init之后未执行任何操作后的状态
		public virtual void reset(){

		}
	}
}
