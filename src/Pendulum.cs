/*
 * Swings the object around m_anchor like a simple pendulum, integrating the angular speed w every
 * frame about an axis fixed at start.
 */
using UnityEngine;

public class Pendulum : MonoBehaviour
{
    /// <summary>
    /// 锚点
    /// </summary>
    public Transform m_anchor;

    /// <summary>
    /// 重力加速度
    /// </summary>
    public float g = 9.8f;
    /// <summary>
    /// 摆动轴向量
    /// </summary>
    private Vector3 m_rotateAxis;

    /// <summary>
    /// 角速度
    /// </summary>
    private float w;


    private void Start()
    {
        // The axis comes from the starting offset, so the object must not start directly below or
        // above the anchor, or the cross product is zero.
        m_rotateAxis = Vector3.Cross(transform.position - m_anchor.position, Vector3.down);
    }

    private void DoPhysics()
    {
        float R = Vector3.Distance(m_anchor.position, transform.position);
        float h = Vector3.Distance(new Vector3(m_anchor.position.x, transform.position.y, m_anchor.position.z), transform.position);

        // h is the horizontal distance from the anchor's vertical line, negated when the object is
        // on the other side of it than at start.
        if (Vector3.Dot(Vector3.Cross(transform.position - m_anchor.position, Vector3.down), m_rotateAxis) < 0)
        {
            h = -h;
        }

        // h/R is the sine of the swing angle; for example R=2, h=1 and g=9.8 give 2.45 rad/s².
        float wDot = h / R * g / R;
        w += wDot * Time.deltaTime;
        float angle = w * Time.deltaTime * Mathf.Rad2Deg;
        transform.RotateAround(m_anchor.position, m_rotateAxis, angle);
    }

    private void Update()
    {
        DoPhysics();
    }
}
