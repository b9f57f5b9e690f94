/*
 * Abstract base for interactive level items that carry a monster prefab and anchor; subclasses set
 * themselves up from Thrift level data and a camera transform.
 */
using FennoDex.Controller;
using FennoDex.Util;
using FennoDex.Cache;

using Thrift.Protocol;
using com.model.thrift.game;
using UnityEngine;

public abstract class LevelItemController : ReloadableController, IInteractional
{
    public GameObject monsterPrefab;
    public Transform monsterAnchor;
    public abstract void initLevelItem(TBase levelData, Transform cameraTrans);
}
