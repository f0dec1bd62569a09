/*
 * Holds the game's sound clips and plays them through two AudioSources that Start adds to this
 * object: one looping source for background music and one shared source for all sound effects.
 * Each effect method assigns its clip to the shared source and plays it only when that clip is
 * set, so starting one effect cuts off another that is still playing. The play and stop methods
 * need Start to have run, since the sources don't exist before it.
 */
using UnityEngine;

public class AudioManager : SingletonMonoBehaviour<AudioManager> {

    public AudioClip changeAudioClip;
    public AudioClip goAudioClip;
    public AudioClip damageAudioClip;
    public AudioClip scoreAudioClip;
    public AudioClip bgmAudioClip;
    public AudioClip gameoverAudioClip;

    private AudioSource _bgmAudioSource;
    private AudioSource _seAudioSource;

    // Use this for initialization
    public void Start()
    {

        _bgmAudioSource = gameObject.AddComponent<AudioSource>();
        _bgmAudioSource.volume = 100;
        // The BGM clip is read once here; assigning bgmAudioClip later does not change what this
        // source plays.
        _bgmAudioSource.clip = bgmAudioClip;
        _bgmAudioSource.loop = true;

        _seAudioSource = gameObject.AddComponent<AudioSource>();
        _seAudioSource.volume = 100;
        _seAudioSource.loop = false;

    }

    // Update is called once per frame
    void Update () {
		
	}

    /// <summary>
    /// Warrior交換音を再生します。
    /// </summary>
    public void PlayChangeSound()
    {
        _seAudioSource.clip = changeAudioClip;
        // A null clip leaves the source silent and nothing else happens.
        if (_seAudioSource.clip != null)
        {
            _seAudioSource.Play();
        }
    }

    /// <summary>
    /// 出陣音を再生します。
    /// </summary>
    public void PlayGoSound()
    {
        _seAudioSource.clip = goAudioClip;
        if (_seAudioSource.clip != null)
        {
            _seAudioSource.Play();
        }
    }

    /// <summary>
    /// ダメージ音を再生します。
    /// </summary>
    public void PlayDamageSound()
    {
        _seAudioSource.clip = damageAudioClip;
        if (_seAudioSource.clip != null)
        {
            _seAudioSource.Play();
        }
    }

    /// <summary>
    /// スコア音を再生します。
    /// </summary>
    public void PlayScoreSound()
    {
        _seAudioSource.clip = scoreAudioClip;
        if (_seAudioSource.clip != null)
        {
            _seAudioSource.Play();
        }
    }

    /// <summary>
    /// ゲームオーバー音を再生します。
    /// </summary>
    public void PlayGameoverSound()
    {
        _seAudioSource.clip = gameoverAudioClip;
        if (_seAudioSource.clip != null)
        {
            _seAudioSource.Play();
        }
    }

    /// <summary>
    /// BGMを再生します。
    /// </summary>
    public void PlayBGMWithLoop()
    {
        _bgmAudioSource.Play();
    }

    /// <summary>
    /// BGMを停止します。
    /// </summary>
    public void StopBGM()
    {
        _bgmAudioSource.Stop();
    }
}
