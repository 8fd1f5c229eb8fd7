// Stand-in for the camera-path asset: while playing it carries animationObject along its points
// at a constant speed and raises percentage from 0 to 1. It starts playing when its object is
// switched on.
using UnityEngine;

public class CameraPathAnimator : MonoBehaviour
{
    public Transform animationObject;
    public Transform[] points = new Transform[0];
    public float speed = 10f;
    public float percentage;
    bool playing;
    float travelled;

    void OnEnable()
    {
        travelled = 0;
        percentage = 0;
        Play();
    }

    public void Play() { playing = true; }

    public void Pause() { playing = false; }

    void Update()
    {
        if (!playing || animationObject == null || points.Length == 0) return;
        float length = 0;
        for (int i = 1; i < points.Length; i++) length += Vector3.Distance(points[i - 1].position, points[i].position);
        travelled += speed * Time.deltaTime;
        percentage = length > 0 ? Mathf.Clamp01(travelled / length) : 1f;
        float left = travelled;
        Vector3 at = points[points.Length - 1].position;
        for (int i = 1; i < points.Length; i++)
        {
            float leg = Vector3.Distance(points[i - 1].position, points[i].position);
            if (left <= leg) { at = Vector3.MoveTowards(points[i - 1].position, points[i].position, left); break; }
            left -= leg;
        }
        animationObject.LookAt(at);
        animationObject.position = at;
    }
}
