/*
 * Spawned trophy that grows toward scale 50 during a 0.3 Timer, then, during a Timer reset to 1.0,
 * eases toward the static targetPosition that Feedback sets. It destroys itself when that Timer
 * ends. Its first frame within squared distance 0.1 of the target sets TrophyTarget.landed and
 * TWK.UpdateTrophy and plays a sound; after that it shrinks 20% per frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlyingTrophy : MonoBehaviour
{
    public static Vector3 targetPosition;

    void Start()
    {
        StartCoroutine(Fly());
    }

    IEnumerator Fly()
    {
        Hullabaloo.AutoPlay("TrophyFly");
        Transform trans = transform;

        Timer t = new Timer(0.3f);
        Vector3 angles = new Vector3(UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360));

        // Adds 2, 5 and 10 degrees per frame on x, y and z, so trophies tumble as they fly.
        Vector3 spin = new Vector3(2, 5, 10);

        Vector3 targetSize = new Vector3(50, 50, 50);

        while (t)
        {

            trans.localScale = Vector3.Lerp(trans.localScale, targetSize, 0.1f);
            trans.localEulerAngles = angles;

            angles += spin;

            yield return null;
        }

        float lrp = 0;

        t.Reset(1.0f);

        bool land = true;

        while (t)
        {
            trans.position = Vector3.Lerp(trans.position, targetPosition, lrp);
            trans.localEulerAngles = angles;

            angles += spin;

            // The lerp factor rises 0, then 0.01, then 0.0195, toward 0.2, so the approach speeds
            // up.
            lrp = Mathf.Lerp(lrp, 0.2f, 0.05f);

            if ((trans.position - targetPosition).sqrMagnitude < 0.1f)
            {
                if (land)
                {
                    TrophyTarget.landed = true;
                    Hullabaloo.AutoPlay("TrophyLanded");
                    TWK.UpdateTrophy = 1;
                    land = false;
                }
                trans.localScale = trans.localScale * 0.8f;
            }

            yield return null;
        }

        Destroy(gameObject);

    }
}
