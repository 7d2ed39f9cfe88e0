using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// This object is a GameManager
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager _GameManager;
    //玩家状态
    public EPlayerState PlayerState = EPlayerState.EPS_Gaming;
    void Awake()
    {
        // The last instance to wake becomes the shared one, and nothing shown clears it when that
        // object is destroyed.
        _GameManager = this;
    }
    // Use this for initialization
    void Start ()
    {

    }

    // Update is called once per frame
    void Update ()
    {
        
    }
}
