/*
 * Loads the scene Level_001 in the background and holds it back until a key is pressed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class AsyncLoading : MonoBehaviour {
    AsyncOperation async;
	void Start () { 
        StartCoroutine(loadScene());
        // StartCoroutine runs loadScene up to its first yield, so async is already set here. With
        // activation turned off, progress stops at 0.9, which is why the check in Update uses 80
        // percent.
        async.allowSceneActivation = false; //禁止跳转。从而手动跳转
    }
	void Update () {
        int progress = (int)(async.progress * 100);
        Debug.LogError(progress);
        if (progress >= 80)
        {
            Debug.LogError("场景异步加载完成，按任意键跳转场景");
            if (Input.anyKeyDown)
            {
                Debug.Log("开始游戏");
                async.allowSceneActivation = true;
            }
        }
	}
    IEnumerator loadScene()
    {
       
    async= SceneManager.LoadSceneAsync("Level_001");
    yield return async;
    }
}
