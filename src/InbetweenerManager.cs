/*
 * Waits 0.2 seconds after the scene starts, then loads the TitleLoading scene from a coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;


public class InbetweenerManager : MonoBehaviour
{

    void Start ()
    {
        StartCoroutine("WaitThenLoad");
    }
	
	private IEnumerator WaitThenLoad()
    {
        yield return new WaitForSeconds(0.2f);
        SceneManager.LoadScene("TitleLoading");
    }
}
