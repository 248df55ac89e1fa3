/*
 * Plays the game's sounds: one-shot effects on one source, the menu music and the outro on another.
 * Both sources live on one object that is kept across scene loads. The outro silences the effects
 * until restoreSoundVolume.
 */
using UnityEngine;

public static class SoundPlayer {

	public static AudioClip MENU_BACKWARD = load("menu_backward");
	public static AudioClip MENU_FORWARD = load("menu_forward");
	public static AudioClip LEVEL_SELECTED = load("level_selected");
	public static AudioClip TIME_TICK = load("time_tick");
	public static AudioClip COUNT_PLANET = load("count_planet");
	public static AudioClip WHOOSH = load("whoosh");
	public static AudioClip PLANET_APPEAR = load("planet_appear");
	public static AudioClip OUTRO_MUSIC = load("outro");

	private static AudioClip MUSIC = load("music");
	private static AudioClip SOLAR_EXPLOSION = load("solar_explosion");
	private static AudioClip PLANET_EXPLOSION = load("planet_explosion");
	private static AudioClip[] STARS = { load("star1"), load("star2"), load("star3") };

	private static AudioSource effects;
	private static AudioSource music;

	private static AudioClip load(string name) {
		return (AudioClip)Resources.Load(name, typeof(AudioClip));
	}

	private static void createSources() {
		if (effects != null) {
			return;
		}
		GameObject go = new GameObject("SoundPlayer");
		Object.DontDestroyOnLoad(go);
		effects = go.AddComponent<AudioSource>();
		music = go.AddComponent<AudioSource>();
	}

	public static void play(AudioClip clip) {
		createSources();
		effects.PlayOneShot(clip);
	}

	public static void playMusic() {
		createSources();
		music.clip = MUSIC;
		music.loop = true;
		music.Play();
	}

	public static void playSolarExplosion() {
		play(SOLAR_EXPLOSION);
	}

	public static void playPlanetExplosion() {
		play(PLANET_EXPLOSION);
	}

	/// <summary>The sound of the i-th star, counted from 0.</summary>
	public static void playStar(int i) {
		play(STARS[i]);
	}

	public static AudioSource playOutroMusic() {
		createSources();
		effects.volume = 0;
		music.clip = OUTRO_MUSIC;
		music.loop = false;
		music.Play();
		return music;
	}

	public static void restoreSoundVolume() {
		createSources();
		effects.volume = 1;
		playMusic();
	}
}
