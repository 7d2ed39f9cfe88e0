using UnityEngine;

public class AnimatiorTest : MonoBehaviour
{
    [SerializeField]
    private Animator this_Animator;
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.U))
        {
            this_Animator.Play("升级动画");
        }
        if(Input.GetKeyDown(KeyCode.I))
        {
            this_Animator.Play("身体碰撞动画");
        }
        if (Input.GetKeyDown(KeyCode.O))
        {
            this_Animator.Play("屁股碰撞动画");
        }
    }
}
