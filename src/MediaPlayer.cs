using UnityEngine;

/// <summary>
/// The one audio player, kept across scenes: background music from "Music/", sounds from "Sound/".
/// A copy opened again with the Loading scene removes itself.
/// </summary>
public class MediaPlayer : MonoBehaviour {

	public static MediaPlayer instance;

	public AudioSource musicPlayer;
	private AudioSource soundPlayer;

	void Awake () {
		if (instance != null) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		musicPlayer = gameObject.AddComponent<AudioSource>();
		soundPlayer = gameObject.AddComponent<AudioSource>();
	}

	/// <summary>
	/// The same music already playing goes on, so moving between menus does not restart it.
	/// </summary>
	public void PlayBGM (string name) {
		AudioClip clip = Resources.Load("Music/" + name, typeof(AudioClip)) as AudioClip;
		if (musicPlayer.clip == clip && musicPlayer.isPlaying)
			return;
		musicPlayer.clip = clip;
		musicPlayer.loop = true;
		musicPlayer.Play();
	}

	public void PlaySound (string name) {
		AudioClip clip = Resources.Load("Sound/" + name, typeof(AudioClip)) as AudioClip;
		soundPlayer.PlayOneShot(clip);
	}

	/// <summary>
	/// Cuts the sounds still playing, such as a weapon's fire when shooting ends.
	/// </summary>
	public void StopWeapon () {
		soundPlayer.Stop();
	}
}
