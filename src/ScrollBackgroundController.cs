/*
 * Builds an endless horizontal background from three tiles that are recycled around the camera.
 * Update finds the tile-width slot that holds the camera in this object's local space and places
 * the matching tile there, with one tile on each side. It names each tile after its slot number
 * and calls onUpdateItem for tiles whose slot changed. LateUpdate moves the whole object by an
 * auto-scroll offset plus a parallax share of the camera's movement since Start. Start sets
 * myTrans, itemArray and the tile width that both rely on.
 */
using UnityEngine;

using FennoDex.Util;
using FennoDex.Controller;

public class ScrollBackgroundController : FrameController
{
    public GameObject camera;
    public Transform cameraTrans;
    protected Vector3 origCameraPos;
    protected Vector3 origPos;
    private float cameraSize;
    public float speed;
    public Transform item1Trans;
    public Transform item2Trans;
    public Transform item3Trans;
    private Vector3 origItemPos1;
    private Vector3 origItemPos2;
    private Vector3 origItemPos3;
    private float offset;
    protected Transform myTrans; //图片片源
    /// <summary>
    /// When false the object neither auto-scrolls nor follows the camera, but tiles still recycle
    /// in Update.
    /// </summary>
    public bool followCamera = true;
    /// <summary>
    /// Parallax share of camera movement: 1 keeps pace with the camera, 0.5 moves half as far.
    /// </summary>
    public float factor = 1.0f;
    /// <summary>
    /// Tile i always holds slots whose number is i modulo 3, so no two tiles share a slot.
    /// </summary>
    private Transform[] itemArray = new Transform[3];
    /// <summary>
    /// Slot numbers last passed through onUpdateItem; the sentinel makes the first Update treat
    /// every tile as changed.
    /// </summary>
    private int[] idxArray = new int[]{-999999,-999999,-999999 };
    private float distance;

    public float itemDistance
    {
        get
        {
            return distance;
        }
        set
        {
            distance = value;
        }
    }

	// Use this for initialization
	void Start ()
    {
        origCameraPos = camera.transform.position;
        origPos = transform.position;
        origItemPos1 = item1Trans.localPosition;
        origItemPos2 = item2Trans.localPosition;
        origItemPos3 = item3Trans.localPosition;
        // Unless set through itemDistance, the width is the x spacing of the first two tiles: x
        // -10 and 10 give 20.
        if (distance == 0)
        {
            distance = Mathf.Abs(origItemPos1.x - origItemPos2.x);
        }
        itemArray[0] = item1Trans;
        itemArray[1] = item2Trans;
        itemArray[2] = item3Trans;
        myTrans = transform;
        tk2dCamera cam = camera.GetComponent<tk2dCamera>();
        cameraSize = cam.TargetResolution.x / cam.CameraSettings.orthographicPixelsPerMeter;
    }
	
	// Update is called once per frame
	void Update ()
    {
        Vector3 trans = cameraTrans.position;
        trans = myTrans.InverseTransformPoint(trans);
        // With width 20 and camera local x 45, idx is 2 and itemIdx 2: tile 2 is centered at 50,
        // tile 1 at 30 and tile 0 at 70, covering 20 to 80.
        int idx = (int)Mathf.Floor(trans.x / distance);
        // Wrapping keeps negative indices in 0..2; for idx -1 the result is 2, so tile 2
        // is picked.
        int itemIdx = ((idx % 3) + 3) % 3;
        Transform tempTrans = itemArray[itemIdx];
        Vector3 pos = new Vector3(idx * distance + distance / 2, tempTrans.localPosition.y, tempTrans.localPosition.z);
        tempTrans.localPosition = pos;
        int[] newIdx = new int[3];
        if (itemIdx == 0)
        {
            tempTrans = itemArray[2];
            tempTrans.localPosition = new Vector3(idx * distance - distance / 2, tempTrans.localPosition.y, tempTrans.localPosition.z);
            tempTrans.gameObject.name = (idx - 1).ToString();
            newIdx[2] = idx - 1;
            tempTrans = itemArray[1];
            tempTrans.localPosition = new Vector3((idx + 1) * distance + distance / 2, tempTrans.localPosition.y, tempTrans.localPosition.z);
            tempTrans.gameObject.name = (1 + idx).ToString();
            newIdx[1] = idx + 1;
            tempTrans = itemArray[0];
            tempTrans.gameObject.name = idx.ToString();
            newIdx[0] = idx;
        }
        else if (itemIdx == 1)
        {
            tempTrans = itemArray[0];
            tempTrans.localPosition = new Vector3(idx * distance - distance / 2, tempTrans.localPosition.y, tempTrans.localPosition.z);
            tempTrans.gameObject.name = (idx - 1).ToString();
            newIdx[0] = idx - 1;
            tempTrans = itemArray[2];
            tempTrans.localPosition = new Vector3((idx + 1) * distance + distance / 2, tempTrans.localPosition.y, tempTrans.localPosition.z);
            tempTrans.gameObject.name = (1 + idx).ToString();
            newIdx[2] = idx + 1;
            tempTrans = itemArray[1];
            tempTrans.gameObject.name = idx.ToString();
            newIdx[1] = idx;
        }
        else if (itemIdx == 2)
        {
            tempTrans = itemArray[1];
            tempTrans.localPosition = new Vector3(idx * distance - distance / 2, tempTrans.localPosition.y, tempTrans.localPosition.z);
            tempTrans.gameObject.name = (idx - 1).ToString();
            newIdx[1] = idx - 1;
            tempTrans = itemArray[0];
            tempTrans.localPosition = new Vector3((idx + 1) * distance + distance / 2, tempTrans.localPosition.y, tempTrans.localPosition.z);
            tempTrans.gameObject.name = (1 + idx).ToString();
            newIdx[0] = idx + 1;
            tempTrans = itemArray[2];
            tempTrans.gameObject.name = idx.ToString();
            newIdx[2] = idx;
        }
        // Runs after the tiles were moved and renamed, and only for tiles whose slot changed.
        for (int i = 0; i < 3; ++i)
        {
            if (newIdx[i] != idxArray[i])
            {
                onUpdateItem(itemArray[i]);
                idxArray[i] = newIdx[i];
            }
        }
    }

    void LateUpdate()
    {
        if (!followCamera)
        {
            return;
        }
        offset += speed * Time.deltaTime;
        // Wrapping by a whole 2000 tile widths keeps the slot grid aligned: with width 20, an
        // offset of 40000.5 becomes 0.5.
        if (Mathf.Abs(offset) > distance * 2000)
        {
            if (offset > 0)
            {
                offset = offset - distance * 2000;
            }
            else
            {
                offset = offset + distance * 2000;
            }
        }
        Vector3 trans = cameraTrans.position;
        // Example: origPos.x 0, offset 3, camera moved 10 since Start and factor 0.5 give x 8.
        myTrans.position = new Vector3(origPos.x + offset + (trans.x - origCameraPos.x) * factor, origPos.y, origPos.z);
    }

    protected virtual void onUpdateItem(Transform item)
    {
    }
}
