/*
 * A scene singleton that plays one-shot sound effects chosen by enum, sets the music volume and
 * switches the movement sound on or off. Awake loads both saved volumes into the sliders. Update
 * copies the slider values back into the volume fields every frame, and OnDestroy saves the
 * sliders again, so while the scene runs the sliders hold the real values. Other code reaches
 * PlaySound through the static instance and sets playerIsMoving to turn the movement source on or
 * off.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it is only usable after this object's Awake has run; a later AudioManager
    /// that wakes replaces it.
    /// </summary>
    public static AudioManager instance;

	public enum SoundType
	{
		levelFinished,
		hit,
		explosion,
		suicide,
		normalShipShoot,
		mineShipShoot,
		teleportShipShoot,
		sniperShipShoot,
		powerUpPlus,
		powerUpMinus,
		powerUpShield,
		BigProjectile
	}

	/// <summary>
	/// There is one clip per sound, except that hit and explosion each have two clips that
	/// PlaySound picks between at random.
	/// </summary>
	public AudioClip levelFinished, normalShipShoot, mineShipShoot, sniperShipShoot, teleportShipShoot,shipHit, shipHit2, explosionDeath, explosionDeath2, powerUpPlus, powerUpMinus, powerUpShield;
	public float effectsVolume, musicVolume;

	public UISlider effectsSlider, musicSlider;

	public AudioSource music, movement;
	public bool playerIsMoving;

    /// <summary>
    /// This is never moved from the origin, so every clip is spawned at world position (0,0,0).
    /// </summary>
    private Vector3 soundPosition = new Vector3();


    void Awake()
	{
        instance = this;

        // With no saved key the slider keeps its scene value, which Update copies into the volume
        // field on the first frame.
        if (PlayerPrefs.HasKey("musicVolume"))
		{
			musicVolume = PlayerPrefs.GetFloat("musicVolume");
			musicSlider.value = musicVolume;
		}

		if (PlayerPrefs.HasKey("soundsVolume"))
		{
			effectsVolume = PlayerPrefs.GetFloat("soundsVolume");
			effectsSlider.value = effectsVolume;
		}
	}

	private void Start()
	{
        music.Play();
	}

	/// <summary>
	/// Keeps the sliders' volumes for the next scene, whose Awake reads them back.
	/// </summary>
	void OnDestroy()
	{
		PlayerPrefs.SetFloat("musicVolume", musicSlider.value);
		PlayerPrefs.SetFloat("soundsVolume", effectsSlider.value);
	}
    /// <summary>
    /// Enum values with no case here, suicide and BigProjectile, reach default and play nothing.
    /// </summary>
    public void PlaySound(SoundType soundType)
    {

        switch (soundType)
        {
            
            case SoundType.levelFinished:
                {

                    // The level-finished sound is scaled by the music volume, not the effects
                    // volume.
                    AudioSource.PlayClipAtPoint(levelFinished, soundPosition, musicVolume);
                    break;
                }
            case SoundType.explosion:
                {

                    // The int overload of Random.Range excludes the upper bound, so this yields 1
                    // to 9. Four of those values are even, which gives the first clip a 4 in 9
                    // chance and the second a 5 in 9 chance.
                    if (Random.Range(1, 10) % 2 == 0)
                    {
                        AudioSource.PlayClipAtPoint(explosionDeath, soundPosition, effectsVolume);
                    }
                    else
                    {
                        AudioSource.PlayClipAtPoint(explosionDeath2, soundPosition, effectsVolume);
                    }
                    break;
                }
            case SoundType.hit:
                {

                    if (Random.Range(1, 10) % 2 == 0)
                    {
                        AudioSource.PlayClipAtPoint(shipHit, soundPosition, effectsVolume);
                    }
                    else
                    {
                        AudioSource.PlayClipAtPoint(shipHit2, soundPosition, effectsVolume);
                    }
                    break;
                }
            case SoundType.mineShipShoot:
                {
                    AudioSource.PlayClipAtPoint(mineShipShoot, soundPosition, effectsVolume);
                    break;
                }
            case SoundType.normalShipShoot:
                {
                    AudioSource.PlayClipAtPoint(normalShipShoot, soundPosition, effectsVolume);
                    break;
                }
            case SoundType.teleportShipShoot:
                {
                    AudioSource.PlayClipAtPoint(teleportShipShoot, soundPosition, effectsVolume);
                    break;
                }
            case SoundType.sniperShipShoot:
                {
                    AudioSource.PlayClipAtPoint(sniperShipShoot, soundPosition, effectsVolume);
                    break;
                }
            case SoundType.powerUpPlus:
                {
                    AudioSource.PlayClipAtPoint(powerUpPlus, soundPosition, effectsVolume);
                    break;
                }
            case SoundType.powerUpMinus:
                {
                    AudioSource.PlayClipAtPoint(powerUpMinus, soundPosition, effectsVolume);
                    break;
                }
            case SoundType.powerUpShield:
                {
                    AudioSource.PlayClipAtPoint(powerUpShield, soundPosition, effectsVolume);
                    break;
                }
            
            default:
                break;
        }

    }

	void Update () {

		effectsVolume = effectsSlider.value;
		musicVolume = musicSlider.value;
		
		music.volume = musicVolume;

		// The flag is read every frame, so the movement source is enabled only while
		// playerIsMoving is true.
		movement.enabled = playerIsMoving;
	}
}
