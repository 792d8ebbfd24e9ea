/*
 * Runs a tabbed runner list. Open shows or hides the backdrop, opens the character tab and
 * refreshes the spine graphic. Each tab method first resets every tab in tabsPanel, then raises
 * its own tab. It then rebuilds content with one cell per id in PlayerData's characters or
 * assistants list, skipping ids for which Character.GetCharacter returns null. Both lists take
 * icons from the same character icon folder, and every cell is drawn highlighted.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class BagRunnerView : MonoBehaviour
{
    public GameObject background;

    [Header("CONTENT")]
    public RectTransform content;
    public BagRunnerCell runnerCellPrefab;

    [Header("TAB")]
    public Sprite activeTabSprite;
    public Sprite deactiveTabSprite;
    public RectTransform tabsPanel;
    public Button tabButton4Character;
    public Button tabButton4Assistant;

    [Header("Spine")]
    public SkeletonGraphic spineGraphic;

    // tab相关
    private float activeButtonHeight = 66;
    private float deactiveButtonHeight = 54;
    /// <summary>
    /// Every child of tabsPanel must carry a Button, a RectTransform and a Text below it; each tab
    /// is reset to the inactive sprite, a height of 54, mid-grey text and clickable, keeping its
    /// width.
    /// </summary>
    private void deactiveAllTabSprite()
    {
        foreach (Transform tab in tabsPanel)
        {
            Button button = tab.gameObject.GetComponent<Button>();
            button.image.sprite = deactiveTabSprite;
            tab.GetComponent<RectTransform>().sizeDelta = new Vector2(tab.GetComponent<RectTransform>().sizeDelta.x, deactiveButtonHeight);
            (tab.GetComponentInChildren<Text>()).color = new Color(0.64705884f,0.64705884f,0.64705884f);
            button.interactable = true;
        }
    }

    /// <summary>
    /// The chosen tab gets the active sprite, a height of 66 and white text, and is made
    /// non-interactable so it cannot be clicked again until another tab is opened.
    /// </summary>
    private void activeTab(Button button)
    {
        button.image.sprite = activeTabSprite;
        RectTransform rectTransform = button.gameObject.GetComponent<RectTransform>();
        rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, activeButtonHeight);
        button.gameObject.GetComponentInChildren<Text>().color = new Color(1, 1, 1) ;
        button.interactable = false;
    }

    public void Open(bool turnBG = false)
    {
        background.SetActive(turnBG);
        OpenCharacterList();

        Common.ChangeAlieSpineGraphic(spineGraphic);
    }
    public void OpenCharacterList()
    {
        deactiveAllTabSprite();
        activeTab(tabButton4Character);

        // Icons are matched by the character's sprite name; when nothing matches, the cell gets a
        // null sprite.
        Object[] icons = Resources.LoadAll("UI/Icon/Character", typeof(Sprite));
        foreach (Transform child in content)
        {
            Destroy(child.gameObject);
        }
        foreach (string characterid in PlayerData.instance.characters)
        {
            Character character = Character.GetCharacter(characterid);
            if (character == null)
            {
                continue;
            }
            Sprite sprite = null;
            foreach (Object icon in icons)
            {
                if (icon.name == character.GetSpriteName())
                {
                    sprite = (Sprite)icon;
                    break;
                }
            }
            BagRunnerCell cell = Instantiate<BagRunnerCell>(runnerCellPrefab);
            cell.transform.SetParent(content, false);
            // Every cell is passed true, so each listed character shows its highlight.
            cell.FillCell(sprite, true);
        }
    }

    public void OpenAssistantList()
    {
        deactiveAllTabSprite();
        activeTab(tabButton4Assistant);

        // Assistants use the same icon folder as characters; the two tabs differ only in the id
        // list they read.
        Object[] icons = Resources.LoadAll("UI/Icon/Character", typeof(Sprite));
        foreach (Transform child in content)
        {
            Destroy(child.gameObject);
        }
        foreach (string characterid in PlayerData.instance.assistants)
        {
            Character character = Character.GetCharacter(characterid);
            if (character == null)
            {
                continue;
            }
            Sprite sprite = null;
            foreach (Object icon in icons)
            {
                if (icon.name == character.GetSpriteName())
                {
                    sprite = (Sprite)icon;
                    break;
                }
            }
            BagRunnerCell cell = Instantiate<BagRunnerCell>(runnerCellPrefab);
            cell.transform.SetParent(content, false);
            cell.FillCell(sprite, true);
        }
    }

    public void Close()
    {
        Destroy(gameObject);
    }

}
