/*
 * Plays an Image shader animation by raising _Frame, then destroys the object after one second.
 */
using UnityEngine;
using UnityEngine.UI;

public class UPEffect : MonoBehaviour
{
    float timer;
    void Start()
    {
        //用自己的材质，不改共用的
        GetComponent<Image>().material = new Material(GetComponent<Image>().material);
        Destroy(this.gameObject, 1f);
    }

    void FixedUpdate()
    {
      timer+=Time.deltaTime;
        // At 16 per second, _Frame goes from 0 to about 16 over the object's one-second life.
        GetComponent<Image>().material.SetFloat("_Frame", timer *16);
    }
}
