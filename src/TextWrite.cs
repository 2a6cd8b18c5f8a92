/*
 * Coroutine that hides a label, sets and logs its text, then after delay shows it again and
 * reveals it with a typewriter effect at charsPerSecond.
 */
using UnityEngine;
using System.Collections;

public class TextWrite : MonoBehaviour {

    public static IEnumerator print(UILabel target, string message, float delay , int charsPerSecond)
    {
        target.enabled = false;
        target.text = message;

        print("Message : " + message);

        yield return new WaitForSeconds(delay);

        target.enabled = true;
        target.gameObject.AddComponent<TypewriterEffect>();
        target.gameObject.GetComponent<TypewriterEffect>().charsPerSecond = charsPerSecond;
    }
}
