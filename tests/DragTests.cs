using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class DragTests : GameTest
{
    static GameObject StickAt(string name, float x)
    {
        var stick = new GameObject(name);
        stick.transform.position = new Vector3(x, 0f, 0f);
        stick.AddComponent<BoxCollider>();
        return stick;
    }

    [Fact]
    public void DraggedSticksSetTheCradleHeightAndTilt()
    {
        Load("MainMenueScene");
        Host.LoadScene("GameplayScene");
        GameObject.Find("Mechanism").transform.position = Vector3.zero;
        var drag = new GameObject("DragCradle");
        var left = StickAt("Left", -0.3f);
        var right = StickAt("Right", 2f);
        var controller = Build.Add<DragController>(drag, "StickLeft", left, "StickRight", right, "amplitude", 0.1f);
        var canvas = Build.Add<CanvasController>(drag, "leftStick", left, "rightStick", right, "speed", 1f);
        Host.Frame();
        Input.mousePosition = new Vector3(540f, 1060f, 0f);
        Input.mouseButton = true;
        Host.Run(0.1f);
        Input.mouseButton = false;
        Vector3 l = left.transform.position, r = right.transform.position;
        Assert.True(l.y > 0.05f);
        Assert.Equal(l.x + 2.3f, r.x, 3);
        Assert.True(drag.transform.position == new Vector3(l.x + 1.3f, (l.y + r.y) / 2f, 0f));
        float tilt = Mathf.Atan2(l.y - r.y, 2.3f) * Mathf.Rad2Deg;
        Assert.Equal(360f - tilt, drag.transform.eulerAngles.z, 2);
        Assert.Equal(tilt, Player.GetComponent<Animator>().GetFloat("Speed"), 2);
        Assert.True(controller.AttitudeL > 0.5f);
        Assert.Equal("STATE_STANDING", Field<object>(canvas, "backgroundState").ToString());

        right.transform.position = new Vector3(r.x, l.y, 0f);
        Host.Run(2.5f);
        Assert.Equal("STATE_UP", Field<object>(canvas, "backgroundState").ToString());
        Assert.Equal(1f, Field<float>(GameObject.Find("Main Camera").GetComponent(Type.GetType("CameraController, Game")), "currentDeltaPos"));
    }

    [Fact]
    public void AxelModeFollowsOneStickAndTheDeviceTilt()
    {
        StartLevel();
        var drag = new GameObject("DragCradle");
        var stick = StickAt("Stick", 1f);
        var controller = Build.Add<DragController>(drag, "Stick", stick);
        var mode = typeof(DragController).GetField("typeControoler", BindingFlags.Instance | BindingFlags.NonPublic);
        mode.SetValue(controller, Enum.ToObject(mode.FieldType, 1));
        Input.acceleration = new Vector3(0.5f, 0f, 0f);
        Host.Run(2f);
        Assert.Equal(335f, drag.transform.eulerAngles.z, 2);
        Assert.True(Vector3.Distance(drag.transform.position, new Vector3(1f, 1.5f, 0f)) < 0.01f);
    }
}
