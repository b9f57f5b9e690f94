/*
 * Drives the loading bar through a version check and an initial bundle load. The bar resets to 0;
 * when the load_from_local constant is true, the action finishes immediately. Otherwise
 * FixedUpdate creeps the bar up during the check, the check callback jumps it to 0.33 and loads
 * "Global", and each bundle callback adds its share until all have reported.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FennoDex.Action;
using FennoDex.Resource;
using FennoDex.UI;
using FennoDex.Event;
using FennoDex.Application;

public class ResourceLoadAction : FrameAction
{
    public GameObject obj;
    private long sum;
    private List<string> bundleInitList = new List<string>();
    /// <summary>
    /// Stays true until checkCallback runs, which ends FixedUpdate's creeping.
    /// </summary>
    private bool inCheck = true;

    public static bool isLoading = false;

    public override void execute(IEvent e)
    {
        base.execute(e);

        UIManager.loading.setValue(0f);

        object value = null;
        if (FennoDexApplication.Instance.Constant.TryGetValue("load_from_local", out value))
        {
            bool fromLocal = (bool)value;
            if (fromLocal)
            {
                finish();
                return;
            }
        }
        ResourceManager.Instance.checkVersion(new ResourceManager.Callback(checkCallback));
    }

    public void checkCallback(string name)
    {
        inCheck = false;
        bundleInitList.Add("Global");
        UIManager.loading.setValue(0.33f);

        if (bundleInitList.Count == 0)
        {
            finish();
        }
        else
        {
            foreach (string bundleName in bundleInitList)
            {
                ResourceManager.Instance.loadBundle(bundleName, new ResourceManager.Callback(initCallback));
            }
        }
    }

    public void initCallback(string name)
    {
        sum++;
        // Each bundle adds an equal share of 0.33. With the single "Global" bundle, the bar goes
        // from 0.33 to 0.66 and the action finishes.
        UIManager.loading.addValue(0.33f / bundleInitList.Count);
        if (sum == bundleInitList.Count)
        {
            finish();
        }
    }

    public void FixedUpdate()
    {
        // Adds 0.03 per call while the check is pending, stopping once the value is above 0.3.
        if(inCheck && UIManager.loading.getValue() <= 0.3f) 
        {
            UIManager.loading.addValue(0.03f);
        }
    }

}
