/*
 * Special-screen object whose ShineBro triggers the boss warning with 1.5; StartedBro does
 * nothing.
 */
using UnityEngine;

public class WarningRemote : MonoBehaviour, ISpecialScreenObstacle
{
	#region ISpecialScreenObstacle implementation

	public void ShineBro ()
	{
		WarningManager.theWarningController.ActivateBossWarning (1.5f);
	}

	public void StartedBro ()
	{
		return;
	}

	#endregion
}
