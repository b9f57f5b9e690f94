/*
 * Builds the grid of medicine slots for a battle picker. init stores its string parameter in name
 * and reads the bag and the shared "MedicaList" from the application variables. It keeps only
 * entries whose spec type is below 7 and creates as many prefab cells as the larger of the bag's
 * initial count and the kept count. The first cells get their item data and the name under
 * "worldChooseMedica", with their property panel shown; the remaining cells stay as empty slots.
 */
using System;
using System.Collections.Generic;
using com.model.bean.game.spec;
using com.model.thrift.game;

public class UIBattleMedicaController : UIController
{
    public UnityEngine.Transform medicaGridTransform;
    public UnityEngine.Object medicaItemPrefab;

    private List<DMedica> medicaList;

    public DBag bagProfile
    {
        set;
        get;
    }
    public String name
    {
        set;
        get;
    }

    public override void init(Object param)
    {
        name = (String)param;
        medicaList = new List<DMedica>();

        LitJson.JsonData stringsConfig = FennoDex.Application.FennoDexApplication.Instance.Config["string"] as LitJson.JsonData;
        bagProfile = FennoDex.Application.FennoDexApplication.Instance.Variables["DBag"] as DBag;

        List<DMedica> medicaListTmp = FennoDex.Application.FennoDexApplication.Instance.Variables["MedicaList"] as List<DMedica>;

        // Each entry's spec is looked up by RefId, and entries keep their original order.
        foreach (var medicaItem in medicaListTmp)
        {
            IMedica medica = FennoDex.Application.FennoDexApplication.getSpecItem<IMedica>(medicaItem.RefId);

            if (medica.Type < 7)
            {
                medicaList.Add(medicaItem);
            }
        }

        int initCount = FennoDex.Application.FennoDexApplication.getSpecItem<IBag>("ibag-equip").InitCount;
        int medicaCount = medicaList.Count;
        // Example: with an initial count of 20 and 3 kept items there are 20 cells, 17 of them
        // empty; with 25 kept items there are 25 cells and none is empty.
        int maxCount = initCount > medicaCount ? initCount : medicaCount;

        // The index starts at 1 so that cells are named "1" to maxCount, and medicaList[i - 1] is
        // the item for cell i.
        for (int i = 1; i <= maxCount; i++)
        {
            UnityEngine.GameObject item = UnityEngine.Object.Instantiate(medicaItemPrefab) as UnityEngine.GameObject;
            FennoDex.Util.LuaUtil.initGameObject(item, medicaGridTransform, i.ToString());
            if (i <= medicaCount)
            {
                item.transform.FindChild("diban").FindChild("property").gameObject.SetActive(true);

                DMedica medicaItem = medicaList[i - 1];

                String refId = medicaItem.RefId;
                IMedica medica = FennoDex.Application.FennoDexApplication.getSpecItem<IMedica>(refId);
                UIItemController cell = item.GetComponent<UIItemController>();
                System.Collections.Generic.Dictionary<string, object> param2 = new System.Collections.Generic.Dictionary<string, object>();
                param2.Add("itemData", medicaList[i - 1]);
                param2.Add("worldChooseMedica", name);
                cell.InitItem(param2);
            }
            else
            {
                item.transform.FindChild("diban").FindChild("property").gameObject.SetActive(false);
            }
        }

    }

    void OnEnable()
    {
    }
}
