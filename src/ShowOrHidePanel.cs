/*
 * Toggles a panel each time the attached button is clicked. While the panel is shown, any left or
 * right mouse press hides it again after a short delay. The click handler and the delayed hide
 * share the isShow flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ShowOrHidePanel : MonoBehaviour
{
    public GameObject myPanel;

    private bool isShow = false;
    private Button myButton;

    // Use this for initialization  
    void Start()
    {
        myButton = GetComponent<Button>();
        myButton.onClick.AddListener(delegate ()
        {
            isShow = !isShow;
            myPanel.SetActive(isShow);
        }
        );
    }

    //more detailed information about the "Update" and "LateUpdate" function see: http://docs.unity3d.com/ScriptReference/Behaviour.html  
    void LateUpdate()
    {
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
        {
            // Presses while the panel is hidden start no hide.
            if (!isShow)
                return;

            StartCoroutine(delayHidePanel());
        }
    }

    private IEnumerator delayHidePanel()
    {
        // The wait is eight times the last frame's duration, so it changes with frame rate: at 60
        // fps it is about 0.13 s.
        yield return new WaitForSeconds(Time.deltaTime * 8);
        // Sets the flag to hidden no matter what it became during the wait.
        isShow = false;
        myPanel.SetActive(isShow);
    }
}
