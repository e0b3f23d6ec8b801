// Stand-in for the Myo armband's hub component, written for this project: the one hub of the scene,
// reachable as ThalmicHub.instance; its ThalmicMyo sits on a child object.
using UnityEngine;

public class ThalmicHub : MonoBehaviour
{
	public static ThalmicHub instance;

	void Awake()
	{
		instance = this;
	}
}
