/*
 * Holds the game's sound clips and one AudioSource, reached through a static Instance set in
 * Awake. Start begins playback on that source and restores the saved on/off choice from GameModel.
 * SetIsSoundEnabled mutes the source and saves the choice back to GameModel as a 0 or 1 flag.
 */
using Assets.Main.src.app.storage;
using UnityEngine;

namespace Assets.Main.src.app.model
{
	public class SoundModel : MonoBehaviour
	{
		public static SoundModel Instance;
		public AudioSource AudioSource;

		public AudioClip ButtonClickClip;
		public AudioClip TileSelectClip;
		public AudioClip TilePopClip;
		public AudioClip TileConstructClip;
		public AudioClip GameOverClip;
		public AudioClip NumberCompleteClip;

		private bool _isSoundEnabled = true;
		public void SetIsSoundEnabled(bool isSoundEnabled)
		{
			// Muting does not stop playback, so the source started in Start keeps running silently
			// and is heard again as soon as it is unmuted.
			AudioSource.mute = !isSoundEnabled;
			_isSoundEnabled = isSoundEnabled;

			// GameModel keeps the opposite sense, where 1 means disabled. For example, passing
			// false stores 1.
			if (isSoundEnabled)
			{
				GameModel.Instance._isSoundDesabled = 0;
			}
			else
			{
				GameModel.Instance._isSoundDesabled = 1;
			}

			GameModel.Instance.Save();
		}

		public bool GetIsSoundEnabled()
		{
			return _isSoundEnabled;
		}

		public void PlaySound(SoundEnum sound)
		{
			// Each clip plays on the AudioSource found on this GameObject at call time, so the
			// mute above reaches it only if that is the same component assigned to AudioSource. A
			// SoundEnum value that is not listed plays nothing.
			switch (sound)
			{
				case SoundEnum.ButtonClick:
					GetComponent<AudioSource>().PlayOneShot(ButtonClickClip, 1f);
					break;
				case SoundEnum.TileSelect:
					GetComponent<AudioSource>().PlayOneShot(TileSelectClip, 1f);
					break;
                case SoundEnum.TilePop:
					GetComponent<AudioSource>().PlayOneShot(TilePopClip, 1f);
					break;
                case SoundEnum.TileConstruct:
					GetComponent<AudioSource>().PlayOneShot(TileConstructClip, 1f);
					break;
                case SoundEnum.GameOver:
					GetComponent<AudioSource>().PlayOneShot(GameOverClip, 1f);
					break;
                case SoundEnum.NumberComplete:
					GetComponent<AudioSource>().PlayOneShot(NumberCompleteClip, 1f);
					break;
			}
		}

		private void Awake()
		{
			Instance = this;
		}
        
		private void Start ()
		{
		    AudioSource.Play();
			// Any stored value other than 1 counts as enabled, so a default 0 turns sound on. The
			// call also writes the flag back and saves.
			SetIsSoundEnabled(GameModel.Instance._isSoundDesabled != 1);
		}
	}
}
