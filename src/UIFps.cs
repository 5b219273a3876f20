/*
 * Shows the average frame rate in a GUIText every half second, and disables itself if no GUIText
 * is attached.
 */
using UnityEngine;

public class UIFps : MonoBehaviour
{
    private float updateInterval = 0.5f;
    private float accum = 0.0f;
    private float frames = 0.0f;
    private float timeleft = 0.0f;
    public GUIText textBoard;

    void Start()
    {
        textBoard = GetComponent<GUIText>();

        if (!textBoard)
        {
            enabled = false;
            return;
        }

        timeleft = updateInterval;
    }

    void Update()
    {
        timeleft -= Time.deltaTime;

        // Each frame adds timeScale / deltaTime, for example 1 / 0.02 = 50, so a steady 50 fps
        // shows as 50.00.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        if (timeleft <= 0.0)
        {
            textBoard.text = string.Empty + (accum/frames).ToString("f2");
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0.0f;
        }
    }
}
