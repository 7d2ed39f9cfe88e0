// Stand-in for Easy Touch Controls' ETCInput: reads the joysticks' axes by name.
using UnityEngine;

public static class ETCInput
{
    public static bool GetAxisPressedUp(string axisName)
    {
        return Pushed(axisName, false, 1);
    }

    public static bool GetAxisPressedDown(string axisName)
    {
        return Pushed(axisName, false, -1);
    }

    public static bool GetAxisPressedLeft(string axisName)
    {
        return Pushed(axisName, true, -1);
    }

    public static bool GetAxisPressedRight(string axisName)
    {
        return Pushed(axisName, true, 1);
    }

    // Up and down are read on a joystick's Y axis, left and right on its X axis.
    static bool Pushed(string axisName, bool onX, float sign)
    {
        foreach (ETCJoystick joystick in Object.FindObjectsOfType<ETCJoystick>())
        {
            ETCAxis axis = onX ? joystick.axisX : joystick.axisY;
            if (axis.name == axisName && axis.axisValue * sign > 0) return true;
        }
        return false;
    }
}
