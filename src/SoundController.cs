using UnityEngine;

/// <summary>
/// The game's sound player, kept across scene loads. Clicks and the horn play only while the menu's
/// sound switch (PlayerPrefs "SoundBool") is 1; the music follows the music switch through PlayBg
/// and Stopsound.
/// </summary>
public class SoundController : MonoBehaviour
{
	public static SoundController Static;

	public AudioSource MusicSource;
	public AudioSource ClickSource;
	public AudioSource FuelAlertSource;

	public AudioClip NextClick;
	public AudioClip SelectClick;
	public AudioClip BackClick;
	public AudioClip PlayClick;
	public AudioClip HornClick;

	void Awake()
	{
		Static = this;
		DontDestroyOnLoad(gameObject);
	}

	public void NextClickSound()
	{
		PlayClip(NextClick);
	}

	public void SelectClickSound()
	{
		PlayClip(SelectClick);
	}

	public void BackClickSound()
	{
		PlayClip(BackClick);
	}

	public void PlayClickSound()
	{
		PlayClip(PlayClick);
	}

	public void HornClickSound()
	{
		PlayClip(HornClick);
	}

	void PlayClip(AudioClip clip)
	{
		if (PlayerPrefs.GetInt("SoundBool") == 1)
		{
			ClickSource.PlayOneShot(clip);
		}
	}

	public void PlayBg()
	{
		MusicSource.Play();
	}

	public void Stopsound()
	{
		MusicSource.Stop();
	}

	/// <summary>
	/// Called every frame while fuel is low, so the looping alert starts only when it is not
	/// already playing.
	/// </summary>
	public void FuelAlertSoundOn()
	{
		if (!FuelAlertSource.isPlaying)
		{
			FuelAlertSource.Play();
		}
	}

	public void FuelAlertSoundOff()
	{
		FuelAlertSource.Stop();
	}
}
