using UnityEngine;

public class GameKeeper : MonoBehaviour
{
}
