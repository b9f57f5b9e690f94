/*
 * Picks which config texts to fetch, downloads those whose saved version differs, then leaves the
 * loading screen. execute takes the text list from the world variable when its TestFlag is 0,
 * otherwise from DRootConfig, and compares each entry's Ver with the version saved in PlayerPrefs
 * under its name. Entries to fetch go through BaseLoader.load with callback; the rest are queued
 * for loadFromLocal. callback saves the version and advances the loading bar, and after the last
 * download switchScene loads the local files, hides loading and either runs the next NewbFSM step
 * or switches to Home.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

using FennoDex.Action;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Log;
using FennoDex.UI;
using FennoDex.Application;
using FennoDex.Loader;

using LitJson;
using com.model.thrift.global;

public class ConfigLoadAction : NormalAction
{
    /// <summary>
    /// Count of downloads started; each completed one adds 0.6 / sum to the loading bar, for
    /// example 0.15 each when 4 files are fetched.
    /// </summary>
    private int sum;    
    private List<DRootConfigText> textList = new List<DRootConfigText>();
    private List<string> downloadList = new List<string>();
    private List<string> downloadListFromLocal = new List<string>();


    public override void execute(IEvent e)
    {
        base.execute(e);

        if (FennoDexApplication.Instance.Variables.ContainsKey("world"))
        {
            com.model.thrift.global.DWorld global = FennoDexApplication.Instance.Variables["world"] as com.model.thrift.global.DWorld;
            // An empty or null world TextList falls through to DRootConfig below.
            if ((global.TestFlag == 0) && (global.TextList != null))
            {
                this.textList = global.TextList;
            }
        }

        if (this.textList.Count == 0)
        {
            com.model.thrift.global.DRootConfig root = FennoDexApplication.Instance.Config["DRootConfig"] as DRootConfig;
            this.textList = root.Text;
        }


        foreach (DRootConfigText item in this.textList)
        {
            string fileName = item.Name;
            bool preLoad = item.Preload;
            bool download = true;
            long version = item.Ver;         

            // Names ending in xml are always downloaded; for others, a saved version equal to Ver
            // skips the download. long.Parse throws if the saved string is not a number.
            if (!fileName.EndsWith("xml")&&PlayerPrefs.HasKey(fileName))
            { 
                string ver = PlayerPrefs.GetString(fileName, "0");
                long verInLocal = long.Parse(ver);
                if (verInLocal == version)
                {
                    download = false;
                }
            }

            if (download)
            {
                downloadList.Add(fileName);
                string url = (string)(FennoDexApplication.Instance.Variables["url"]);
                string path = url + item.Url;

                // The returned loader is not kept; completion arrives only through callback with
                // the file name.
                ILoader loader = BaseLoader.load(path, fileName, callback);

            }
            else
            {
                downloadListFromLocal.Add(fileName);
            }
        }
        this.sum = downloadList.Count;

        // With nothing to download callback never fires, so switchScene runs at once.
        if (downloadList == null || downloadList.Count == 0)
        {
            this.switchScene();
        }
        
    }

    /// <summary>
    /// Saving Ver lets the next run skip this file; a name not in downloadList leaves the count
    /// unchanged.
    /// </summary>
    public void callback(string fileName)
    {
        foreach (DRootConfigText item in textList)
        {
            if (item.Name.Equals(fileName))
            {
                PlayerPrefs.SetString(fileName, item.Ver.ToString());
                break;
            }
        }
        
        downloadList.Remove(fileName);
        UIManager.loading.addValue(0.6f / this.sum);
        if (downloadList.Count == 0)
        {
            this.switchScene();
        }
    }

    public void switchScene()
    {
        UIManager.loading.setValue(0.99f); 
        // Local files are loaded only here, after every download has returned.
        foreach (string item in downloadListFromLocal)
        {
            BaseLoader.loadFromLocal(item);
        }
        
        UIManager.loading.hide();
        ResourceLoadAction.isLoading = false;
        FennoDexApplication.Instance.Variables["isFriendHome"] = false;

        // init must run before shouldBeRun is read; finish below runs in either branch.
        NewbFSM.instance.init();

        if (NewbFSM.instance.shouldBeRun)
        {
            NewbFSM.instance.executeNextStep(true);
        }
        else
        {
            GameEvent e = LuaUtil.createGameEvent("Game.SwitchScene");
            LuaUtil.setGameEventParam(e, "sceneName", "Home");

            EventManager.Instance.pushEvent(e, FennoDexApplication.Instance.gameObject);
        }

        
        finish();
    }
}
