/*
 * Follows runnerView along x only and does nothing while it is null. The offset is taken on the
 * first LateUpdate that has a target: camera at x 0 and target at -3 give offset 3, so the target
 * at 10 puts the camera at 13.
 */
using UnityEngine;

/// <summary>
/// 主相机：保持跑道视野在画面里
/// </summary>
public class CameraControl : MonoBehaviour
{
    public Transform runnerView;
    private Vector3 m_offset;
    private bool m_hasOffset;

    void LateUpdate()
    {
        if (runnerView == null)
            return;

        if (!m_hasOffset)
        {
            m_offset = transform.position - runnerView.position;
            m_hasOffset = true;
        }
        transform.position = new Vector3(runnerView.position.x + m_offset.x, transform.position.y, transform.position.z);
    }
}
