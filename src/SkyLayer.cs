/*
 * Drives weather and lightning particles for a sky layer. Awake gathers the bolt and mesh particle
 * systems, hides them, and stops snow, rain and tree. playParticles schedules playWeather once and
 * playElectricity repeatedly. playWeather picks a random weather at most once per day of month,
 * keeps it in PlayerPrefs, and replays the stored choice on later calls with the same day number.
 */
using UnityEngine;
using System;

public class SkyLayer : MonoBehaviour {

	private const string WEATHER_PREFS_KEY = "GKGame_Weather_Day";
	public ParticleSystem snow;
	public ParticleSystem rain;
	public ParticleSystem tree;
    public GameObject electricityBoltGroup;
    public GameObject electricityMeshGroup;
    private ParticleSystem[] electricityBolts;
    private ParticleSystem[] electricityMeshs;

	// Use this for initialization
	public void Awake () {
	    electricityBolts = electricityBoltGroup.GetComponentsInChildren<ParticleSystem>();
        electricityMeshs = electricityMeshGroup.GetComponentsInChildren<ParticleSystem>();
        
        foreach (ParticleSystem ps in electricityBolts)
	    {
	        ps.gameObject.SetActive(false);
	    }
        foreach (ParticleSystem ps in electricityMeshs)
        {
            ps.gameObject.SetActive(false);
        }
        
        stopAll();
	}

    public void playParticles()
    {
        // Clearing pending invokes stops repeated playParticles calls from stacking extra
        // playElectricity repeats.
        if (IsInvoking())
        {
            CancelInvoke();
        }
        Invoke("playWeather", 1.36f);
        InvokeRepeating("playElectricity", 3.13f, 3.03f);
    }

	public void playWeather()
	{
		int day = DateTime.Now.Day;
		// Only the day of the month is compared, so the same day number in a later month reuses
		// the stored weather.
		if(PlayerPrefs.GetInt(WEATHER_PREFS_KEY, 0) != day)
		{
			// The integer Range excludes its maximum, so the result is 0 (snow) or 1 (rain).
			int weather = UnityEngine.Random.Range(0, 2);
			stopAll();
			if(weather == 0) 
				playSnow();
			else 
				playRain();
			PlayerPrefs.SetInt(WEATHER_PREFS_KEY, day);
			// The choice is saved under the key with the day number appended, which the else
			// branch reads back.
			PlayerPrefs.SetInt(WEATHER_PREFS_KEY + day, weather);
		}
		else
		{
			int weather = PlayerPrefs.GetInt(WEATHER_PREFS_KEY + day);
			stopAll();
			if(weather == 0) 
				playSnow();
			else 
				playRain();
		}
	}
	
	public void setColor(float colorMax, Color color)
	{
		// Divides each RGB channel by colorMax to normalise it; for example, r 255 with colorMax
		// 255 gives 1. Each system keeps its current alpha.
		snow.startColor = new Color(color.r/colorMax, color.g/colorMax, color.b/colorMax, snow.startColor.a);
		rain.startColor = new Color(color.r/colorMax, color.g/colorMax, color.b/colorMax, rain.startColor.a);
	}
	
	private void playElectricity()
	{
    	float random = 0f;						
		Vector3 position = new Vector3(0f, 0.6f, 0f);
		int count = 0;
        foreach (ParticleSystem ps in electricityBolts)
	    {
            random = UnityEngine.Random.value;
            // Each bolt fires with about 30% chance. count, the number of bolts already chosen,
            // sets a 0.1 s delay step, alternating offsets, and a shrinking size: counts 0, 1–2
            // and 3–4 give sizes 1.8, 1.3 and 0.8 through integer division.
            if (random > 0.7f)
            {
                ps.startDelay = 0.1f * count;
                ps.transform.localRotation = Quaternion.Euler(0f, 45f + alternatingValue(count, 20f), 0f);
                position.x = alternatingValue(count, -0.37f);
                position.z = alternatingValue(count, 0.3f);
                ps.transform.localPosition = position;
                ps.startSize = 1.8f - (count + 1) / 2 * 0.5f;
                ps.gameObject.SetActive(true);
                count++;
            }
	    }
        position.y = 1f;
        foreach (ParticleSystem ps in electricityMeshs)
        {
            random = UnityEngine.Random.value;
            // Each mesh fires with about 50% chance, using a random delay and a random spot within
            // fixed x and z ranges.
            if (random <= 0.5f)
            {
                ps.startDelay = UnityEngine.Random.Range(0f, 0.7f);
                position.x = UnityEngine.Random.Range(-4.2f, 6f);
                position.z = UnityEngine.Random.Range(-0.35f, 0.35f);
                ps.transform.localPosition = position;
                ps.gameObject.SetActive(true);
            }
        }
	}
	
	private void playSnow()
	{
		snow.gameObject.SetActive(true);
	}
	private void playRain()
	{
	}
	private void playTree()
	{
		tree.gameObject.SetActive(true);
	}
	
	private void stopSnow()
	{
		snow.gameObject.SetActive(false);
	}
	
	private void stopRain()
	{
		rain.gameObject.SetActive(false);
	}
	
	private void stopTree()
	{
		tree.gameObject.SetActive(false);
	}
	
	private void stopAll()
	{
		stopSnow();
		stopRain();
		stopTree();
	}
	
	/// <summary>
	/// 计算正负交替后的值
	/// </summary>
	/// <param name="index">索引从0开始，正， 负， 正， 负</param>
	private float alternatingValue(int index, float value)
	{
		// (index + 1) / 2 is integer division, so the magnitude grows every two indices while odd
		// indices negate it. With value 20, indices 0–4 give 0, -20, 20, -40, 40.
		return (index + 1) / 2 * (index % 2 == 0 ? value : -value);
	}
}
