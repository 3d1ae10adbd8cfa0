/*
 * Picks a loading background from a sprite list using an index saved in PlayerPrefs.
 * ChangeBackground reads the saved index and shows that sprite. IncrementLoadingCounter advances
 * from that index, wraps to 0 after the last entry and saves the result for the next load.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingBGAlternator : MonoBehaviour 
{
	[SerializeField]
	private Image targetImage;

	[SerializeField]
	private Sprite[] spriteRotation;

	private int maxRotationCount;

	private const string ROTATION_KEY = "rotkey";

	private int currentrot;

	void Awake ()
	{
		 maxRotationCount = spriteRotation.Length - 1;
	}

	public void ChangeBackground()
	{
		Debug.Log("Changing bg");
		
		currentrot = 0;

		if (PlayerPrefs.HasKey(ROTATION_KEY))
		{
			currentrot = PlayerPrefs.GetInt(ROTATION_KEY);
		}
		Debug.Log("Currnet Sprite Rotation " + currentrot);

		// An empty slot falls back to the first sprite.
		if (spriteRotation[currentrot] == null)
		{
			currentrot = 0;
		}

		targetImage.sprite = spriteRotation[currentrot];

	}


	public void IncrementLoadingCounter()
    {
		Debug.Log("Incrementingloading counter");

		currentrot += 1;
		if (currentrot > maxRotationCount)
		{
			currentrot = 0;
		}

		PlayerPrefs.SetInt(ROTATION_KEY, currentrot);
    }

}
