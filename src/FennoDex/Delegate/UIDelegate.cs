/*
 * Lua-backed component that implements IUIDelegate with input handlers for click, submit, hover,
 * press, drag, drop, key and similar events, all of which have empty bodies. Only onClick is
 * virtual, so subclasses can react to clicks by overriding it. The other handlers can only be
 * hidden with new.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FennoDex.Log;
using FennoDex.Util; 
using FennoDex.Delegate;
using FennoDex.Lua;
using FennoDex.Event; 
using FennoDex.Resource; 
using FennoDex.Application; 

using com.model.thrift.game;

namespace FennoDex.Delegate
{
    public class UIDelegate : LuaWrapper, IUIDelegate
    {
        public List<String> functionList;

        private void Start()
        {

        }

        /// <summary>
        /// The one overridable handler; the base version does nothing.
        /// </summary>
        public virtual void onClick(GameObject obj)
        {

        }

        /// <summary>
        /// These handlers are non-virtual no-ops, so a call through a UIDelegate reference always
        /// reaches these empty bodies.
        /// </summary>
        public void onSubmit(GameObject obj)
        { }

        public void onDoubleClick(GameObject obj)
        { }

        public void onHover(GameObject obj, bool isOver)
        { }

        public void onPress(GameObject obj, bool isPressed)
        { }

        public void onSelect(GameObject obj, bool selected)
        { }

        public void onScroll(GameObject obj, float delta)
        { }

        public void onDrag(GameObject obj, Vector2 delta)
        { }

        public void onDrop(GameObject obj, GameObject go)
        { }

        public void onInput(GameObject obj, String text)
        { }

        public void onKey(GameObject obj, KeyCode key)
        {

        }
    }
}
