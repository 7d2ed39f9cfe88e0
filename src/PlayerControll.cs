/*
 * Drives the player character: each frame it moves the body forward along its facing at a speed
 * that a skill boost, a slowdown and a recovery reshape, and it turns the rigidbody toward the
 * joystick direction when joystick events or axis presses fire. Outside code starts a knockback by
 * setting m_is_Shake and m_is_Shake_1; physics steps then hold forward speed at zero until
 * horizontal velocity dies out, restore the saved speed and run drop detection. It also spawns
 * coin and kill-streak popups from Resources, keeps the coin popup following a point above the
 * player, and destroys both after fixed delays.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Events;
using UnityEngine.UI;

public class PlayerControll : MonoBehaviour
{
    /// <summary>
    /// Cached in Start and used by Rotating; FixedUpdate fetches the Rigidbody again on its own.
    /// </summary>
    Rigidbody M_rigidbody;
    /// <summary>
    /// 移动速度改变参数
    /// </summary>
    public float MoveSpeedChange_a = 0.6f;
    /// <summary>
    /// Multiplied with MoveSpeedChange_a in Update's restore branch; with the defaults the product
    /// is 0.6 × 0.2 = 0.12.
    /// </summary>
    public float MoveSpeedChange_t = 0.2f;
    //人物速度改变
    public float MoveSpeedStartChanged;
    /// <summary>
    /// MoveSpeedEndChanged is the speed Update translates by; MoveSpeedStartChanged is compared
    /// with MoveSpeed to decide whether to lock that speed.
    /// </summary>
    public float MoveSpeedEndChanged;
    /// <summary>
    /// 人物移动速度
    /// </summary>
    public float MoveSpeed = 2;
    /// <summary>
    /// 旋转速度
    /// </summary>
    public float RotateSpeed = 20;
    /// <summary>
    /// 受击 || 无受击
    /// True - 可受击
    /// False - 不可受击
    /// </summary>
    public bool IsBeenHit = true;
    //原来的速度
    float OldSpeed = 2;
    /// <summary>
    /// 被冲击落下是否关闭人物移动控制器脚本
    /// </summary>
    public bool is_OpenMove = true;
    //减弱人物技能移动速度
    private bool IsSlowMoveSpeed;
    //恢复人物技能移动速度
    private bool IsRecoverMoveSpeed;

    /// <summary>
    /// Only a joystick object named "New Joystick" turns the player; see JoystickHandlerMoving.
    /// </summary>
    [SerializeField]
    private ETCJoystick joystick;

    public GameObject Kill;
    public Transform Kill_Parent;

    /// <summary>
    /// Set from outside to start a knockback; m_is_Shake_1 must be set with it so FixedUpdate saves
    /// the speed and zeroes forward motion exactly once.
    /// </summary>
    public bool m_is_Shake=false;
    public bool m_is_Shake_1=false;

    public Vector3 BoomStartPos = Vector3.zero;

    List<GameObject> AllCoinUI = new List<GameObject>();
    /// <summary>
    /// While true, Update skips the branch that brings forward speed back after a knockback.
    /// </summary>
    public bool IsDorpd = false;


    /// <summary>
    /// Latest coin popup; LateUpdate moves only this one, and once Destroy has removed it Unity's
    /// null comparison reports it as null, so tracking stops.
    /// </summary>
    private GameObject M_CoinUI;
    private GameObject m_KillUI;
    /// <summary>
    /// InitPlayerAttribute runs first because the idle-expression switch below reads the
    /// RolesAtrribute component it adds.
    /// </summary>
    void Start()
    {
        InitPlayerAttribute();
        M_rigidbody = GetComponent<Rigidbody>();
        //当轴朝上时,角色完成转身
        joystick.OnPressUp.AddListener(delegate ()
        {
            JoystickHandlerMoving();
        });

        //当轴朝下时,角色完成转身
        joystick.OnPressDown.AddListener(delegate ()
        {
            JoystickHandlerMoving();
        });

        //当角色朝左时,角色完成转身
        joystick.OnDownLeft.AddListener(delegate ()
        {
            JoystickHandlerMoving();
        });

        //当角色朝右时,角色完成转身
        joystick.OnDownRight.AddListener(delegate ()
        {
            JoystickHandlerMoving();
        });
        // Random.Range with int arguments excludes the upper bound, so 0, 1 and 2 are equally
        // likely and each maps to one idle expression.
        switch (Random.Range(0, 3))
        {
            case 0:
                GetComponent<RolesAtrribute>().SwitchingExpression(RolesAtrribute.eFaceState.EFS_Idle1);
                break;
            case 1:
                GetComponent<RolesAtrribute>().SwitchingExpression(RolesAtrribute.eFaceState.EFS_Idle2);
                break;
            case 2:
                GetComponent<RolesAtrribute>().SwitchingExpression(RolesAtrribute.eFaceState.EFS_Idle3);
                break;
        }

    }
    /// <summary>
    /// Per frame: settle the forward speed, translate, poll axis presses, then advance any slowdown
    /// or recovery of MoveSpeed.
    /// </summary>
    private void Update()
    {
        if (is_OpenMove)
        {
            // While this holds, the travelled speed tracks every change to MoveSpeed, so the
            // slowdown and recovery below show up in movement. Clearing IsBeenHit makes the
            // restore branch run once per knockback end.
            if (MoveSpeedStartChanged >= MoveSpeed && !m_is_Shake)
            {
                MoveSpeedEndChanged = MoveSpeed;
                IsBeenHit = false;
            }
            else if (IsBeenHit && !IsDorpd)
            {
                // Net result of these four assignments: both speeds equal MoveSpeed, so the next
                // frame meets the lock condition. FixedUpdate sets IsBeenHit when a knockback
                // ends, which is what lets this branch run.
                MoveSpeedStartChanged = MoveSpeedStartChanged + MoveSpeedChange_a * MoveSpeedChange_t;
                MoveSpeedEndChanged = MoveSpeedStartChanged;
                MoveSpeedStartChanged = MoveSpeed;
                MoveSpeedEndChanged = MoveSpeed;
            }
        }
        // Translate without a space argument moves along the local z axis, so the player advances
        // in the direction it faces.
        if (LevelConfigures._LevelConfigures.PlayerMoveControl)
        {
            transform.Translate(0, 0, MoveSpeedEndChanged * Time.deltaTime);
        }
        #region   ETC
        // Polling the ETC axes re-aims the player on the frame an axis is pressed, alongside the
        // joystick listeners added in Start.
        if (ETCInput.GetAxisPressedUp("Vertical"))
        {
            JoystickHandlerMoving();
        }
        if (ETCInput.GetAxisPressedDown("Horizontal"))
        {
            JoystickHandlerMoving();
        }
        if (ETCInput.GetAxisPressedLeft("Horizontal"))
        {
            JoystickHandlerMoving();
        }
        if (ETCInput.GetAxisPressedRight("Horizontal"))
        {
            JoystickHandlerMoving();
        }
        #endregion
        // Each frame closes 30% of the gap to 0.5. From 10 the values run 7.15, 5.16, 3.76, 2.78,
        // 2.10, 1.62, 1.28, 1.05, 0.88, 0.77, so about ten frames pass before the 0.8 threshold
        // ends it and recovery is scheduled one second later.
        if (IsSlowMoveSpeed)
        {
            MoveSpeed = Mathf.Lerp(MoveSpeed, 0.5f, 0.3f);
            if (MoveSpeed <= 0.8f)
            {
                IsSlowMoveSpeed = false;
                Invoke("RecoverMoveSpeed", 1);
            }
        }
        if (IsRecoverMoveSpeed)
        {
            Debug.Log("recover");
            // A Lerp factor of 1 returns the target, so recovery sets MoveSpeed to 2 in a single
            // frame.
            MoveSpeed = Mathf.Lerp(MoveSpeed, 2f, 1f);
            if (MoveSpeed >= 2f)
            {
                IsRecoverMoveSpeed = false;
            }
        }
    }
    /// <summary>
    /// Knockback handling in physics steps: zero forward speed on entry, then wait until horizontal
    /// velocity is near zero before restoring control.
    /// </summary>
    private void FixedUpdate()
    {
        if (m_is_Shake)
        {
            if (m_is_Shake_1)
            {
                // Saves the attribute speed rather than the current MoveSpeed; that value becomes
                // MoveSpeed when the knockback ends. Zeroing both speeds stops Update's
                // translation, and with the start speed below a positive MoveSpeed the lock branch
                // does not run meanwhile.
                OldSpeed = GetComponent<RolesAtrribute>().Speed;
                MoveSpeedEndChanged = 0;
                MoveSpeedStartChanged = 0;
                m_is_Shake_1 = false;
            }
            // Both x and z speed must be at most 0.1; vertical speed is not checked, so a body
            // falling with little horizontal drift also ends the knockback.
            if (Mathf.Abs(transform.GetComponent<Rigidbody>().velocity.x) <= 0.1)
            {
                if (Mathf.Abs(transform.GetComponent<Rigidbody>().velocity.z) <= 0.1)
                {
                    m_is_Shake = false;
                    MoveSpeed = OldSpeed;
                    // Setting IsBeenHit lets Update's restore branch bring forward speed back to
                    // MoveSpeed on its next run.
                    IsBeenHit = true;
                    transform.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                    GetComponent<EnemyDotBoom>().this_Animator.Play("行走动画", 0, 0);
                    if (GameManager._GameManager.PlayerState == EPlayerState.EPS_Gaming)
                    {
                        switch (Random.Range(0, 3))
                        {
                            case 0:
                                GetComponent<RolesAtrribute>().SwitchingExpression(RolesAtrribute.eFaceState.EFS_Idle1);
                                break;
                            case 1:
                                GetComponent<RolesAtrribute>().SwitchingExpression(RolesAtrribute.eFaceState.EFS_Idle2);
                                break;
                            case 2:
                                GetComponent<RolesAtrribute>().SwitchingExpression(RolesAtrribute.eFaceState.EFS_Idle3);
                                break;
                        }
                    }
                    // Drop detection is optional on this object and is called only when the
                    // component exists.
                    if (GetComponent<DropDetection>() != null)
                    {
                        GetComponent<DropDetection>().DeathDetection();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Reads both joystick axes and turns toward them; calls with a joystick of any other name
    /// return at once.
    /// </summary>
    private void JoystickHandlerMoving()
    {
        if (joystick.name != "New Joystick") return;

        var axisX = joystick.axisX.axisValue;
        var axisY = joystick.axisY.axisValue;

        Rotating(axisX, axisY);
    }
    //根据joystick控制反馈值控制角色的转向
    void Rotating(float horizontal, float vertical)
    {
        // Joystick x maps to world x and y to world z, so the target facing lies on the ground
        // plane with world up kept as up.
        Vector3 targetDir = new Vector3(horizontal, 0.0f, vertical);
        Quaternion targetRotation = Quaternion.LookRotation(targetDir, Vector3.up);
        // Quaternion.Lerp clamps its factor to 0..1; with RotateSpeed 20 at 60 fps the factor is
        // about 0.33, so each call covers about a third of the remaining turn. Turning happens
        // only when a call is triggered, not every frame.
        Quaternion newRototation = Quaternion.Lerp(M_rigidbody.rotation, targetRotation, RotateSpeed * Time.deltaTime);
        M_rigidbody.MoveRotation(newRototation);
    }

    /// <summary>
    /// 使用技能后,人物技能加速移动
    /// </summary>
    public void OnPlaySkill()
    {
        // Timeline: speed jumps to 10, slowdown starts 0.2 s later, and recovery to 2 follows one
        // second after the slowdown drops below 0.8.
        MoveSpeed = 10;
        // Update locks the forward speed to MoveSpeed only once the start speed has reached it.
        MoveSpeedStartChanged = MoveSpeed;
        Invoke("MoveSpeedSlowDown", 0.2f);
    }

    void MoveSpeedSlowDown()       //减弱速度
    {
        IsSlowMoveSpeed = true;
    }
    void RecoverMoveSpeed()        //恢复速度
    {
        IsRecoverMoveSpeed = true;
    }
    /// <summary>
    /// 初始玩家属性
    /// </summary>
    void InitPlayerAttribute()
    {
        // Without loaded attributes this method adds no RolesAtrribute.
        if (ReadPlayerAttributes.gPlayerAttributes == null)
        {
            Debug.Log("玩家属性为空 - GameControl -145");
            return;
        }
        RolesAtrribute newAtrribute = gameObject.AddComponent<RolesAtrribute>();
        // Every value comes from the first record of the loaded list, which must hold at least one
        // entry.
        newAtrribute.Aggressivity = ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].PlayerAggressivity;
        newAtrribute.AggressivityWeight = ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].PlayerAggressivityWeight;
        newAtrribute.Defenses = ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].PlayerDefenses;
        newAtrribute.DefensesWeight = ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].PlayerDefensesWeight;
        newAtrribute.Speed = ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].PlayerSpeed;
        newAtrribute.SpeedWeight = ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].PlayerSpeedWeight;
        newAtrribute.Volume = ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].PlayerVolume;
        newAtrribute.VolumeWeight = ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].PlayerVolumeWeight;
        newAtrribute.TempRepelDistance = ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].RepelDistance;
        newAtrribute.RepelDistanceWeight = ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].RepelDistanceWeight;
        newAtrribute.TempSideDistance = ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].SideDistance;
        newAtrribute.SideDistanceWeight = ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].SideDistanceWeight;
        newAtrribute.WeaknessDistance = ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].WeaknessDistance;
        newAtrribute.WeaknessDistanceWeight = ReadPlayerAttributes.gPlayerAttributes.gPlayerAttributes[0].WeaknessDistanceWeight;

    }

    /// <summary>
    /// Shows the amount scaled by DataManger.CoinMultiples and formatted by
    /// DataManger.UnitConversion. The popup starts at the head point and is destroyed 0.8 s later;
    /// a newer call takes over the tracked reference while the older popup keeps its own timer.
    /// </summary>
    public void CreateCoinUI( long number)
    {
        M_CoinUI = null;
        M_CoinUI = Instantiate(Resources.Load<GameObject>("Preafab/GetCoinNumber"));
        Vector2 uiPos = CalcUIPos();
        M_CoinUI.transform.SetParent(UI_Main.Instance.CoinNumberRoot);
        M_CoinUI.transform.localPosition = new Vector3(uiPos.x, uiPos.y, 0);
        M_CoinUI.transform.localScale = Vector3.one;
        M_CoinUI.GetComponent<Text>().text = "+" + DataManger.UnitConversion(number * DataManger.CoinMultiples);
        DestroysCoinUI();
    }
    /// <summary>
    /// Streaks below 2 show nothing and streaks above 5 show the 5 text, e.g. 7 is shown as 5. Any
    /// previous streak popup is destroyed first, so at most one from this component is on screen.
    /// </summary>
    public void CreateKillUI(int number)
    {
        if (number < 2)
        {
            return;
        }
        if (number >=5)
        {
            number = 5;
        }
        Destroy(m_KillUI);
        m_KillUI = Instantiate(Resources.Load<GameObject>("Preafab/连杀弹窗"));
        m_KillUI.SetActive(true);
        m_KillUI.transform.SetParent(Kill_Parent);
        m_KillUI.transform.localScale = Vector3.one;
        m_KillUI.transform.localPosition = new Vector3(0, 0, 0);
        m_KillUI.transform.localRotation = new Quaternion(0, 0, 0, 1);
        // EventSkill reads m_KillUI, so the popup must be assigned before this call.
        m_KillUI.transform.Find("背景图/CountContent_Text").GetComponent<Text>().text = EventSkill(number);
        DestroysEventKillUI(m_KillUI);
    }

    /// <summary>
    /// Projects through Camera.main to screen space, then into the local space of uiTransform as
    /// seen by the UI camera; a null uiTransform falls back to the canvas rect. The result's z is
    /// 0.
    /// </summary>
    public static Vector3 WordPointToUI(Vector3 worldPoint, RectTransform uiTransform)
    {

        if (uiTransform == null) { uiTransform = UI_Main.Instance.uiCanvas.transform as RectTransform; }

        Vector2 point = RectTransformUtility.WorldToScreenPoint(Camera.main, worldPoint);

        Vector2 result;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(uiTransform,
                point,
                UI_Main.Instance.UICamera,
                out result);

        return new Vector3(result.x, result.y, 0);

    }

    /// <summary>
    /// Index 0 is a point 5 units above and 1 unit ahead of the player along world axes, converted
    /// into HeadInfoRoot's local space.
    /// </summary>
    protected Vector2 CalcUIPos(int index = 0)
    {
        Vector3 worldPoint = Vector3.one;
        switch (index)
        {
            case 0:
                {
                    worldPoint = transform.position + new Vector3(0f, 5f, 1f);
                    break;
                }
        }
        return WordPointToUI(worldPoint, UI_Main.Instance.HeadInfoRoot);
    }

    /// <summary>
    /// Each frame closes half the gap between the popup and the current head point, so the popup
    /// trails the moving player smoothly.
    /// </summary>
    protected void LateUpdate()
    {
        if (M_CoinUI == null)
        {
            return;
        }
        Vector2 uiPos = CalcUIPos();
        M_CoinUI.transform.localPosition = Vector3.Lerp(M_CoinUI.transform.localPosition, new Vector3(uiPos.x, uiPos.y, 0), 0.5F);
    }

    /// <summary>
    /// Sets the KILL label as a side effect, shown only when the stored language index is 0, which
    /// is also PlayerPrefs' default when unset. Returns localized text for streaks 2 to 5 and null
    /// for other numbers.
    /// </summary>
    public string EventSkill(int number)
    {
        if (PlayerPrefs.GetInt("LanguageIndex") == 0)
        {
            m_KillUI.transform.Find("背景图/KillContent_Text").GetComponent<Text>().text = "KILL";
        }
        else
        {
            m_KillUI.transform.Find("背景图/KillContent_Text").GetComponent<Text>().text = string.Empty;
        }
            switch (number)
        {
            case 2:
                return LTLocalization.GetText("1125");
            case 3:
                return LTLocalization.GetText("1126");
            case 4:
                return LTLocalization.GetText("1127");
            case 5:
                return LTLocalization.GetText("1128");
            default:
                return null;
        }
    }

    public void DestroysCoinUI()
    {

        Destroy(M_CoinUI, 0.8f);
    }
    public void DestroysEventKillUI(GameObject KillUI)
    {
        if (KillUI!=null)
        {
            Destroy(KillUI, 1.5f);
        }
    }
}
