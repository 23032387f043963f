// Stand-in for the touch joystick asset's controller: there is no touch screen, so its axes are the
// ones the host sets through the engine stand-in's Input axes.
using UnityEngine;

public class CNAbstractController : MonoBehaviour
{
    public float GetAxis(string axisName) => Input.GetAxis(axisName);
}
