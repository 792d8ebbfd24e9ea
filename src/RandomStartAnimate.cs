using UnityEngine;

public class RandomStartAnimate : MonoBehaviour
{
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        // A random phase keeps copies of the same animation from playing in step.
        float offset = Random.Range(0, 1.0f);
        gameObject.GetComponent<Animator>().SetFloat("CycleOffset", offset);
    }
}
