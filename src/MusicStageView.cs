/*
 * List of music stages that rebuilds its cells on each Open and sizes the scroll content to fit
 * them. Awake caches one cell's height and the layout spacing, and Open uses both to set the
 * content height.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 音乐关卡界面
/// </summary>
public class MusicStageView : MonoBehaviour
{
    public RectTransform content;
    public MusicStageCell cellPrefab;

    private float m_cellHeight;
    private float m_spacing;

    //--------------------------------------------------------------------------------------------------------------------------
    void Awake()
    {
        m_cellHeight = cellPrefab.GetComponent<RectTransform>().rect.height;
        m_spacing = content.GetComponent<VerticalLayoutGroup>().spacing;
    }

    public void Open()
    {
        // 清空contentcell 重新实例化
        foreach (Transform t in content)
            Destroy(t.gameObject);

        int maxId = 50; // 最大功守道关卡总数
        // Only ids 1 to 49 are tried, and ids without a name are skipped, so ids 0 and 50 or above
        // never get a cell.
        for (int i = 1; i < maxId; i++)
        {
            if (Config.instance.musicStage2Name.ContainsKey(i))
            {
                MusicStageCell view = Instantiate(cellPrefab);
                view.transform.SetParent(content, false);
                view.FillMusicStageCell(i);
            }
        }

        // The height is (cell height + spacing) times the number of names. With 100-pixel cells,
        // spacing of 10 and 6 stages, it becomes 660.
        content.sizeDelta = new Vector2(content.sizeDelta.x, (m_cellHeight + m_spacing) * Config.instance.musicStage2Name.Count);
    }

    //--------------------------------------------------------------------------------------------------------------------------
    public void Close()
    {
        Destroy(gameObject);
    }
}
