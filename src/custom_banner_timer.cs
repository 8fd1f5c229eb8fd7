/*
 * Cycles through banner objects every three seconds of real time, showing one at a time while the
 * component is enabled. objs[1] is shown first on enable. Each coroutine pass starts a fresh
 * instance of itself at its end, and OnDisable stops the chain. Button handlers close the banner
 * or open store pages.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class custom_banner_timer : MonoBehaviour
{
    public GameObject[] objs;

    private int counter = 0;


    private void OnEnable()
    {
        objs[1].SetActive(true);

        StartCoroutine(display_strings());
    }


    IEnumerator display_strings()
    {
       
        // A realtime wait keeps the rotation going even when Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(3f);

        // Past the last entry the rotation starts again. With 3 entries it shows 0,1,2,0.
        if (counter == objs.Length)
        {
            counter = 0;
        }

        foreach(GameObject go in objs)
        {
            go.SetActive(false);
        }

        objs[counter].SetActive(true);

        // counter is not reset on disable, so re-enabling resumes the rotation where it stopped.
        counter++;

        StartCoroutine(display_strings());

    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    private void OnApplicationQuit()
    {
        StopAllCoroutines();
    }


    public void close_btn_banner()
    {
        gameObject.SetActive(false);
    }


    public void more_game_pressed_1()
    {
        Application.OpenURL(links.more_games_link1);
    }

    public void open_link(string pkg_id)
    {
        // pkg_id is appended to the Google Play details URL.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + pkg_id);
    }
}
