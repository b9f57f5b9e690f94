/*
 * Keeps an endless vertical background by recycling three tiles along local y around the camera.
 * Each tile is named after the slot it fills, and onUpdateItem is called for tiles that moved to a
 * new slot. Tile x and z are kept as set in the scene. LateUpdate shifts the object along y by an
 * auto-scroll offset plus a parallax share of the camera's vertical movement since Start, then
 * calls the uniqueFunction hook.
 */
using UnityEngine;

using FennoDex.Util;
using FennoDex.Controller;

public class ScrollVicBackgroundController : FrameController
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
    /// When false LateUpdate skips both the movement and uniqueFunction; tile recycling in Update
    /// goes on.
    /// </summary>
    public bool followCamera = true;
    /// <summary>
    /// Share of the camera's vertical movement applied to this object; 0 leaves only the
    /// auto-scroll.
    /// </summary>
    public float factor = 1.0f;
    /// <summary>
    /// Tile i only ever fills slots whose number is i modulo 3.
    /// </summary>
    private Transform[] itemArray = new Transform[3];
    /// <summary>
    /// Last reported slot numbers; the sentinel makes the first Update report all three tiles.
    /// </summary>
    private int[] idxArray = new int[] { -999999, -999999, -999999 };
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
    void Start()
    {
        origCameraPos = camera.transform.position;
        origPos = transform.position;
        origItemPos1 = item1Trans.localPosition;
        origItemPos2 = item2Trans.localPosition;
        origItemPos3 = item3Trans.localPosition;
        if (distance == 0)
        {
            // Derived only when zero, from the y spacing of the first two tiles: y 0 and 12 give
            // 12.
            distance = Mathf.Abs(origItemPos1.y - origItemPos2.y);
        }
        itemArray[0] = item1Trans;
        itemArray[1] = item2Trans;
        itemArray[2] = item3Trans;
        myTrans = transform;
        tk2dCamera cam = camera.GetComponent<tk2dCamera>();
        cameraSize = cam.TargetResolution.y / cam.CameraSettings.orthographicPixelsPerMeter;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 trans = cameraTrans.position;
        trans = myTrans.InverseTransformPoint(trans);
        // With width 12 and camera local y -5, idx is -1 and itemIdx 2: tile 2 is centered at -6,
        // tile 1 at -18 and tile 0 at 6.
        int idx = (int)Mathf.Floor(trans.y / distance);
        // Wrapping keeps the array index in 0..2 when idx is negative; idx -1 gives 2.
        int itemIdx = ((idx % 3) + 3) % 3;
        Transform tempTrans = itemArray[itemIdx];
        Vector3 pos = new Vector3(tempTrans.localPosition.x, idx * distance + distance / 2, tempTrans.localPosition.z);
        tempTrans.localPosition = pos;
        int[] newIdx = new int[3];
        // Each branch gives slot idx to tile itemIdx, slot idx+1 to the next tile in ring order
        // and slot idx-1 to the remaining one.
        if (itemIdx == 0)
        {
            tempTrans = itemArray[2];
            tempTrans.localPosition = new Vector3(tempTrans.localPosition.x, idx * distance - distance / 2, tempTrans.localPosition.z);
            tempTrans.gameObject.name = (idx - 1).ToString();
            newIdx[2] = idx - 1;
            tempTrans = itemArray[1];
            tempTrans.localPosition = new Vector3(tempTrans.localPosition.x, (idx + 1) * distance + distance / 2, tempTrans.localPosition.z);
            tempTrans.gameObject.name = (1 + idx).ToString();
            newIdx[1] = idx + 1;
            tempTrans = itemArray[0];
            tempTrans.gameObject.name = idx.ToString();
            newIdx[0] = idx;
        }
        else if (itemIdx == 1)
        {
            tempTrans = itemArray[0];
            tempTrans.localPosition = new Vector3(tempTrans.localPosition.x, idx * distance - distance / 2, tempTrans.localPosition.z);
            tempTrans.gameObject.name = (idx - 1).ToString();
            newIdx[0] = idx - 1;
            tempTrans = itemArray[2];
            tempTrans.localPosition = new Vector3(tempTrans.localPosition.x, (idx + 1) * distance + distance / 2, tempTrans.localPosition.z);
            tempTrans.gameObject.name = (1 + idx).ToString();
            newIdx[2] = idx + 1;
            tempTrans = itemArray[1];
            tempTrans.gameObject.name = idx.ToString();
            newIdx[1] = idx;
        }
        else if (itemIdx == 2)
        {
            tempTrans = itemArray[1];
            tempTrans.localPosition = new Vector3(tempTrans.localPosition.x, idx * distance - distance / 2, tempTrans.localPosition.z);
            tempTrans.gameObject.name = (idx - 1).ToString();
            newIdx[1] = idx - 1;
            tempTrans = itemArray[0];
            tempTrans.localPosition = new Vector3(tempTrans.localPosition.x, (idx + 1) * distance + distance / 2, tempTrans.localPosition.z);
            tempTrans.gameObject.name = (1 + idx).ToString();
            newIdx[0] = idx + 1;
            tempTrans = itemArray[2];
            tempTrans.gameObject.name = idx.ToString();
            newIdx[2] = idx;
        }
        // Called after moving and renaming, and only for tiles whose slot number changed.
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
        // Wrapping by 2000 whole tile widths keeps the offset bounded without shifting the slot
        // grid: width 12 and offset -24001 give -1.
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
        // Example: origPos.y 2, offset -1, camera 4 above its start and factor 0.5 give y 3.
        myTrans.position = new Vector3(origPos.x, origPos.y + offset + (trans.y - origCameraPos.y) * factor, origPos.z);
        // Runs each LateUpdate after the object is positioned, so subclasses see this frame's
        // placement.
        uniqueFunction();
    }

    protected virtual void onUpdateItem(Transform item)
    {
    }

    protected virtual void uniqueFunction()
    {
    }
}
