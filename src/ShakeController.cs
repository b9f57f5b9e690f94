/*
 * Produces a two-stroke sideways jolt on shakeObject. shake pushes it away from the side the force
 * came from, and Update moves it at shakeSpeed to that target, then back to its rest position,
 * where it stops. The rest position is read when shakeObject is assigned, so it should be set
 * while the object is at rest.
 */
using UnityEngine;

/// <summary>
/// 两段式震动
/// </summary>
public class ShakeController : MonoBehaviour {

    private Transform myTran;
    /// <summary>
    /// Offset of the first stroke from the rest x, in parent-local units.
    /// </summary>
    public float shakeRange = 5f;//震动的位置
    public float shakeSpeed = 50f;
    private bool shaking;
    private Vector3 origPos;
    private Vector3 targetPos;
    private Vector3 direction;
    private bool forward = true;


    private GameObject _shakeObject;
    public GameObject shakeObject
    {
        set
        {
            _shakeObject = value;
            if (_shakeObject != null)
            {
                origPos = _shakeObject.transform.localPosition;
            }
        }
        get
        {
            return _shakeObject;
        }
    }
    
    void Update()
    {
        if (shakeObject == null || !shaking)
        {
            return;
        }
        if (forward)
        {
            Vector3 preTransform = shakeObject.transform.localPosition;
            // Translate moves along the object's own axes, while the end test below compares local
            // positions taken before this step.
            shakeObject.transform.Translate(direction * shakeSpeed * Time.deltaTime);

            Vector3 remainDirection = targetPos - preTransform;
            remainDirection.y = 0f;
            if (Vector3.Dot(direction, remainDirection) <= 0)
            {
                shakeObject.transform.localPosition = targetPos;
                forward = false;
                targetPos = origPos;
                direction.x = direction.x * -1;
            }
        }
        else
        {
            Vector3 preTransform = shakeObject.transform.localPosition;
            shakeObject.transform.Translate(direction * shakeSpeed * Time.deltaTime);
            Vector3 remainDirection = targetPos - preTransform;
            remainDirection.y = 0f;
            if (Vector3.Dot(direction, remainDirection) <= 0)
            {
                shaking = false;
                shakeObject.transform.localPosition = targetPos;
            }
        }
    }

	//震动函数
    public void shake(Vector3 forcePos)
    {
        if (shakeObject == null)
        {
            return;
        }

        forward = true;
        shaking = true; //开始震动
        // Needs shakeObject to have a parent, since the force point is converted into that
        // parent's space to compare with origPos.
        forcePos = shakeObject.transform.parent.InverseTransformPoint(forcePos);
        Vector3 tPos = origPos;
        // A force from the right pushes left. With shakeRange 5, rest x 3 gives target -2, while
        // rest x -3 gives -8, capped to -5.
        if (forcePos.x > origPos.x)
        {
            tPos.x = tPos.x - shakeRange;
            tPos.x = tPos.x < (-1 * shakeRange) ? (-1 * shakeRange) : tPos.x;
            targetPos = tPos;
            direction = new Vector3(-1f, 0f, 0f);
        }
        else
        {
            tPos.x = tPos.x + shakeRange;
            tPos.x = tPos.x > (1 * shakeRange) ? (1 * shakeRange) : tPos.x;
            targetPos = tPos;
            direction = new Vector3(1f, 0f, 0f);
        }
    }
}
