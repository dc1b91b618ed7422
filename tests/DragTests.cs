/*
 * Drives the cradle's drag controls with simulated mouse and touch input. It checks where the
 * sticks end up and the cradle's position and tilt. It also checks the player's animator speed,
 * the background state and camera follow, and picking sticks high up the building. A second test
 * sets the private control mode by reflection to the one-stick mode. It then checks the pose the
 * device tilt produces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class DragTests : GameTest
{
    static GameObject StickAt(string name, float x, float z = 0f)
    {
        var stick = new GameObject(name);
        stick.transform.position = new Vector3(x, 0f, z);
        stick.AddComponent<BoxCollider>();
        return stick;
    }

    /// <summary>
    /// Holds the mouse down, or a finger, and moves it from one screen point to another, a step a
    /// frame.
    /// </summary>
    static void Drag(Vector2 from, Vector2 to, bool finger = false)
    {
        // Eleven frames, i from 0 to 10, each a tenth of the way from start to end. With a finger
        // the mouse button stays up and one touch is sent, Began on the first frame and Moved
        // after. The release is just the cleared button and touch list.
        Input.mouseButton = !finger;
        for (int i = 0; i <= 10; i++)
        {
            Input.mousePosition = Vector3.Lerp(from, to, i / 10f);
            if (finger)
            {
                Input.touches = new List<Touch> { new Touch { position = Input.mousePosition, phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved } };
            }
            Host.Frame();
        }
        Input.mouseButton = false;
        Input.touches.Clear();
    }

    [Fact]
    public void DraggedSticksSetTheCradleHeightTiltAndTheView()
    {
        Load("MainMenueScene");
        Host.LoadScene("GameplayScene");
        GameObject.Find("Mechanism").transform.position = Vector3.zero;
        var camera = GameObject.Find("Main Camera").GetComponent<Camera>();
        camera.orthographic = true;
        // 100 pixels a unit: the screen's centre column, x 540, looks at x 0.
        camera.orthographicSize = 9.6f;
        var drag = new GameObject("DragCradle");
        // In front of the level, as the sticks of the UI are.
        var left = StickAt("Left", -2.4f, -5f);
        var right = StickAt("Right", 0.9f, -5f);
        var controller = Build.Add<DragController>(drag, "StickLeft", left, "StickRight", right, "amplitude", 0.5f);
        var canvas = Build.Add<CanvasController>(drag, "leftStick", left, "rightStick", right, "speed", 1f);
        Host.Frame();
        // The right stick starts at 0.9 and the left at -2.4, 3.3 apart; afterwards the left is
        // expected at r.x - 2.3, so at -1.4 when r.x is 0.9.
        Drag(new Vector2(630f, 960f), new Vector2(630f, 1060f));
        Vector3 l = left.transform.position, r = right.transform.position;
        Vector3 pointer = camera.ScreenToWorldPoint(new Vector3(630f, 1060f, camera.nearClipPlane));
        Assert.True(new Vector2(r.x, r.y) == new Vector2(pointer.x, pointer.y));
        Assert.Equal(0f, l.y);
        Assert.Equal(r.x - 2.3f, l.x, 3);
        // The cradle is expected 1.3 right of the left stick, at the sticks' mean height, on z 0.
        Assert.True(drag.transform.position == new Vector3(l.x + 1.3f, (l.y + r.y) / 2f, 0f));
        // Tilt comes from the sticks' height difference over their 2.3 span. The cradle turns by
        // minus that angle, and the animator's Speed equals it.
        float tilt = Mathf.Atan2(l.y - r.y, 2.3f) * Mathf.Rad2Deg;
        Assert.Equal(-tilt, drag.transform.eulerAngles.z, 2);
        Assert.Equal(tilt, Player.GetComponent<Animator>().GetFloat("Speed"), 2);
        Assert.True(controller.AttitudeR > 0.5f);
        Assert.Equal("STATE_STANDING", Field<object>(canvas, "backgroundState").ToString());

        // x 400 now meets the moved left stick at -1.4, and this drag must leave the right stick
        // where it was.
        Drag(new Vector2(400f, 960f), new Vector2(400f, 1060f));
        Assert.Equal(r.x, right.transform.position.x, 3);
        Host.Run(3f);
        Assert.Equal("STATE_UP", Field<object>(canvas, "backgroundState").ToString());
        Assert.Equal(Player.transform.position.y + 1f, camera.transform.position.y, 2);

        // High up the building a touch, then the mouse, still picks the stick under it.
        camera.gameObject.GetComponents<MonoBehaviour>().Single(b => b.GetType().Name == "CameraController").enabled = false;
        camera.transform.position = new Vector3(0f, 20f, -10f);
        camera.transform.rotation = Quaternion.identity;
        right.transform.position = new Vector3(0.9f, 20f, -5f);
        Drag(new Vector2(630f, 960f), new Vector2(630f, 1060f), true);
        // A touch dragged 100 pixels up moves the right stick one unit, 20 to 21, and the mouse
        // dragged 100 down moves the left one from 20 to 19.
        Assert.Equal(21f, right.transform.position.y, 3);
        left.transform.position = new Vector3(-1.4f, 20f, -5f);
        Drag(new Vector2(400f, 960f), new Vector2(400f, 860f));
        Assert.Equal(19f, left.transform.position.y, 3);
    }

    [Fact]
    public void AxelModeFollowsOneStickAndTheDeviceTilt()
    {
        StartLevel();
        var drag = new GameObject("DragCradle");
        var stick = StickAt("Stick", 1f);
        var controller = Build.Add<DragController>(drag, "Stick", stick);
        var mode = typeof(DragController).GetField("typeControoler", BindingFlags.Instance | BindingFlags.NonPublic);
        // Enum.ToObject turns 1 into the field's private enum type, which the test cannot name;
        // per the test name this is the one-stick, device-tilt mode.
        mode.SetValue(controller, Enum.ToObject(mode.FieldType, 1));
        Input.acceleration = new Vector3(0.5f, 0f, 0f);
        Host.Run(2f);
        // With acceleration x 0.5 the cradle is expected at 335 degrees, that is -25, and at (1,
        // 1.5, 0) after two seconds.
        Assert.Equal(335f, drag.transform.eulerAngles.z, 2);
        Assert.True(Vector3.Distance(drag.transform.position, new Vector3(1f, 1.5f, 0f)) < 0.01f);
    }
}
