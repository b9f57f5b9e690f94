using UnityEngine;
using FennoDex.Controller;
using FennoDex.Application;
using FennoDex.Event;
using FennoDex.Network.Http;
using com.message.thrift.city;
using com.model.thrift.game;
using FennoDex.Util;
using FennoDex.UI;
using FennoDex.Animation;
using LitJson;
using com.model.bean.game.spec;

/// <summary>
/// 世界地图章节item控制
/// </summary>
public class UIWorldChapterItemController : UIItemController
{
    /// <summary>
    /// 解开时物体
    /// </summary>
    public GameObject title1;

    /// <summary>
    /// 锁住时物体
    /// </summary>
    public GameObject title2;

    /// <summary>
    /// 锁住时的章节序数
    /// </summary>
    public UILabel lockedText;

    /// <summary>
    /// 锁住时的章节贴图
    /// </summary>
    public UITexture lockedTex;

    /// <summary>
    /// 开启时的章节序数
    /// </summary>
    public UILabel chapterName;

    /// <summary>
    /// 开启时的章节贴图
    /// </summary>
    public UITexture chapterTex;

    /// <summary>
    /// 为解锁的贴图
    /// </summary>
    public Texture[] textures;

    /// <summary>
    /// 是否锁住
    /// </summary>
    public bool isLocked { get; set; }

    /// <summary>
    /// 第几章
    /// </summary>
    public int chapter { get; set; }

    /// <summary>
    /// 初始化item
    /// </summary>
    /// <param name="param">Parameter.</param>
    public override void InitItem(object param){
        if (isLocked) {
            title1.SetActive(false);
            title2.SetActive(true);
            // The label text is a template split on '#', so it must hold exactly one '#'; with
            // none, texts[1] throws. The locked title shows chapter-1, e.g. chapter 3 renders "2".
            string[] texts = lockedText.text.Split(new char[]{'#'});
            lockedText.text = texts[0] + (chapter-1).ToString() + texts[1];
            // Both branches index textures by chapter-1, so chapter must be 1..textures.Length;
            // chapter 0 throws.
            lockedTex.mainTexture = textures[chapter-1];
        } else {
            title1.SetActive(true);
            title2.SetActive(false);
            // Same one-'#' template rule as the locked branch, but here the chapter number is
            // shown unchanged.
            string[] texts = chapterName.text.Split(new char[]{'#'});
            chapterName.text = texts[0] + chapter.ToString() + texts[1];
            chapterTex.mainTexture = textures[chapter-1];
        }
    }
}
