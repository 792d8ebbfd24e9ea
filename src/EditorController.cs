/*
 * Handles the stage editor's obstacles and ties the editor together with EditorItems and
 * EditorEvents. Each obstacle type keeps its positions as a '|'-joined list of two-decimal x
 * values. registerObstaclePosition appends to that list, right-click removal takes entries out,
 * SaveStage writes each list to PlayerPrefs under the type name along with the item and event
 * settings, and Start reloads them. Update also tracks the mouse in world coordinates for
 * placement and slides the camera from the editor slider.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 关卡编辑器：鼠标位置、放置障碍物并记录位置、存取关卡设定（道具见EditorItems，事件见EditorEvents）
/// </summary>
public class EditorController : MonoBehaviour {

    [Header("Obstacle")]
    public GameObject ObstacleFlamesPrefab;
    public GameObject ObstacleWaterPrefab;
    public GameObject ObstacleVinePrefab;

    public LayerMask WhatIsObstacle;
    /// <summary>
    /// getBGForeCount uses this width to size the background up to the farthest obstacle.
    /// </summary>
    public float bgForeWidth = 12.8f;   // 一张前景背景的宽度

    public static EditorController instance;

    public string ObstacleTypeFlames = "FLAMES";
    public string ObstacleTypeWater = "WATER";
    public string ObstacleTypeVine = "VINE";

    public float mousePositionX;
    public float mousePositionY;

    List<string> ObstacleTypes = new List<string>();
    Dictionary<string, GameObject> obstacleType2Gameobject = new Dictionary<string, GameObject>();
    Dictionary<string, string> obstacleType2setting = new Dictionary<string, string>();
    float maxPositionX;

    void Awake() {
        ObstacleTypes.Add(ObstacleTypeFlames);
        ObstacleTypes.Add(ObstacleTypeWater);
        ObstacleTypes.Add(ObstacleTypeVine);

        obstacleType2Gameobject[ObstacleTypeFlames] = ObstacleFlamesPrefab;
        obstacleType2Gameobject[ObstacleTypeWater] = ObstacleWaterPrefab;
        obstacleType2Gameobject[ObstacleTypeVine] = ObstacleVinePrefab;

        // The first instance wins; a later EditorController destroys its own GameObject.
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(gameObject);
    }

    /// <summary>
    /// Items load first because initObstacles asks EditorItems for the hidden item at each vine
    /// position.
    /// </summary>
    void Start() {
        EditorItems.instance.initItems();
        initObstacles();
        EditorEvents.instance.initEvents();
    }

    void Update() {
        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePositionX = mousePosition.x;
        mousePositionY = mousePosition.y;

        Transform cameraTransform = Camera.main.transform;
        // The camera x is the slider value divided by 10, so a value of 1000 moves it to 100.
        cameraTransform.position = new Vector3(EditorItems.instance.cameraSlider.value / 10f, cameraTransform.position.y, cameraTransform.position.z);

        // 右键：没有正在放置的东西时，拿掉鼠标下已固定的障碍物、道具或事件
        if (Input.GetMouseButtonDown(1) && !isPlacing()) {
            removePiece(new Vector2(mousePositionX, mousePositionY));
        }
    }

    /// <summary>
    /// Any obstacle, item or event not yet fixed means a placement is in progress.
    /// </summary>
    bool isPlacing() {
        foreach (EditorPlaceObject o in FindObjectsOfType<EditorPlaceObject>()) {
            if (!o.isFixed()) return true;
        }
        foreach (EditorPlaceItem i in FindObjectsOfType<EditorPlaceItem>()) {
            if (!i.isFixed()) return true;
        }
        foreach (EditorPlaceEvent e in FindObjectsOfType<EditorPlaceEvent>()) {
            if (!e.isFixed()) return true;
        }
        return false;
    }

    /// <summary>
    /// Removes at most one piece per click, trying obstacles first, then items on the item mask,
    /// then event markers.
    /// </summary>
    void removePiece(Vector2 mouse) {
        Collider2D hit = Physics2D.OverlapPoint(mouse, WhatIsObstacle);
        if (hit != null) {
            removeObstacle(hit.GetComponent<EditorPlaceObject>(), hit.GetComponent<BoxCollider2D>());
            return;
        }
        hit = Physics2D.OverlapPoint(mouse, EditorItems.instance.WhatIsItem);
        if (hit != null) {
            EditorPlaceItem item = hit.GetComponent<EditorPlaceItem>();
            EditorItems.instance.unregisterItemPosition(item.getItemType(), item.transform.position.x, item.transform.position.y);
            Destroy(item.gameObject);
            return;
        }
        // 事件标记没有碰撞框：按离鼠标的远近找
        foreach (EditorPlaceEvent e in FindObjectsOfType<EditorPlaceEvent>()) {
            // An event marker counts as hit within 0.5 in x and 1 in y of the mouse.
            if (Mathf.Abs(e.transform.position.x - mouse.x) < 0.5f && Mathf.Abs(e.transform.position.y - mouse.y) < 1f) {
                EditorEvents.instance.unregisterEvent(e.getEventType(), e.transform.position.x);
                Destroy(e.getEventText().gameObject);
                Destroy(e.gameObject);
                return;
            }
        }
    }

    // 一排火焰或水按碰撞框宽度算出个数，拿掉它登记的每个位置；藤蔓连同藏着的道具
    void removeObstacle(EditorPlaceObject obstacle, BoxCollider2D box) {
        string obstacleType = obstacle.GetObstacleType();
        float posX = obstacle.transform.position.x;
        float width = obstacleType2Gameobject[obstacleType].GetComponent<BoxCollider2D>().size.x;
        // The box width divided by one unit's width is rounded to the nearest count. With units 1
        // wide, a 3-wide row box gives 3, so positions posX, posX + 1 and posX + 2 are removed.
        int count = (int)(box.size.x / width + 0.5f);
        for (int i = 0; i < count; i++) {
            unregisterObstaclePosition(obstacleType, posX + i * width);
        }
        if (obstacleType == ObstacleTypeVine) {
            EditorItems.instance.unregisterVineHiddenItemPosition(posX, EditorItems.instance.getVineItemType(posX));
        }
        Destroy(obstacle.gameObject);
    }

    public List<string> getObstacleTypes() {
        return ObstacleTypes;
    }

    public string getObstacleSetting(string obstacleType) {
        if (!obstacleType2setting.ContainsKey(obstacleType)) {
            return string.Empty;
        }
        return obstacleType2setting[obstacleType];
    }

    public int getBGForeCount() {
        // Counts the background tiles needed up to the farthest obstacle: maxPositionX 30 with
        // width 12.8 gives (int)2.34 + 1 = 3, and the result is at least 1.
        return (int)(maxPositionX / bgForeWidth) + 1;
    }

    public void registerObstaclePosition(string obstacleType, float posX) {
        if (!ObstacleTypes.Contains(obstacleType)) {
            return;
        }
        string setting = getObstacleSetting(obstacleType);
        // Positions are kept with two decimals, so 3.456 is stored as 3.46, and removal must pass
        // a value that formats the same way.
        obstacleType2setting[obstacleType] = setting == string.Empty ? posX.ToString("f2") : setting + "|" + posX.ToString("f2");
        if (posX > maxPositionX) {
            maxPositionX = posX;
        }
    }

    public void unregisterObstaclePosition(string obstacleType, float posX) {
        // Only the first matching entry is removed, so a duplicate position stays listed once. An
        // absent position changes nothing, and removing the last one leaves an empty string.
        List<string> positions = new List<string>(getObstacleSetting(obstacleType).Split('|'));
        positions.Remove(posX.ToString("f2"));
        obstacleType2setting[obstacleType] = string.Join("|", positions);
    }

    // 读出保存的障碍物，每个位置一个
    void initObstacles() {
        foreach (string obstacleType in ObstacleTypes) {
            string setting = PlayerPrefs.GetString(obstacleType, string.Empty);
            if (setting == string.Empty) {
                continue;
            }
            foreach (string position in setting.Split('|')) {
                float posX = float.Parse(position);
                EditorPlaceObject obstacle = placeObstacle(obstacleType, posX);
                // Each stored position comes back as one fixed single-unit obstacle, with both
                // counts set to 1 whatever the type.
                obstacle.SetCountOfFlames(1);
                obstacle.SetCountOfWater(1);
                obstacle.SetHiddenItem(EditorItems.instance.getVineItemType(posX));
                obstacle.fix();
                // Re-registering the loaded position rebuilds the in-memory list and maxPositionX,
                // so SaveStage writes it back.
                registerObstaclePosition(obstacleType, posX);
            }
        }
    }

    EditorPlaceObject placeObstacle(string obstacleType, float posX) {
        GameObject prefab = obstacleType2Gameobject[obstacleType];
        float posY = prefab.GetComponent<EditorPlaceObject>().fixedPositionY;
        GameObject obstacle = Instantiate(prefab, new Vector2(posX, posY), Quaternion.identity);
        obstacle.GetComponent<EditorPlaceObject>().SetObstacleType(obstacleType);
        return obstacle.GetComponent<EditorPlaceObject>();
    }

    // 一排障碍物：碰撞框按数量加宽
    EditorPlaceObject addObstacleRow(string obstacleType, int count) {
        EditorPlaceObject obstacle = placeObstacle(obstacleType, mousePositionX);
        BoxCollider2D box = obstacleType2Gameobject[obstacleType].GetComponent<BoxCollider2D>();
        // The box grows to the right from the first unit. With units 1 wide and count 3, it is 3
        // wide with x offset 1, covering posX - 0.5 to posX + 2.5, which removeObstacle turns back
        // into 3 positions.
        obstacle.setBoxColliderSize(box.size.x * count, box.size.y, box.size.x * (count - 1) / 2f, box.offset.y);
        return obstacle;
    }

    public void AddObstacleFlames(int count) {
        addObstacleRow(ObstacleTypeFlames, count).SetCountOfFlames(count);
    }

    public void AddObstacleWater(int count) {
        addObstacleRow(ObstacleTypeWater, count).SetCountOfWater(count);
    }

    public void AddObstacleVine(string hiddenItem) {
        placeObstacle(ObstacleTypeVine, mousePositionX).SetHiddenItem(hiddenItem);
    }

    // 保存障碍物、道具与事件
    public void SaveStage() {
        foreach (string obstacleType in ObstacleTypes) {
            // Only types that have an entry are written, so a type never registered this session
            // keeps whatever PlayerPrefs already holds.
            if (obstacleType2setting.ContainsKey(obstacleType)) {
                PlayerPrefs.SetString(obstacleType, getObstacleSetting(obstacleType));
            }
        }
        EditorItems.instance.setRunSceneParam();
        EditorEvents.instance.setRunSceneParam();
    }
}
