/*
 * Plays the "Fly" or "Fly_lock" DragonBones animation on the armature of the first child object.
 */
using UnityEngine;

public class RocketAnimationShop : MonoBehaviour {
    
	public void UnlockedShopModeFly ()
    {
        gameObject.transform.GetChild(0).gameObject.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("Fly", -1);
    }

    public void LockedShopModeFly ()
    {
        gameObject.transform.GetChild(0).gameObject.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("Fly_lock", -1);
    }
}
