/*
 * Fades this object's material alpha by 0.01 every 0.05 s down to 0.1, first 3 s after start and
 * then every 10 s.
 */
using UnityEngine;
using System.Collections;

public class Prozrachnost : MonoBehaviour
{
    private float timeProz;

    void Start()
    {
        timeProz += 3 + Time.time;
    }

    void Update()
    {
        if (timeProz < Time.time)
        {
            timeProz = 10 + Time.time;
            StartCoroutine(Proz());
        }
    }

    /// <summary>
    /// From alpha 1 this takes about 90 steps, roughly 4.5 s.
    /// </summary>
    IEnumerator Proz()
    {
        float r = renderer.material.color.r;
        float g = renderer.material.color.g;
        float b = renderer.material.color.b;
        float a = renderer.material.color.a;
        while (a > 0.1F)
        {
            a -= 0.01F;
            renderer.material.color = new Color(r, g, b, a);
            yield return new WaitForSeconds(0.05F);      
        }
    }
}
