/*
 * Flies a resource icon toward a target transform. Move must be called before Start so that the
 * target and type are set. Start then picks the sprite and a random start velocity between
 * minForce and maxForce. Each frame the velocity is blended toward the target direction times
 * speed. Within 0.1 units of the target, it plays the target's Animation, fires the callback and
 * destroys itself.
 */
using UnityEngine;

/// <summary>
/// 飞资源（金币等）
/// </summary>
public class UICoin : MonoBehaviour
{
    public UISprite img;

    public Vector3 minForce = Vector3.zero;
    public Vector3 maxForce = Vector3.zero;

    /// <summary>
    /// 飞行目标
    /// </summary>
    private Transform mTarget;
    /// <summary>
    /// 类型
    /// </summary>
    private Type mType;
    /// <summary>
    /// 目标物体上动画
    /// </summary>
    private Animation mAnim;
    /// <summary>
    /// 速度
    /// </summary>
    public float speed = 2.0f;
    /// <summary>
    /// 随机方向力
    /// </summary>
    private Vector3 mStartDire;
    /// <summary>
    /// 目标方向
    /// </summary>
    private Vector3 mTargetDire;
    /// <summary>
    /// 累积时间
    /// </summary>
    private float mDeltaTime;

    private VoidEventHandler mEventHandler;

    void Start()
    {
        // Any type other than GOLD, WHEAT or BCRYSTAL uses the pCrystal sprite.
        img.spriteName = mType == Type.GOLD ? "gold" : (mType == UICoin.Type.WHEAT ? "wheat" : (mType == UICoin.Type.BCRYSTAL ? "bCrystal" : "pCrystal"));
        mStartDire = new Vector3(Random.Range(minForce.x, maxForce.x), Random.Range(minForce.y, maxForce.y));
        mDeltaTime = 0;
        mAnim = mTarget.GetComponent<Animation>();
    }

    void Update()
    {
        mTargetDire = mTarget.position - transform.position;
        transform.Translate(mStartDire * Time.deltaTime);
        // The blend weight is the elapsed time. Mathf.Lerp clamps it at 1, so after one second the
        // velocity points straight at the target at the given speed.
        mStartDire.Set(Mathf.Lerp(mStartDire.x, mTargetDire.normalized.x * speed, mDeltaTime), 
            Mathf.Lerp(mStartDire.y, mTargetDire.normalized.y * speed, mDeltaTime), 0);
        mDeltaTime += Time.deltaTime;
        //靠近目标时销毁
        if (mTargetDire.magnitude < 0.1f)
        {
            mAnim.Play();
            if (mEventHandler != null)
            {
                mEventHandler();
            }
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// 飞到目标
    /// </summary>
    public void Move(Transform target, Type type, VoidEventHandler eventHandler = null)
    {
        mTarget = target;
        mType = type;
        mEventHandler = eventHandler;
    }

    public enum Type
    {
        GOLD,
        WHEAT,
        BCRYSTAL,
        PCRYSTAL
    }
}
