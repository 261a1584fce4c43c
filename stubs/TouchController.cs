// Stand-in for the touch-input package's TouchController, which can't be had here: its axes are the
// drag that the host set for this frame, read through Input.
using UnityEngine;

public class TouchController : MonoBehaviour
{
	public float GetAxis(string axisName)
	{
		return Input.GetAxis(axisName);
	}
}
