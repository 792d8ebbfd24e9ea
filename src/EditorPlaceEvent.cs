/*
 * Moves an event marker along x with the mouse until it is placed. A left click fixes the marker
 * and registers its event type at that x with EditorEvents. A right click destroys both the marker
 * and its label text.
 */
using UnityEngine;
using UnityEngine.UI;

public class EditorPlaceEvent : MonoBehaviour {
    Text eventText;
    bool isPlaceOK;
    string eventType;

    public void fix() {
        isPlaceOK = true;
    }

    public bool isFixed() {
        return isPlaceOK;
    }

    public void setEventText(Text t) {
        eventText = t;
    }

    public Text getEventText() {
        return eventText;
    }

    public void setEventType(string eventType) {
        this.eventType = eventType;
    }

    public string getEventType() {
        return eventType;
    }

    void Update() {
        // Once fixed, the marker no longer follows the mouse or reacts to clicks.
        if (isPlaceOK) {
            return;
        }

        float mousePosX = EditorController.instance.mousePositionX;

        transform.position = new Vector2(mousePosX, transform.position.y);

        if (Input.GetMouseButtonDown(1)) {
            Destroy(gameObject);
            Destroy(eventText);
        }

        if (Input.GetMouseButtonDown(0)) {            
            fix();
            EditorEvents.instance.registerEvent(eventType, mousePosX);
        }
    }
}
