/*
 * Holds the fire-ring transform mode as a string, reached through instance, which is set to the
 * latest awakened object.
 */
using UnityEngine;

/// <summary>
/// 障碍物设定：火环被捣蛋精灵点中后变成火焰(FLAME)还是收小(SHRINK)
/// </summary>
public class ObstacleController : MonoBehaviour
{
    public static ObstacleController instance;
    public string FireCircleTransformType = "FLAME";

    void Awake()
    {
        instance = this;
    }
}
