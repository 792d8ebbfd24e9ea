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

        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(gameObject);
    }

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
        cameraTransform.position = new Vector3(EditorItems.instance.cameraSlider.value / 10f, cameraTransform.position.y, cameraTransform.position.z);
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
        return (int)(maxPositionX / bgForeWidth) + 1;
    }

    public void registerObstaclePosition(string obstacleType, float posX) {
        if (!ObstacleTypes.Contains(obstacleType)) {
            return;
        }
        string setting = getObstacleSetting(obstacleType);
        obstacleType2setting[obstacleType] = setting == string.Empty ? posX.ToString("f2") : setting + "|" + posX.ToString("f2");
        if (posX > maxPositionX) {
            maxPositionX = posX;
        }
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
                obstacle.SetCountOfFlames(1);
                obstacle.SetCountOfWater(1);
                obstacle.SetHiddenItem(EditorItems.instance.getVineItemType(posX));
                obstacle.fix();
                registerObstaclePosition(obstacleType, posX);
            }
        }
    }

    EditorPlaceObject placeObstacle(string obstacleType, float posX) {
        GameObject prefab = obstacleType2Gameobject[obstacleType];
        float posY = prefab.GetComponent<EditorPlaceObject>().fixedPositionY;
        GameObject obstacle = (GameObject)Instantiate(prefab, new Vector2(posX, posY), Quaternion.identity);
        obstacle.GetComponent<EditorPlaceObject>().SetObstacleType(obstacleType);
        return obstacle.GetComponent<EditorPlaceObject>();
    }

    // 一排障碍物：碰撞框按数量加宽
    EditorPlaceObject addObstacleRow(string obstacleType, int count) {
        EditorPlaceObject obstacle = placeObstacle(obstacleType, mousePositionX);
        BoxCollider2D box = obstacleType2Gameobject[obstacleType].GetComponent<BoxCollider2D>();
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
            string setting = getObstacleSetting(obstacleType);
            if (setting != string.Empty) {
                PlayerPrefs.SetString(obstacleType, setting);
            }
        }
        EditorItems.instance.setRunSceneParam();
        EditorEvents.instance.setRunSceneParam();
    }
}
