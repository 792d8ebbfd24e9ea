/*
 * Keeps a list of horizontal positions for each of four editor event types, shows a pointer object
 * with a following text label for each position, and saves or loads those positions through
 * PlayerPrefs. Awake fills the type list and the display-name map and claims the static instance.
 * initEvents then reads each type's "|"-joined string, records every entry and spawns a fixed
 * pointer for it. registerEvent and unregisterEvent add or remove two-decimal position strings.
 * getEventSetting and setRunSceneParam join each list back with "|", into a returned map or into
 * PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EditorEvents : MonoBehaviour
{

    public Canvas canvas;
    public Text eventTextPrefab;
    public GameObject eventPointerPrefab;

    /// <summary>
    /// Set by the first Awake to run; any later copy destroys its own GameObject.
    /// </summary>
    public static EditorEvents instance;

    private string EventTypeStorm = "EVENT_STORM";
    private string EventTypeStormStop = "EVENT_STORM_STOP";
    private string EventTypeEclipse = "EVENT_ECLIPSE";
    private string EventTypeEclipseStop = "EVENT_ECLIPSE_STOP";

    private List<string> EventTypes = new List<string>();




    /// <summary>
    /// setEventPointer looks labels up here, so a type without an entry makes that lookup throw
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<string, string> eventType2eventName = new Dictionary<string, string>();

    /// <summary>
    /// Positions are stored as "f2" strings, so 3.456f becomes "3.46", and unregisterEvent matches
    /// on that same formatted string.
    /// </summary>
    private Dictionary<string, List<string>> event2positions = new Dictionary<string, List<string>>();


    private void Awake()
    {
        EventTypes.Add(EventTypeStorm);
        EventTypes.Add(EventTypeStormStop);
        EventTypes.Add(EventTypeEclipse);
        EventTypes.Add(EventTypeEclipseStop);

        eventType2eventName[EventTypeStorm] = "开始刮风";
        eventType2eventName[EventTypeStormStop] = "停止刮风";
        eventType2eventName[EventTypeEclipse] = "开始日食";
        eventType2eventName[EventTypeEclipseStop] = "停止日食";

        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

    }


    //初始化事件
    public void initEvents()
    {
        foreach (string type in EventTypes)
        {

            //取出事件的位置
            string positions = PlayerPrefs.GetString(type, string.Empty);
            // A type with no saved string is skipped and gets no list entry.
            if (positions == string.Empty)
            {
                continue;
            }
            string[] ss = positions.Split('|');
            foreach (string s in ss)
            {

                if (!event2positions.ContainsKey(type))
                {
                    event2positions[type] = new List<string>();
                }
                event2positions[type].Add(s);


                float posX = float.Parse(s);
                // Loaded pointers are fixed, unlike the ones the add methods create.
                setEventPointer(type, posX, true);

            }

        }


    }

    //记录该事件所在的位置
    public void registerEvent(string eventType, float posX)
    {
        // Types outside the four known ones are ignored.
        if (!EventTypes.Contains(eventType))
        {
            return;
        }

        if (!event2positions.ContainsKey(eventType))
        {
            event2positions[eventType] = new List<string>();
        }
        // Duplicates are kept: registering 2f twice stores "2.00" twice.
        event2positions[eventType].Add(posX.ToString("f2"));
    }

    //取消记录事件所在的位置
    public void unregisterEvent(string eventType, float posX)
    {
        if (!event2positions.ContainsKey(eventType))
        {
            return;
        }
        string posX_str = posX.ToString("f2");
        if (event2positions[eventType].Contains(posX_str))
        {
            // Remove drops only the first match, so one of two "2.00" entries stays.
            event2positions[eventType].Remove(posX_str);
        }


    }


    /// <summary>
    /// 获取所有设定好的事件
    /// key是事件类型, posX1|posX2|posX3
    /// </summary>
    public Dictionary<string, string> getEventSetting()
    {
        Dictionary<string, string> map = new Dictionary<string, string>();


        foreach (string key in event2positions.Keys)
        {

            List<string> positionList = event2positions[key];

            // Types whose list became empty are left out of the map, unlike in setRunSceneParam.
            if (positionList.Count <= 0)
            {
                continue;
            }


            string result = string.Empty;

            foreach (string positionX_string in positionList)
            {
                if (result == string.Empty)
                {
                    result = positionX_string;
                }
                else
                {
                    result = result + "|" + positionX_string;
                }
            }

            map[key] = result;

        }

        return map;

    }

    public void setRunSceneParam()
    {
        foreach (string key in event2positions.Keys)
        {

            List<string> positionList = event2positions[key];

            // 拿掉后空了的事件也写下（空串），否则下次读回旧的
            string result = string.Empty;

            foreach (string positionX_string in positionList)
            {
                if (result == string.Empty)
                {
                    result = positionX_string;
                }
                else
                {
                    result = result + "|" + positionX_string;
                }
            }
            // A list of "1.00" and "2.50" is saved as "1.00|2.50", which initEvents splits back
            // into the same two entries.
            PlayerPrefs.SetString(key, result);

        }

    }


    public void addEventStorm()
    {
        // New pointers start at x 0 and are not fixed, and nothing is recorded in event2positions
        // here.
        setEventPointer(EventTypeStorm, 0, false);
    }

    public void addEventStopStorm()
    {
        setEventPointer(EventTypeStormStop, 0, false);
    }

    public void addEventEclipse()
    {
        setEventPointer(EventTypeEclipse, 0, false);
    }

    public void addEventEclipseStop()
    {
        setEventPointer(EventTypeEclipseStop, 0, false);
    }


    private void setEventPointer(string eventType, float posX, bool isFix = false)
    {

        string eventName = eventType2eventName[eventType];

        // Only x comes from the argument; y is taken from the prefab's own position.
        GameObject pointerEvent = Instantiate(eventPointerPrefab, new Vector2(posX, eventPointerPrefab.transform.position.y), Quaternion.identity);
        pointerEvent.GetComponent<EditorPlaceEvent>().setEventType(eventType);


        Text text = Instantiate(eventTextPrefab);
        text.text = eventName;
        // The label lives under the canvas, follows the pointer's transform, and is handed to the
        // pointer so the pointer holds a reference to it.
        text.transform.SetParent(canvas.transform);
        text.GetComponent<TextBarFollowing>().target = pointerEvent.transform;
        pointerEvent.GetComponent<EditorPlaceEvent>().setEventText(text);
        if (isFix)
        {
            pointerEvent.GetComponent<EditorPlaceEvent>().fix();
        }

    }


}
