// Stand-in for Easy Touch Controls' joystick (ETCJoystick, ETCAxis): the host pushes the stick with
// Move, as a touch would.
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class ETCAxis
{
    public string name;
    public float axisValue;

    public ETCAxis(string axisName)
    {
        name = axisName;
    }
}

public class ETCJoystick : MonoBehaviour
{
    [Serializable] public class OnDownUpHandler : UnityEvent { }
    [Serializable] public class OnDownDownHandler : UnityEvent { }
    [Serializable] public class OnDownLeftHandler : UnityEvent { }
    [Serializable] public class OnDownRightHandler : UnityEvent { }

    public ETCAxis axisX = new ETCAxis("Horizontal");
    public ETCAxis axisY = new ETCAxis("Vertical");

    // Press events fire every touch frame the stick is held that way, Down events when it first goes that way.
    public OnDownUpHandler OnPressUp = new OnDownUpHandler();
    public OnDownDownHandler OnPressDown = new OnDownDownHandler();
    public OnDownLeftHandler OnDownLeft = new OnDownLeftHandler();
    public OnDownRightHandler OnDownRight = new OnDownRightHandler();

    public Transform cameraLookAt;

    // Host: one touch frame with the stick at (x, y), each in -1..1.
    public void Move(float x, float y)
    {
        float lastX = axisX.axisValue;
        axisX.axisValue = x;
        axisY.axisValue = y;
        if (y > 0) OnPressUp.Invoke();
        if (y < 0) OnPressDown.Invoke();
        if (x < 0 && lastX >= 0) OnDownLeft.Invoke();
        if (x > 0 && lastX <= 0) OnDownRight.Invoke();
    }
}
