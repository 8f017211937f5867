/*
 * An audio hub reached via the static instance, set in Awake so the newest copy wins. OnEnable
 * mutes or restores the Music and SFX mixer volumes according to GameDate.GameMusic, and PlaySound
 * overlays a clip on the SFX source.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;          //静态实例

    public AudioSource SFX;                 //设置脚步音乐     
    public AudioSource Music;           //设置背景音乐

    [Space]
    public UnityEngine.Audio.AudioMixer mainMixer;            //设置混合音量

    [Header("Sounds")]
    public AudioClip win;             //设置获胜音乐
    public AudioClip lost;            //设置失败音乐

    public AudioClip click;            //设置点击按钮音乐


    void Awake()
    {
        instance = this;


    }

    void OnEnable()
    {

        if (GameDate.GameMusic)
        {
            // Mixer volumes are in decibels: 0 leaves the level unchanged, and -80 is effectively
            // silent.
            instance.mainMixer.SetFloat("Music Volume", 0);
            instance.mainMixer.SetFloat("SFX Volume", 0);
        }else
        {
            instance.mainMixer.SetFloat("Music Volume", -80)  ;
            instance.mainMixer.SetFloat("SFX Volume", -80);
        }
    }

    public void PlaySound(AudioClip sound)
    {
        // PlayOneShot lets clips overlap without replacing the SFX source's own clip.
        SFX.PlayOneShot(sound);
    }
}
