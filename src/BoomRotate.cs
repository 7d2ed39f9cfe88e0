/*
 * Makes this object wobble when a collider tagged Player or Enemy hits it. OnCollisionEnter works
 * out which side of the object the collider lies on and calls one of four hit handlers. Each
 * handler uses iTween to tilt the first child toward a Max angle over 0.2 seconds, then calls a
 * Restore method by name on this GameObject. That Restore method tweens the same axis back to a
 * Default angle over 0.1 seconds. The object needs at least one child, since only GetChild(0) is
 * rotated.
 */
using System.Collections;
using UnityEngine;
public class BoomRotate : MonoBehaviour
{
    //最大仰俯角
    public float MaxOrginFowrdRotate = 30;
    //最大左右倾斜角
    public float MaxOrginLeftRotate = -30;
    public float MaxOrginRightRotate = 30;
    //最大俯仰角
    public float MaxOrginBehindRotate = -30;


    //默认左右倾斜角
    public float DefaultOrginFowrdRotate;
    /// <summary>
    /// These Default values are the targets of the Restore methods. The left and right ones go to
    /// the child's local z; the front and behind restores write a Default value into local x.
    /// </summary>
    public float DefaultOrginLeftRotate;
    public float DefaultOrginRightRotate;
    public float DefaultOrginBehindRotate;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //当两个物体碰撞时
    private void OnCollisionEnter(Collision collision)
    {
        {
            //当被攻击对象为玩家或者Ai时
            if (collision.collider.tag == "Player" || collision.collider.tag == "Enemy")
            {
                //创建一个向上量
                Vector3 Updir = new Vector3(0, 1, 0);
                //被击击打对象的正前方
                Vector3 Fwdir = this.transform.forward.normalized;
                //计算出击打物应击打物的位置的方向
                Vector3 Hitdir = (collision.collider.transform.position - base.transform.position).normalized;
                // Vector3.Angle gives 0 to 180 degrees with no side, and the sign on the next line
                // adds the side. With Unity's left-handed axes, a collider straight to the right
                // gives +90, and one straight to the left gives -90, which becomes 270. Mathf.Sign
                // returns 1 for zero, so a collider dead ahead maps to 360 and one dead behind
                // maps to 180.
                float PlayerdirAngle = Vector3.Angle(Fwdir, Hitdir);
                //求出顺时针还是逆时针
                float PlayerdirSing = Mathf.Sign(Vector3.Dot(Updir, Vector3.Cross(Fwdir, Hitdir)));
                //我们要判断顺时针还是逆时针与哪边的偏离的角度大，来确定左右转
                float PlayerdirFinalResult = PlayerdirAngle * PlayerdirSing;
                //获得攻击对象正前方 目标点的角度 范围( 0 ~ 360 )
                float Resultangle = (PlayerdirFinalResult <= 0) ? (360 + PlayerdirFinalResult) : PlayerdirFinalResult;
                //击打对象 右方区域 (被击打点周围顺时针)
                if (Resultangle >= 45 && Resultangle < 135)
                {
                    // The angle picks the side. 45 up to but not including 135 is right, and above
                    // 225 up to 315 is left. 135 to 225 is behind, and anything else, such as 30
                    // or 360, is front.
                    OnRightBeenHit();
                }
                //击打对象 左方区域 (被击打点周围顺时针)
                else if (Resultangle > 225 && Resultangle <= 315)
                {
                    OnLeftBeenHit();
                }
                //击打对象 后方区域
                else if (Resultangle >= 135 && Resultangle <= 225)
                {
                    OnBehindBeenHit();
                }
                else
                {
                    OnFrontBeenHit();
                }
            }

        }
    }
    //当被击打物受击的时候
    //1 准备向左右摇晃 当向左右摇晃的时候,改变当前的左右角度
    //摇晃左倾的角度
    private void OnLeftBeenHit()
    {
        //键值对 填写属性参数
        Hashtable param = new Hashtable();
        // Only local z (roll) changes; x and y keep the child's current values. The oncomplete
        // string is sent by name to oncompletetarget, so renaming RestoreLeftAngle silently drops
        // the return tilt.
        param.Add("rotation", new Vector3(base.transform.GetChild(0).localEulerAngles.x, base.transform.GetChild(0).localEulerAngles.y, MaxOrginLeftRotate));
        param.Add("time", .2f);
        param.Add("islocal", true);
        param.Add("easetype", iTween.EaseType.easeOutBounce);
        param.Add("oncomplete", "RestoreLeftAngle");
        param.Add("oncompletetarget", base.transform.gameObject);
        iTween.RotateTo(base.transform.GetChild(0).gameObject, param);
    }
    //摇晃右倾的角度
    private void OnRightBeenHit()
    {
        //键值对 填写属性参数
        Hashtable param = new Hashtable();
        param.Add("rotation", new Vector3(base.transform.GetChild(0).localEulerAngles.x, base.transform.GetChild(0).localEulerAngles.y, MaxOrginRightRotate));
        param.Add("time", .2f);
        param.Add("islocal", true);
        param.Add("easetype", iTween.EaseType.easeOutBounce);
        param.Add("oncomplete", "RestoreRightAngle");
        param.Add("oncompletetarget", base.transform.gameObject);
        iTween.RotateTo(base.transform.GetChild(0).gameObject, param);
    }
    //准备向上下摇晃 当向上下摇晃的时候,改变当前的上下角度
    //摇晃前倾的角度 
    private void OnFrontBeenHit()
    {
        //键值对 填写属性参数
        Hashtable param = new Hashtable();
        // This checks this object's own tag, not the collider's. A Player pitches to
        // MaxOrginFowrdRotate (30 by default), and anything else pitches to MaxOrginBehindRotate
        // (-30), so they tilt opposite ways.
        if (base.tag == "Player")
        {
            //角度是相反
            param.Add("rotation", new Vector3(MaxOrginFowrdRotate, base.transform.GetChild(0).localEulerAngles.y, base.transform.GetChild(0).localEulerAngles.z));
        }
        else
        {
            param.Add("rotation", new Vector3(MaxOrginBehindRotate, base.transform.GetChild(0).localEulerAngles.y, base.transform.GetChild(0).localEulerAngles.z));
        }
        param.Add("time", .2f);
        param.Add("islocal", true);
        param.Add("easetype", iTween.EaseType.easeOutBounce);
        param.Add("oncomplete", "RestoreFrontAngle");
        param.Add("oncompletetarget", base.transform.gameObject);
        iTween.RotateTo(base.transform.GetChild(0).gameObject, param);
    }

