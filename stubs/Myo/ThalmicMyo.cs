// Stand-in for the Myo armband's ThalmicMyo component, written for this project: it keeps what the
// host reports of the worn armband each frame (the arm's pitch is this object's rotation x), and
// remembers the last vibration asked of it.
using Thalmic.Myo;
using UnityEngine;

public class ThalmicMyo : MonoBehaviour
{
	public Pose pose = Pose.Unknown;
	public bool isPaired;
	public Vector3 accelerometer;
	public Vector3 gyroscope;
	public XDirection xDirection = XDirection.Unknown;
	public VibrationType? lastVibration;

	public void Vibrate(VibrationType type)
	{
		lastVibration = type;
	}
}
