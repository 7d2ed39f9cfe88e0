/*
 * Turns a preview Player about its Y axis, either by horizontal mouse drags while the pointer is
 * inside the area or by a steady automatic spin. PointerEnter and PointerExit gate dragging,
 * IsAllowRotate blocks both modes, and IsAutomaticRotate only the spin.
 */
using UnityEngine;

public class SortLevel
{
    public int index;
    public int Level;
    public SortLevel(int dex, int lv)
    {
        index = dex;
        Level = lv;
    }
}

public class UI_RoleControl : MonoBehaviour {

	public static UI_RoleControl _UI_RoleControl;

	public Transform Player;

    /// <summary>
    /// Vector2.zero means there is no previous drag point, so the first drag event after a reset
    /// only records a position.
    /// </summary>
    private Vector2 touchFirst = Vector2.zero;
    private Vector2 touchSecond = Vector2.zero;
    
    public bool IsAutomaticRotate = true;

    private bool is_Rate;

    public bool IsAllowRotate = true;


	public int Face_ID;

	public int Body_ID;

	public GameObject Face_Parent;
	public GameObject Body_Parent;
	public GameObject Player_ColorObj;

	void Awake() {
		_UI_RoleControl = this;
	}

	// Use this for initialization
	void Start () {
		
	}
    
    public void PointerEnter()
    {
        is_Rate = true;
    }

    public void PointerExit()
    {
        is_Rate = false;
        touchFirst = Vector2.zero;
    }

    void OnGUI()
    {
        if (Player == null) {
            return;
        }

        if (!IsAllowRotate)
        {
            return;
        }
        if (is_Rate)
        {
            if (Event.current.type == EventType.MouseDrag)  
            {
                touchSecond = Event.current.mousePosition;

                float roleZ = 0.0f;

                 if (touchFirst.Equals(Vector2.zero))
                {
                    touchFirst = touchSecond;
                }
                else
                {
                    // Example: dragging from x=300 to x=280 gives roleZ=20 and a 10 degree turn,
                    // so a leftward drag gives a positive turn.
                    roleZ = touchFirst.x - touchSecond.x;

                    Player.transform.Rotate(0, roleZ /2, 0);
                    touchFirst = touchSecond;
                }

            }
            else if (Event.current.type == EventType.MouseUp)  //抬起就讲值给为空
            {

                touchFirst = Vector2.zero;
                touchSecond = Vector2.zero;
            }
        }
        else if (IsAutomaticRotate && Event.current.type == EventType.Repaint)   //每帧一次
        {
            // OnGUI can run several events per frame, so turning only on Repaint gives 0.5 degrees
            // per frame.
            Player.transform.Rotate(0, 0.5f, 0);
        }


    }
}
