/*
 * Settings screen that toggles music and sound effects through an AudioMixer and switches the game
 * language. Open applies the saved on/off flags to the mixer and icons and disables the button for
 * the current language. The toggles flip PlayerData flags; the language buttons save, reload the
 * localized text and reload the active scene. Close saves before destroying the screen, and that
 * save is what persists the audio toggles.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

/// <summary>
/// 设置界面
/// </summary>
public class SettingView : MonoBehaviour
{
    [Header("UI")]
    public Button ChineseButton;
    public Button EnglishButton;
    public Button ChineseTraditionalButton;
    public Button JapaneseButton;
    [Header("Audio")]
    public AudioMixer mixer;
    public Sprite turnOnSprite;
    public Sprite turnOffSprite;
    public Image musicSettingImage;
    public Image sfxSettingImag;
    // The mixer variable names MUST match the ones below.
    const string k_MusicVolumeFloatName = "MusicVolume";
    const string k_SfxVolumeFloatName = "SFXVolume";
    const float k_MinVolume = -80f; // minvolume对应amxmixer里music与sfx的最小volume

    private LoadoutView m_LoadoutView;

    //--------------------------------------------------------------------------------------------------------------------------
    public void Open(LoadoutView view)
    {
        m_LoadoutView = view;
        // Both the mixer and the icons are set from the saved flags before any toggle is pressed.
        SetMusicOnOff();
        SetSFXOnOff();
        LocalizationManager.LANG language = PlayerData.instance.language;
        // Disabling the current language's button prevents choosing it again, which would only
        // reload the same scene.
        switch (language)
        {
            case LocalizationManager.LANG.ENGLISH:
                EnglishButton.interactable = false;
                break;
            case LocalizationManager.LANG.CHINESE_TRADITIONAL:
                ChineseTraditionalButton.interactable = false;
                break;
            case LocalizationManager.LANG.JAPANESE:
                JapaneseButton.interactable = false;
                break;
            case LocalizationManager.LANG.CHINESE_SIMPLE:
                ChineseButton.interactable = false;
                break;
        }
    }

    public void TurnTheMusic()
    {
        // The flag means on when it is 1: a value of 1 becomes 0, and any other value becomes 1.
        PlayerData.instance.isMusicOn = (PlayerData.instance.isMusicOn == 1) ? 0 : 1;
        SetMusicOnOff();
    }

    public void TurnTheSFX()
    {
        PlayerData.instance.isSFXOn = (PlayerData.instance.isSFXOn == 1) ? 0 : 1;
        SetSFXOnOff();
    }

    /// <summary>
    /// 设置背景音乐开关
    /// </summary>
    private void SetMusicOnOff()
    {
        int onOff = PlayerData.instance.isMusicOn;
        // On sets the mixer parameter to MusicPlayer's maximum music volume; off drops it to
        // k_MinVolume. No intermediate levels are set here.
        if (onOff == 1)
        {
            musicSettingImage.sprite = turnOnSprite;
            mixer.SetFloat(k_MusicVolumeFloatName, MusicPlayer.instance.musicMaxVolume);
        }
        else
        {
            musicSettingImage.sprite = turnOffSprite;
            mixer.SetFloat(k_MusicVolumeFloatName, k_MinVolume);
        }
    }

    /// <summary>
    /// 设置音效开关
    /// </summary>
    private void SetSFXOnOff()
    {
        int onOff = PlayerData.instance.isSFXOn;
        if (onOff == 1)
        {
            sfxSettingImag.sprite = turnOnSprite;
            mixer.SetFloat(k_SfxVolumeFloatName, MusicPlayer.instance.sfxMaxVolume);
        }
        else
        {
            sfxSettingImag.sprite = turnOffSprite;
            mixer.SetFloat(k_SfxVolumeFloatName, k_MinVolume);
        }
    }

    public void OpenGradeView()
    {
        m_LoadoutView.OpenGradeView();
        Close();
    }

    public void SetLanguageEnglish()
    {
        // Each language setter saves first so the choice survives the scene reload. It then
        // reloads the localized text and restarts the current scene by build index, so every label
        // is rebuilt in the new language.
        PlayerData.instance.language = LocalizationManager.LANG.ENGLISH;
        PlayerData.instance.Save();
        LocalizationManager.instance.LoadLocalizedText();
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    public void SetLanguageChineseTraditional()
    {
        PlayerData.instance.language = LocalizationManager.LANG.CHINESE_TRADITIONAL;
        PlayerData.instance.Save();
        LocalizationManager.instance.LoadLocalizedText();
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    public void SetLanguageJapanese()
    {
        PlayerData.instance.language = LocalizationManager.LANG.JAPANESE;
        PlayerData.instance.Save();
        LocalizationManager.instance.LoadLocalizedText();
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    public void SetLanguageChineseSimple()
    {
        PlayerData.instance.language = LocalizationManager.LANG.CHINESE_SIMPLE;
        PlayerData.instance.Save();
        LocalizationManager.instance.LoadLocalizedText();
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    public void Close()
    {
        // This save persists the music and effect toggles, which do not save on their own.
        PlayerData.instance.Save();
        Destroy(gameObject);
    }
}
