/*
 * Keeps twelve game settings in memory and mirrors them to Unity's PlayerPrefs under short string
 * keys: language, three volumes, four graphics flags, field of view, look sensitivity and two axis
 * inversions. The constructor can first wipe the stored keys. It then reads each key back through
 * FetchPref, falling back to a built-in default for any key that is absent, and finally writes
 * every value out again. Booleans are stored as the integers 0 or 1 and converted back on read.
 */
using UnityEngine;
using System;

public class OptionsPrefs
{
	public OptionsPrefs(bool flush)
	{
		if(flush)
		{
			FlushPrefs();
		}
		
		// Reading before submitting means every key exists in PlayerPrefs after construction,
		// holding either its stored value or its default.
		FetchPrefs();
		SubmitPrefs();
	}
	
	public int Language { set; get; }
	public float MasterVolume { set; get; }
	public float MusicVolume { set; get; }
	public float EffectsVolume { set; get; }
	
	public bool Ssao { set; get; }
	public bool AntiAliasing { set; get; }
	public bool DepthOfField { set; get; }
	public bool Bloom { set; get; }
	
	public int Fov { set; get; }
	public float Sensitivity { set; get; }
	public bool InvertedX { set; get; }
	public bool InvertedY { set; get; }
	
	private static string LANGUAGE = "language";
	private static string MASTER_VOLUME = "master_volume";
	private static string MUSIC_VOLUME = "music_volume";
	private static string EFFECTS_VOLUME = "effects_volume";
	
	private static string SSAO = "ssao";
	private static string ANTI_ALIASING = "aa";
	private static string DEPTH_OF_FIELD = "dof";
	private static string BLOOM = "bloom";
	
	private static string FOV = "fov";
	private static string SENSITIVITY = "sensitivity";
	private static string INVERTED_X = "inv_x";
	private static string INVERTED_Y = "inv_y";	
	
	/// <summary>
	/// Booleans become 1 for true and 0 for false through Convert.ToInt32, matching what FetchPref
	/// expects to read back.
	/// </summary>
	public void SubmitPrefs()
	{
		PlayerPrefs.SetInt(LANGUAGE, Language);
		PlayerPrefs.SetFloat(MASTER_VOLUME, MasterVolume);
		PlayerPrefs.SetFloat(MUSIC_VOLUME, MusicVolume);
		PlayerPrefs.SetFloat(EFFECTS_VOLUME, EffectsVolume);
		
		PlayerPrefs.SetInt(SSAO, Convert.ToInt32(Ssao));
		PlayerPrefs.SetInt(ANTI_ALIASING, Convert.ToInt32(AntiAliasing));
		PlayerPrefs.SetInt(DEPTH_OF_FIELD, Convert.ToInt32(DepthOfField));
		PlayerPrefs.SetInt(BLOOM, Convert.ToInt32(Bloom));

		PlayerPrefs.SetInt(FOV, Fov);
		PlayerPrefs.SetFloat(SENSITIVITY, Sensitivity);
		PlayerPrefs.SetInt(INVERTED_X, Convert.ToInt32(InvertedX));
		PlayerPrefs.SetInt(INVERTED_Y, Convert.ToInt32(InvertedY));
	}
	
	/// <summary>
	/// A default applies only when its key is missing, so right after FlushPrefs this yields 0.5
	/// for every volume and 80 for the field of view.
	/// </summary>
	public void FetchPrefs()
	{
		Language = FetchPref<int>(LANGUAGE, 0);
		MasterVolume = FetchPref<float>(MASTER_VOLUME, 0.5f);
		MusicVolume = FetchPref<float>(MUSIC_VOLUME, 0.5f);
		EffectsVolume = FetchPref<float>(EFFECTS_VOLUME, 0.5f);
		
		Ssao = FetchPref<bool>(SSAO, true);
		AntiAliasing = FetchPref<bool>(ANTI_ALIASING, true);
		DepthOfField = FetchPref<bool>(DEPTH_OF_FIELD, true);
		Bloom = FetchPref<bool>(BLOOM, true);
		
		Fov = FetchPref<int>(FOV, 80);
		Sensitivity = FetchPref<float>(SENSITIVITY, 1.0f);
		InvertedX = FetchPref<bool>(INVERTED_X, false);
		InvertedY = FetchPref<bool>(INVERTED_Y, false);
	}
	
	/// <summary>
	/// Returns defaultValue only when the key is absent; for a stored key whose type is not int,
	/// float or bool it returns default(T) instead.
	/// </summary>
	private T FetchPref<T>(string name, T defaultValue)
	{
		if(PlayerPrefs.HasKey(name))
		{
			if(typeof(T) == typeof(int))
			{
				return (T)Convert.ChangeType(PlayerPrefs.GetInt(name), typeof(T));
			}	
			else if(typeof(T) == typeof(float))
			{
				return (T)Convert.ChangeType(PlayerPrefs.GetFloat(name), typeof(T));
			}	
			else if(typeof(T) == typeof(bool))	
			{
				// Booleans come back as ints, and Convert.ChangeType maps 0 to false and any other
				// number to true, so a stored 1 under "ssao" reads as true.
				int value = PlayerPrefs.GetInt(name);
				return (T)Convert.ChangeType(value, typeof(T));
			}
			else	
			{
				return default(T);
			}				
		}
		else
		{
			return defaultValue;
		}
	}
	
	// Set prefs to blank
	public void FlushPrefs()
	{
		// Also removes the "FirstStart" key, which this class does not otherwise read or write.
		PlayerPrefs.DeleteKey("FirstStart");
		
		PlayerPrefs.DeleteKey(LANGUAGE);
		PlayerPrefs.DeleteKey(MASTER_VOLUME);
		PlayerPrefs.DeleteKey(MUSIC_VOLUME);
		PlayerPrefs.DeleteKey(EFFECTS_VOLUME);
		
		PlayerPrefs.DeleteKey(SSAO);
		PlayerPrefs.DeleteKey(ANTI_ALIASING);
		PlayerPrefs.DeleteKey(DEPTH_OF_FIELD);
		PlayerPrefs.DeleteKey(BLOOM);
		
		PlayerPrefs.DeleteKey(FOV);
		PlayerPrefs.DeleteKey(SENSITIVITY);
		PlayerPrefs.DeleteKey(INVERTED_X);
		PlayerPrefs.DeleteKey(INVERTED_Y);		
	}
}