    private void OnBehindBeenHit()
    {
        //键值对 填写属性参数
        Hashtable param = new Hashtable();
        param.Add("rotation", new Vector3(MaxOrginBehindRotate, base.transform.GetChild(0).localEulerAngles.y, base.transform.GetChild(0).localEulerAngles.z));
        param.Add("time", .2f);
        param.Add("islocal", true);
        param.Add("easetype", iTween.EaseType.easeOutBounce);
        param.Add("oncomplete", "RestoreBehindAngle");
        param.Add("oncompletetarget", base.transform.gameObject);
        iTween.RotateTo(base.transform.GetChild(0).gameObject, param);
    }
    //恢复原有开始的角度
    //恢复左倾的角度
    void RestoreLeftAngle()
    {
        //键值对 填写属性参数
        Hashtable param = new Hashtable();
        // Restore tweens last half as long as hit tweens and set no oncomplete, so the wobble ends
        // here.
        param.Add("rotation", new Vector3(base.transform.GetChild(0).localEulerAngles.x, base.transform.GetChild(0).localEulerAngles.y, DefaultOrginLeftRotate));
        param.Add("time", .1f);
        param.Add("islocal", true);
        param.Add("easetype", iTween.EaseType.easeOutBounce);
        iTween.RotateTo(base.transform.GetChild(0).gameObject, param);
    }
    //恢复右倾的角度
    void RestoreRightAngle()
    {
        //键值对 填写属性参数
        Hashtable param = new Hashtable();
        param.Add("rotation", new Vector3(base.transform.GetChild(0).localEulerAngles.x, base.transform.GetChild(0).localEulerAngles.y, DefaultOrginRightRotate));
        param.Add("time", .1f);
        param.Add("islocal", true);
        param.Add("easetype", iTween.EaseType.easeOutBounce);
        iTween.RotateTo(base.transform.GetChild(0).gameObject, param);
    }

    //恢复俯仰角度 (向上) 
    void RestoreFrontAngle()
    {
        //键值对 填写属性参数
        Hashtable param = new Hashtable();
        param.Add("rotation", new Vector3(DefaultOrginBehindRotate, base.transform.GetChild(0).localEulerAngles.y, base.transform.GetChild(0).localEulerAngles.z));
        param.Add("time", .1f);
        param.Add("islocal", true);
        param.Add("easetype", iTween.EaseType.easeOutBounce);
        iTween.RotateTo(base.transform.GetChild(0).gameObject, param);
    }
    //恢复仰俯角度 (向下) 
    void RestoreBehindAngle()
    {
        //键值对 填写属性参数
        Hashtable param = new Hashtable();
        // This is reached only through the oncomplete name set in OnBehindBeenHit. It sets local x
        // to DefaultOrginFowrdRotate and keeps the current y and z.
        param.Add("rotation", new Vector3(DefaultOrginFowrdRotate, base.transform.GetChild(0).localEulerAngles.y, base.transform.GetChild(0).localEulerAngles.z));
        param.Add("time", .1f);
        param.Add("islocal", true);
        param.Add("easetype", iTween.EaseType.easeOutBounce);
        iTween.RotateTo(base.transform.GetChild(0).gameObject, param);
    }
}
