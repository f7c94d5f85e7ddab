using UnityEngine;

/// <summary>
/// One in each scene: the match music, the exit question's sound and each event's one-shot, through
/// the audio sources and clips that the scene sets.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager instance;

	public AudioSource gamePlayMusicSource;
	public AudioSource exitConfirmationSource;
	public AudioSource effectsSource;

	public AudioClip getReadySound;
	public AudioClip halftimeSound;
	public AudioClip extratimeSound;
	public AudioClip matchWon_FulltimeSound;
	public AudioClip matchLost_FulltimeSound;
	public AudioClip matchWonSound;
	public AudioClip matchLostSound;
	public AudioClip groundTouchSound;
	public AudioClip ballBounceSound;
	public AudioClip goalSound;
	public AudioClip goalMissSound;
	public AudioClip coinCollectSound;

	void Awake () {
		instance = this;
	}

	public void playGamePlayMusic()
	{
		gamePlayMusicSource.loop = true;
		gamePlayMusicSource.Play();
	}

	public void pauseGamePlayMusic()
	{
		gamePlayMusicSource.Pause();
	}

	/// <summary>
	/// The question's sound loops until it is answered.
	/// </summary>
	public void playExitConfirmationSound()
	{
		exitConfirmationSource.loop = true;
		exitConfirmationSource.Play();
	}

	/// <summary>
	/// Lets the sound end with its current loop, while the popup closes.
	/// </summary>
	public void stopExitConfirmationSound()
	{
		exitConfirmationSource.loop = false;
	}

	public void stopExitConfirmationSoundNow()
	{
		exitConfirmationSource.Stop();
	}

	public void playGetReadySound() { effectsSource.PlayOneShot(getReadySound); }

	public void playHalftimeSound() { effectsSource.PlayOneShot(halftimeSound); }

	public void playExtratimeSound() { effectsSource.PlayOneShot(extratimeSound); }

	public void playMatchWon_Fulltime_Sound() { effectsSource.PlayOneShot(matchWon_FulltimeSound); }

	public void playMatchLost_Fulltime_Sound() { effectsSource.PlayOneShot(matchLost_FulltimeSound); }

	public void playMatchWonSound() { effectsSource.PlayOneShot(matchWonSound); }

	public void playMatchLostSound() { effectsSource.PlayOneShot(matchLostSound); }

	public void playGroundTouchSound() { effectsSource.PlayOneShot(groundTouchSound); }

	public void playBallBounceSound() { effectsSource.PlayOneShot(ballBounceSound); }

	public void playGoalSound() { effectsSource.PlayOneShot(goalSound); }

	public void playGoalMissSound() { effectsSource.PlayOneShot(goalMissSound); }

	public void playCoinCollectSound() { effectsSource.PlayOneShot(coinCollectSound); }
}
