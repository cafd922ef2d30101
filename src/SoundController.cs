/*
 * Keeps sound state in static fields. Awake sorts the clips under Resources/Audio into three lists
 * by name, and the first Start creates a background music object that persists across scenes.
 * isSound is the inverse of the "isSound" PlayerPrefs key, where 0 means sound on. Play picks a
 * clip by type and plays it on the AudioSource of the most recently started controller.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundController : MonoBehaviour {

	public static bool isSound = false;
	public static bool isStart = false;

	public AudioSource audioSourceFont;
	public static List<AudioClip> list_font_music = new List<AudioClip>();
	public static List<AudioClip> list_simpleBlocks_music = new List<AudioClip> ();
	public static List<AudioClip> list_other_music = new List<AudioClip>();
	public static AudioSource audioSource;

	bool isFontMusicPlaying = false;
	public GameObject fonsound;
	public static GameObject fonsound_temp;

	private void Awake(){

		//Загружаем аудиоклипы в лист для этого обекта.
		//Сортируем музыку для каждого блока отдельно
		
		if (list_other_music.Count == 0) foreach (var item in Resources.LoadAll<AudioClip>("Audio/")) {
			// "font" is tested first, so a name with both words goes to the font list; the lists
			// are filled only while list_other_music is empty.
			if (item.name.Contains ("font")) { //шрифтовая музыка
				list_font_music.Add (item);
			} else if (item.name.Contains ("simple")) { //простые блоки
				list_simpleBlocks_music.Add (item);
			} else { //остальная музыка
				list_other_music.Add (item);
			}
		}
	}

	private void Start()
	{
		// isStart is static, so the background music object is created only once.
		if(!isStart) {
			fonsound_temp = Instantiate(fonsound) as GameObject;
			DontDestroyOnLoad(fonsound_temp);
			isStart = true;
		}

		//назначаем источник звука на текущий объект
		audioSource = GetComponent<AudioSource>();
		//Проверяем включен ли звук
		if (PlayerPrefs.GetInt ("isSound") != 0) {
			// A nonzero key means muted and drops the background volume to 0; an unset key reads
			// 0, so sound starts on.
			fonsound_temp.GetComponent<AudioSource> ().volume = 0;
			isSound = false;

		} else {
			isSound = true;

		}
	}

	private void Update(){
		// isFontMusicPlaying is only ever cleared here and is never read.
		if (!audioSourceFont.isPlaying) {
			isFontMusicPlaying = false;
		}
		// While muted, audioSourceFont is stopped on every frame.
		if (!isSound) {
			audioSourceFont.Stop();
		}
	}

	/// <summary>
	/// Simple clips are chosen at random, and any other type goes through Select, which yields null
	/// when no clip name contains the type name; nothing plays while isSound is false.
	/// </summary>
	public static void Play(AuType _auT){
		AudioClip clip;
		switch (_auT) {
		case AuType.simple:
			clip = list_simpleBlocks_music [UnityEngine.Random.Range (0, list_simpleBlocks_music.Count)];
			break;
		default:
			clip = Select (_auT.ToString());
			break;
		}

		if(isSound) audioSource.PlayOneShot(clip);
	}

	public static AudioClip Select(string _name){
		foreach (var item in list_other_music) {
			if (item.name.Contains (_name)) {
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// Flips isSound, stores the inverted key, sets the background volume to 0 or 1, saves, and
	/// returns the new state.
	/// </summary>
	public static bool SwitchOnOffSound(){
		if (isSound) {
			isSound = !isSound;
			PlayerPrefs.SetInt ("isSound", 1);
			fonsound_temp.GetComponent<AudioSource> ().volume = 0;
			PlayerPrefs.Save ();
		}else{
			isSound = !isSound;
			fonsound_temp.GetComponent<AudioSource> ().volume = 1;
			PlayerPrefs.SetInt ("isSound", 0);
			PlayerPrefs.Save ();
		}
		return isSound;
	}

	
}
