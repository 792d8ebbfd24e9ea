/*
 * Hides its own GameObject without destroying it when Eated is called.
 */
using UnityEngine;

/// <summary>
/// 技能道具的托架：被吃掉后隐藏
/// </summary>
public class PowerUpTriggerHolder : MonoBehaviour
{
    public void Eated()
    {
        gameObject.SetActive(false);
    }
}
