/*
 * Base controller: a Cacheable with an empty click handler that subclasses may override.
 */
using UnityEngine;
using FennoDex.Cache;
namespace FennoDex.Controller{
	/**
	 * 控制器基类
	 */
	public class AbstractController : Cacheable{
		public virtual void onClick(){}
	}
}
