/*
 * Makes an object blink at random intervals by squashing its Y scale. Update starts a blink
 * coroutine when the scheduled time passes. Each blink shrinks the Y scale to closedYScale and
 * then grows it back to openedYScale.
 */
using System.Collections;
using UnityEngine;

public class EvilEyeBlink : MonoBehaviour
{
    [SerializeField] private float minBlinkInterval;
    [SerializeField] private float maxBlinkInterval;
    [SerializeField] private float blinkSpeed = 0.2f;
    [SerializeField] private float openedYScale;
    [SerializeField] private float closedYScale;
    private float nextBlinkTime;

    private void Awake()
    {
        nextBlinkTime = Time.time + Random.Range(minBlinkInterval, maxBlinkInterval);
    }

    private void Update()
    {
        if(Time.time > nextBlinkTime)
        {
            // The next time is added to the previous schedule rather than to Time.time.
            nextBlinkTime += Random.Range(minBlinkInterval, maxBlinkInterval);
            StartCoroutine(BlinkCoroutine());
        }
    }

    private IEnumerator BlinkCoroutine()
    {
        // Scale changes by blinkSpeed per second; at 0.2, going from 1 down to 0.8 takes one
        // second.
        while (transform.localScale.y > closedYScale)
        {
            float yScale = Mathf.Max(transform.localScale.y - blinkSpeed * Time.deltaTime, closedYScale);
            transform.localScale = new Vector3(transform.localScale.x, yScale, transform.localScale.z);
            yield return null;
        }

        while (transform.localScale.y < openedYScale)
        {
            float yScale = Mathf.Min(transform.localScale.y + blinkSpeed * Time.deltaTime, openedYScale);
            transform.localScale = new Vector3(transform.localScale.x, yScale, transform.localScale.z);
            yield return null;
        }
    }
}
