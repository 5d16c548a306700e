/*
 * Cycles ambient light, background image color and sun through 16 preset states once the player
 * enters a trigger, fading background music in then and out on game over. Each step blends
 * curIndex toward the next index, holds 5 seconds and advances, wrapping 15 back to 0, so every
 * color, direction and intensity array is read at indexes 0 to 15. Event subscriptions are made
 * only in play mode, though the component also runs in the editor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[ExecuteInEditMode]
public class Ambient : MonoBehaviour
{
	[SerializeField]
	ColliderEventListener seasonChangeEventListener;
	[SerializeField]
	UnityEngine.UI.Image bgImage;
	[SerializeField]
	AudioSource bgm;
	[SerializeField]
	Light sun;
	[SerializeField]
	int curIndex;
	[SerializeField]
	Color[] bgColors;
	[SerializeField]
	Color[] skyColors;
	[SerializeField]
	Color[] equtorColors;
	[SerializeField]
	Color[] groundColors;
	[SerializeField]
	Vector3[] sunDirections;
	[SerializeField]
	float[] sunIntensitys;

	/// <summary>
	/// These write the scene-wide RenderSettings ambient colors directly.
	/// </summary>
	Color skyColor
	{
		get
		{
			return RenderSettings.ambientSkyColor;
		}
		set
		{
			RenderSettings.ambientSkyColor = value;
		}
	}

	Color equtorColor
	{
		get
		{
			return RenderSettings.ambientEquatorColor;
		}
		set
		{
			RenderSettings.ambientEquatorColor = value;
		}
	}

	Color groundColor
	{
		get
		{
			return RenderSettings.ambientGroundColor;
		}
		set
		{
			RenderSettings.ambientGroundColor = value;
		}
	}

	Color bgColor
	{
		get
		{
			return bgImage.color;
		}
		set
		{
			bgImage.color = value;
		}
	}


	Vector3 sunDirection
	{
		get
		{
			return sun.transform.localEulerAngles;
		}
		set
		{
			sun.transform.localEulerAngles = value;
		}
	}

	float sunIntensity
	{
		get
		{
			return sun.intensity;
		}
		set
		{
			sun.intensity = value;
		}
	}

	void Awake()
	{
	}

    void OnEnable()
    {
		// Skipped outside play mode; OnDisable checks the same, keeping the unsubscribes paired
		// with these.
		if (!Application.isPlaying)
			return;
		Singleton<GameManager>.Instance.onGameOver += OnGameOver;
		seasonChangeEventListener.onTriggerEnter += onListenerTriggerEnter;
    }

    void OnDisable()
    {
		if (!Application.isPlaying)
			return;
		if (Singleton<GameManager>.Instance != null)
		{
			Singleton<GameManager>.Instance.onGameOver -= OnGameOver;
		}
		seasonChangeEventListener.onTriggerEnter -= onListenerTriggerEnter;
    }

	void onListenerTriggerEnter(Collider co)
	{
		// Each Player entry restarts the music with a quick fade-in, but the season loop starts
		// only once.
		if (co.tag == "Player")
		{
			bgm.Play();
			CoroutineUtility.StartLerpFloat(this, 0, 1, 0.1f, (x) => { bgm.volume = x; });
			StartSeasonChange();
		}
	}

	void OnGameOver()
	{
		CoroutineUtility.StartLerpFloat(this, 1, 0, 1, (x) => { bgm.volume = x; bgm.pitch = x; });
	}

    Coroutine seasonChange;

    void StartSeasonChange()
    {
        if (seasonChange == null)
            seasonChange = StartCoroutine(SeasonChange());
    }

    IEnumerator SeasonChange()
    {
        while (true)
        {
			yield return CoroutineUtility.StartLerpFloat(this, 0, 1, 10, (t) =>
			{
				int fromIndex = curIndex;
				// Mathf.Repeat wraps the target, so curIndex 15 blends toward 0.
				int toIndex = (int)Mathf.Repeat(curIndex + 1, 16);

				bgColor = Color.Lerp(bgColors[fromIndex], bgColors[toIndex], t);
				skyColor = Color.Lerp(skyColors[fromIndex], skyColors[toIndex], t);
				equtorColor = Color.Lerp(equtorColors[fromIndex], equtorColors[toIndex], t);
				groundColor = Color.Lerp(groundColors[fromIndex], groundColors[toIndex], t);
				// Slerping rotations avoids Euler wraparound: 350° to 10° passes through 0°, not
				// 180°.
				sunDirection = Quaternion.Slerp(Quaternion.Euler(sunDirections[fromIndex]), Quaternion.Euler(sunDirections[toIndex]), t).eulerAngles;
				sunIntensity = Mathf.Lerp(sunIntensitys[fromIndex], sunIntensitys[toIndex], t);
			});
            yield return new WaitForSeconds(5);
            curIndex++;
            curIndex = (int)Mathf.Repeat(curIndex, 16);
        }
    }
	// Update is called once per frame
	void Update ()
	{
	}
}
