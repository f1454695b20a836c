// Stand-in for the touch-controls plug-in (ETCInput, ETCButton, ETCAxis): the joystick's axes are the
// engine stand-in's Input axes.
using UnityEngine;

public static class ETCInput
{
    public static float GetAxis(string name) { return Input.GetAxis(name); }
}

public class ETCAxis
{
    public float gravity;
}

public class ETCButton : MonoBehaviour
{
    public ETCAxis axis = new ETCAxis();
}
