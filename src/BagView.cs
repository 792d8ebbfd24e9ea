/*
 * Backpack screen that shows the player's character animation and forwards its four category
 * buttons to the owning LoadoutView. Open must run first: it stores the LoadoutView that every
 * button uses and records the current equipment id. Update then polls that id each frame and
 * rebuilds the Spine character when the equipped item changes.
 */
using UnityEngine;

/// <summary>
/// 背包界面
/// </summary>
public class BagView : MonoBehaviour
{
    public Spine.Unity.SkeletonGraphic spineGraphic;
    [Header("localiedImage")]
    public UnityEngine.UI.Image[] imagesNeededLocaliezd; // 需要本地化的图片，图片名字末尾加下划线，并在此数组写入顺序
    public Sprite[] spritesTraditionalChinese; // 繁体图片
    private LoadoutView m_loadoutView;
    private int m_equipmentid;

    //--------------------------------------------------------------------------------------------------------------------------
    public void Open(LoadoutView view)
    {
        m_loadoutView = view;
        m_equipmentid = PlayerData.instance.usedEquipment;
        //// 生成阿烈
        Common.ChangeAlieSpineGraphic(spineGraphic);
        if (PlayerData.instance.language == LocalizationManager.LANG.CHINESE_TRADITIONAL)
        {
            // Entries pair by index with spritesTraditionalChinese, so both arrays must keep the
            // same order, and the sprite array needs at least as many entries as the image array.
            for (int i = 0; i < imagesNeededLocaliezd.Length; i++)
                imagesNeededLocaliezd[i].sprite = spritesTraditionalChinese[i];
        }
    }

    private void Update()
    {
        // Comparing against the cached id means the Spine graphic is rebuilt once per equipment
        // change, not every frame.
        if (m_equipmentid != PlayerData.instance.usedEquipment)
        {
            Common.ChangeAlieSpineGraphic(spineGraphic);
            m_equipmentid = PlayerData.instance.usedEquipment;
        }
    }

    //--------------------------------------------------------------------------------------------------------------------------
    public void Close()
    {
        Destroy(gameObject);
    }

    public void OpenBiscuitBagView()
    {
        m_loadoutView.OpenBiscuitBagView();
    }

    public void OpenEquipmentBagView()
    {
        m_loadoutView.OpenEquipmentBagView();
    }

    public void OpenTreasureBagView()
    {
        m_loadoutView.OpenTreasureBagView();
    }

    public void OpenRunnerBagView()
    {
        m_loadoutView.OpenRunnerBagView();
    }
}
