/*
 * Plain record for one cached GameObject: its time stamp, its in-use flag and its Cacheable
 * controllers.
 */
using UnityEngine;
using FennoDex.Application;

namespace FennoDex.Cache
{
    class CacheObject
    {
        public CacheObject() : base()
        {
        }

        public long timeStamp;
        public GameObject obj;
        public bool inUse;
		public Cacheable[] controllers;//保存该缓存上的特殊控制器
    }
}
